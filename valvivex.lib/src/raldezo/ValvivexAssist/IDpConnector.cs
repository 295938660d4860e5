/*
 * Declares calls that each return a status: initialization settings, a launch with login JSON,
 * object-state steps keyed by a state id, plugin and custom function calls, and asynchronous
 * results fetched or cancelled by a cookie string.
 */
using System.Xml.Serialization;
using System.Windows.Forms;

using raldezo.Tokeny;

namespace raldezo.ValvivexAssist
{
    public interface IDpConnector 
    {
        bool CancelAsync(string asyncCookie);
        int InitDone();
        int InitHostShutdown();
        int InitSetDbPath(string binaryPath, string globalFixPath, string globalVariablePath, string localPath, string p, int p_2);
        int InitSetFlags(int flags);
        int InitSetHostAPI();
        int InitSetHostinformation(string key, string value);
        int InitSetObjectstateFlags(string objectName, int flags);
        int InitSetSupportedHostactionObjects(string objectName);
        /// <summary>
        /// The cookie is the same kind of string CancelAsync takes. The call's own result and JSON
        /// come back through out parameters, apart from the returned status.
        /// </summary>
        int PopAsyncResult(string asyncCookie, out int callResult, out string jsonResult, object xml);
        int StartVitaX(string vitaxPath, string loginJson);
        int StateBeginObjectState(string p, string p_2, string p_3, int p_4);
        int StateCallCustomfunctionSynchronous(string plugin, string function, string paramJson, out string returnParamJson, int hwndParent, object xml, int maxStartTimeout);
        /// <summary>
        /// Seven string inputs and seven string outputs are matched by position. The bool picks
        /// synchronous execution.
        /// </summary>
        int StateCallPluginFunction(string plugin, string function, bool synchronous, string p0, string p1, string p2, string p3, string p4, string p5, string p6, out string o0, out string o1, out string o2, out string o3, out string o4, out string o5, out string o6);
        /// <summary>
        /// The same int id is also taken by StateSetObjectProperty and StateSetParentObject.
        /// </summary>
        int StateCommitObjectState(int stateId);
        int StateSetObjectProperty(int stateId, string p, string localDocPortalPath);
        int StateSetParentObject(int stateID, string parentObjectName, string parentObjekctID);


    }
}
