/*
 * Opens a dynamic virtual channel in the current Remote Desktop session through the WTS API and
 * exposes it as a Stream built on the channel's file handle. Callers must call Open before
 * GetStream. The stream is created once and cached until Close. Close, also run by Dispose,
 * releases the channel handle and then the stream, and resets both fields so that Open can be
 * called again.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using NativeMethods = VALVIVEX.Tools.Rdp.Server.NativeMethods;

namespace VALVIVEX.Tools.Rdp.Server
{
    public class RdpDynamicVirtualChannel : IDisposable
    {
        private IntPtr _hWTSHandle = IntPtr.Zero;
        private Stream _file;

        public void Open(string channelName)
        {
            // Trims the name in place, so the later checks and the native call see the trimmed
            // value.
            if (channelName == null || (channelName = channelName.Trim()) == string.Empty)
                throw new ArgumentException("Channel name must be a valid non-whitespace string.", nameof(channelName));

            if (channelName.Length > NativeMethods.MAX_PATH)
                throw new ArgumentException("Channel name length must be < than MAX_PATH.", nameof(channelName));

            if (_hWTSHandle != IntPtr.Zero)
                throw new InvalidOperationException("The channel is already open.");

            // remove leading scheme if specified
            if (channelName.StartsWith("rdp://", StringComparison.OrdinalIgnoreCase))
                channelName = channelName.Substring("rdp://".Length);

            // WTS_CURRENT_SESSION targets the session this process runs in.
            _hWTSHandle = NativeMethods.WTSVirtualChannelOpenEx(
                NativeMethods.WTS_CURRENT_SESSION,
                channelName,
                NativeMethods.WTS_CHANNEL_OPTION_DYNAMIC);
            if (_hWTSHandle == IntPtr.Zero)
            {
                int err = Marshal.GetHRForLastWin32Error();
                if (err == -2147024865) // 0x8007001F
                    throw new RdpDvcException(
                        "Cannot connect to RDP channel '" + channelName + "'. Make sure the client side is installed properly.",
                        err);
                else
                    throw Marshal.GetExceptionForHR(err);
            }
        }

        public bool IsOpen => _hWTSHandle != IntPtr.Zero;

        public Stream GetStream()
        {
            if (_hWTSHandle == IntPtr.Zero)
                throw new InvalidOperationException("The channel must be open first. Call Open method.");

            if (_file == null)
            {
                IntPtr handlePtr;
                uint bytesReturned;
                // HandleRef keeps this object reachable until the native call returns.
                if (!NativeMethods.WTSVirtualChannelQuery(
                    new HandleRef(this, _hWTSHandle),
                    NativeMethods.WTS_VIRTUAL_CLASS.WTSVirtualFileHandle,
                    out handlePtr,
                    out bytesReturned))
                    throw Marshal.GetExceptionForHR(Marshal.GetHRForLastWin32Error());

                // The returned buffer must hold exactly one pointer, which is 4 bytes in a 32-bit
                // process or 8 in a 64-bit one. The buffer is freed before the exception is
                // thrown.
                if (bytesReturned != Marshal.SizeOf(typeof(IntPtr)))
                {   // this should never happen since the buffer size is explitly specified
                    NativeMethods.WTSFreeMemory(handlePtr);
                    throw new InvalidOperationException($"Unexpected size {bytesReturned} of returned handle.");
                }
                var fileHandle = (IntPtr)Marshal.PtrToStructure(handlePtr, typeof(IntPtr));
                // The WTS buffer is freed once the handle value has been copied out of it.
                NativeMethods.WTSFreeMemory(handlePtr);

                _file = new RdpDynamicVirtualChannelStream(fileHandle);
                
            }
            return _file;
        }

        public void Close()
        {
            if (_hWTSHandle != IntPtr.Zero)
            {
                // If closing fails, the exception leaves the handle set and the stream open.
                if (!NativeMethods.WTSVirtualChannelClose(new HandleRef(this, _hWTSHandle)))
                    throw Marshal.GetExceptionForHR(Marshal.GetHRForLastWin32Error());

                _hWTSHandle = IntPtr.Zero;
            }

            _file?.Close();
            _file = null;
        }

        public void Dispose()
        {
            Close();
        }


    }

}
