using System;
using System.Runtime.InteropServices;

namespace VALVIVEX.Tools.Rdp.Server
{
    /// <summary>
    /// A dynamic virtual channel could not be used; HResult holds the Win32 code behind it.
    /// </summary>
    public class RdpDvcException : ExternalException
    {
        public RdpDvcException(string message, int errorCode)
            : base(message, errorCode)
        {
        }
    }
}
