using System;
using System.IO;
using VALVIVEX.Tools.ComTypes;

namespace VALVIVEX.Tools.Helpers
{
    /// <summary>
    /// A .NET stream over a COM IStream handed in by the host; reads, writes and seeks go to the COM stream.
    /// </summary>
    public class DataStreamFromComStream : Stream
    {
        private IStream comStream;

        public DataStreamFromComStream(IStream comStream)
        {
            this.comStream = comStream ?? throw new ArgumentNullException(nameof(comStream));
        }

        public override bool CanRead => comStream != null;
        public override bool CanSeek => comStream != null;
        public override bool CanWrite => comStream != null;

        public override long Length
        {
            get
            {
                comStream.Stat(out STATSTG stat, 1);
                return (long)stat.cbSize;
            }
        }

        public override long Position
        {
            get => (long)comStream.Seek(0, (uint)SeekOrigin.Current);
            set => comStream.Seek(value, (uint)SeekOrigin.Begin);
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            if (offset == 0)
                return (int)comStream.Read(buffer, (uint)count);
            var part = new byte[count];
            int read = (int)comStream.Read(part, (uint)count);
            Array.Copy(part, 0, buffer, offset, read);
            return read;
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            if (offset != 0)
            {
                var part = new byte[count];
                Array.Copy(buffer, offset, part, 0, count);
                buffer = part;
            }
            comStream.Write(buffer, (uint)count);
        }

        public override long Seek(long offset, SeekOrigin origin)
        {
            return (long)comStream.Seek(offset, (uint)origin);
        }

        public override void SetLength(long value)
        {
            comStream.SetSize((ulong)value);
        }

        public override void Flush()
        {
            comStream.Commit(0);
        }

        protected override void Dispose(bool disposing)
        {
            comStream = null;
            base.Dispose(disposing);
        }
    }
}
