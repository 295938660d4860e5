using System.Net;
using System.Runtime.InteropServices;

namespace valvivex.clickbox.Communication
{
    /// <summary>What the sender hands a server's answer (or the failure of the call) to.</summary>
    [ComVisible(false)]
    public interface IResponseObject
    {
        int ErrorCode { get; }

        string Accept { get; }

        void ExceptionToResult(System.Exception exception);

        WebResponse webResponse { set; }
    }
}
