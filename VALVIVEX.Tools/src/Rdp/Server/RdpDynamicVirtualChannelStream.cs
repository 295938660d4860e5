using System;
using System.IO;
using Microsoft.Win32.SafeHandles;

namespace VALVIVEX.Tools.Rdp.Server
{
    /// <summary>
    /// The file handle of an open dynamic virtual channel, read and written as an overlapped file stream.
    /// The handle belongs to the channel, so closing the stream leaves it to WTSVirtualChannelClose.
    /// </summary>
    public class RdpDynamicVirtualChannelStream : FileStream
    {
        public RdpDynamicVirtualChannelStream(IntPtr fileHandle)
            : base(new SafeFileHandle(fileHandle, false), FileAccess.ReadWrite, 4096, true)
        {
        }
    }
}
