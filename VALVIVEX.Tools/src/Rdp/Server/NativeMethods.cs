using System;
using System.Runtime.InteropServices;

namespace VALVIVEX.Tools.Rdp.Server
{
    /// <summary>
    /// The wtsapi32 calls that open, query and close an RDP dynamic virtual channel on the server side.
    /// </summary>
    internal static class NativeMethods
    {
        public const int MAX_PATH = 260;
        public const int WTS_CURRENT_SESSION = -1;
        public const int WTS_CHANNEL_OPTION_DYNAMIC = 0x00000001;

        public enum WTS_VIRTUAL_CLASS
        {
            WTSVirtualClientData = 0,
            WTSVirtualFileHandle = 1
        }

        [DllImport("wtsapi32.dll", SetLastError = true, CharSet = CharSet.Ansi)]
        public static extern IntPtr WTSVirtualChannelOpenEx(int sessionId, [MarshalAs(UnmanagedType.LPStr)] string pVirtualName, int flags);

        [DllImport("wtsapi32.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool WTSVirtualChannelQuery(HandleRef hChannelHandle, WTS_VIRTUAL_CLASS wtsVirtualClass, out IntPtr ppBuffer, out uint pBytesReturned);

        [DllImport("wtsapi32.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool WTSVirtualChannelClose(HandleRef hChannelHandle);

        [DllImport("wtsapi32.dll")]
        public static extern void WTSFreeMemory(IntPtr pMemory);
    }
}
