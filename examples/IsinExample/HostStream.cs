// The host's part: the IStream the practice software hands to the library's stream calls, here
// over memory (read from the start, written at the end).
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Text;

namespace IsinExample
{
    public class HostStream : IStream
    {
        readonly MemoryStream _data = new MemoryStream();

        public HostStream(string text = null)
        {
            var bytes = Encoding.UTF8.GetBytes(text ?? "");
            _data.Write(bytes, 0, bytes.Length);
            _data.Position = 0;
        }

        public override string ToString() => Encoding.UTF8.GetString(_data.ToArray());

        public void Read(byte[] pv, int cb, IntPtr pcbRead)
        {
            int read = _data.Read(pv, 0, cb);
            if (pcbRead != IntPtr.Zero) Marshal.WriteInt32(pcbRead, read);
        }

        public void Write(byte[] pv, int cb, IntPtr pcbWritten)
        {
            _data.Seek(0, SeekOrigin.End);
            _data.Write(pv, 0, cb);
            if (pcbWritten != IntPtr.Zero) Marshal.WriteInt32(pcbWritten, cb);
        }

        public void Seek(long dlibMove, int dwOrigin, IntPtr plibNewPosition)
        {
            long position = _data.Seek(dlibMove, (SeekOrigin)dwOrigin);
            if (plibNewPosition != IntPtr.Zero) Marshal.WriteInt64(plibNewPosition, position);
        }

        public void SetSize(long libNewSize) => _data.SetLength(libNewSize);

        public void Stat(out System.Runtime.InteropServices.ComTypes.STATSTG pstatstg, int grfStatFlag) =>
            pstatstg = new System.Runtime.InteropServices.ComTypes.STATSTG { cbSize = _data.Length, type = 2 };

        public void Clone(out IStream ppstm) => ppstm = new HostStream(ToString());
        public void CopyTo(IStream pstm, long cb, IntPtr pcbRead, IntPtr pcbWritten) => throw new NotSupportedException();
        public void Commit(int grfCommitFlags) { }
        public void Revert() { }
        public void LockRegion(long libOffset, long cb, int dwLockType) { }
        public void UnlockRegion(long libOffset, long cb, int dwLockType) { }
    }
}
