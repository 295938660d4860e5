/*
 * Declares a disposable connector whose members mostly return int and group by prefix. Init*
 * members set host paths, flags and supported objects, Build* members assemble lists and tables
 * keyed by a collectionName string, and State* members work on object states and call plugin or
 * custom functions. Asynchronous custom-function calls hand back a string asyncCookie, the type
 * PopAsyncResult and CancelAsync take. Event listeners are tracked by an int, the type
 * EventListenerRegister returns and EventListenerRevoke takes as cookie. Initialize accepts its
 * setup either as an XmlElement or as a COM IStream.
 */
using System;
using System.Xml;
using System.Runtime.InteropServices.ComTypes;

namespace valvivex.lib.ValvivexAssist
{
    public interface IDpAsyncConnector : IDisposable
    {
        /// <summary>
        /// Every Build method names its target by collectionName, except BuildClearAll, which takes
        /// no name.
        /// </summary>
        int BuildClear(string collectionName);
        int BuildClearAll();
        string BuildGet(string collectionName);
        int BuildListAddItem(string collectionName, string item);
        int BuildListBegin(string collectionName);
        /// <summary>
        /// A row always carries exactly 25 string cells, p0 to p24, and no parameter is optional,
        /// so a shorter row must still pass all 25 arguments.
        /// </summary>
        int BuildTableAddRow(
                                string collectionName,
                                string p0,
                                string p1,
                                string p2,
                                string p3,
                                string p4,
                                string p5,
                                string p6,
                                string p7,
                                string p8,
                                string p9,
                                string p10,
                                string p11,
                                string p12,
                                string p13,
                                string p14,
                                string p15,
                                string p16,
                                string p17,
                                string p18,
                                string p19,
                                string p20,
                                string p21,
                                string p22,
                                string p23,
                                string p24
        );
        int BuildTableBegin(string collectionName, int columnRow);
        bool CancelAsync(string asyncCookie);
        void DInitEnterMsgLoop();
        int dpinternalSetFlags(int flags, int qtConnectionType);
        void DpJson(string json);
        int EventListenerRegister(object listener);
        bool EventListenerRevoke(int cookie);
        int InitDone();
        int InitHostShutdown();
        void Initialize(XmlElement initializeElement);
        void Initialize(IStream initializeDoc);
        /// <summary>
        /// dllName and ver are optional, and their defaults are compiled into each call site, so
        /// callers that omit them all send the same values.
        /// </summary>
        int InitSetDbPath(string binaryPath, string globalFixPath, string globalVariablePath, string localPath, string dllName="0", int ver=0);
        int InitSetFlags(int flags);
        int InitSetHostAPI();
        int InitSetHostinformation(string key, string Value);
        int InitSetObjectstateFlags(string objectName, int flags);
        int InitSetObjectstatePropertyFlags(string objectName, string property, int flags);
        int InitSetSupportedHostactionObjects(string objectName);
        int InitSetSupportedHostactionObjectState(string objectName, string stateName);
        int InitSetSupportedHostactionProperty(string objectName, string property);
        bool IsVitaXConnected();
        void Login(string userId);
        /// <summary>
        /// Reports through three channels: its int return, callResult and jsonResult. xml is
        /// optional and defaults to null.
        /// </summary>
        int PopAsyncResult(string asyncCookie, out int callResult, out string jsonResult, object xml = null);
        int ShowBubble(string id, int timeout, string title, string skin, string content, string url);
        int StartVitaX(string vitaxPath, string loginJson="");
        /// <summary>
        /// StateSetObjectProperty, StateSetParentObject and StateCommitObjectState address a state
        /// by an int stateId, the same type this method returns.
        /// </summary>
        int StateBeginObjectState(string objectName, string objectId, string stateName, int actionId);
        int StateCallCustomfunction(string plugin, string function, string paramNameJson);
        int StateCallCustomfunctionAsync(string plugin, string function, string paramNameJson, out string asyncCookie);
        /// <summary>
        /// A call with exactly four arguments binds to this overload rather than the next one,
        /// because C# prefers a candidate that needs no default arguments. The next overload is
        /// reached only by also passing hwndParent, xml or maxStartTimeout.
        /// </summary>
        int StateCallCustomfunctionSynchronous(string plugin, string function, string paramNameJson, out string returnParamJson);
        int StateCallCustomfunctionSynchronous(string plugin, string function, string paramNameJson, out string returnParamJson, int hwndParent = -1, object xml = null, int maxStartTimeout = -1);
        /// <summary>
        /// Takes exactly seven inputs, p0 to p6, and seven outputs, o0 to o6. Every out argument
        /// must be supplied even when the caller ignores it.
        /// </summary>
        int StateCallPluginFunction(
                                        string plugin,
                                        string function,
                                        bool synchronous,
                                        string p0,
                                        string p1,
                                        string p2,
                                        string p3,
                                        string p4,
                                        string p5,
                                        string p6,
                                        out string o0,
                                        out string o1,
                                        out string o2,
                                        out string o3,
                                        out string o4,
                                        out string o5,
                                        out string o6
        );
        int StateCommitObjectState(int stateId);
        int StateCommitObjectStateAsJson(string json);
        int StateSetObjectProperty(int stateId, string property, string Value);
        int StateSetParentObject(int stateId, string parentObjectName, string parentObjectId);
    }
}
