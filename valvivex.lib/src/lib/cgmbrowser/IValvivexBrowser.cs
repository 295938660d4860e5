using VALVIVEX.Tools.raldezo;
using System;
using System.Runtime.InteropServices.ComTypes;

namespace valvivex.lib.cgmbrowser
{
    /// <summary>
    /// The attribute makes the compiler warn wherever this interface is used, which steers code
    /// towards IValvivexBrowser2.
    /// </summary>
    [Obsolete("IValvivexBrowser is deprecated, please use IValvivexBrowser2 interface.")]
    public interface IValvivexBrowser
    {
        int ShowBrowserXml(IStream xmlParam, IStream xmlOutput);
        int ShowBrowserStr(string xmlParam, out string xmlOutput);
        /// <summary>
        /// This has the same signature as ShowBrowserStr, so the two differ only in name and
        /// behaviour.
        /// </summary>
        int ShowBrowserStrWithHandle(string xmlParam, out string xmlOutput);
        void CreateSynchronizationContext(IntPtr dlgOwner);
    }
}
