using System;
using System.IO;
using System.Runtime.InteropServices;

namespace VALVIVEX.Tools.Helpers
{
    /// <summary>
    /// Reads a blittable structure (such as a message header) from a stream or a byte buffer, in the
    /// machine's layout, which is how the terminal protocol writes it.
    /// </summary>
    public static class StructureHelpers
    {
        public static T ReadStructure<T>(this Stream stream) where T : struct
        {
            var buffer = new byte[Marshal.SizeOf(typeof(T))];
            int offset = 0, read;
            while (offset < buffer.Length && (read = stream.Read(buffer, offset, buffer.Length - offset)) > 0)
                offset += read;
            if (offset < buffer.Length)
                throw new EndOfStreamException();
            offset = 0;
            return buffer.ReadStructure<T>(ref offset);
        }

        public static T ReadStructure<T>(this byte[] buffer, ref int offset) where T : struct
        {
            int size = Marshal.SizeOf(typeof(T));
            if (offset + size > buffer.Length)
                throw new ArgumentOutOfRangeException(nameof(offset));
            var handle = GCHandle.Alloc(buffer, GCHandleType.Pinned);
            try
            {
                var value = (T)Marshal.PtrToStructure(handle.AddrOfPinnedObject() + offset, typeof(T));
                offset += size;
                return value;
            }
            finally
            {
                handle.Free();
            }
        }
    }
}
