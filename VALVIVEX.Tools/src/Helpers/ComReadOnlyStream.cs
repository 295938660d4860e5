/*
 * Exposes a fixed byte array as a read-only IStream, with a single position that Read, CopyTo and
 * Seek share and advance. Any member that would change the data or its size fails with a storage
 * HRESULT, while Commit and Revert do nothing because nothing can be pending. Stat reports the
 * array length and the construction time converted to FILETIME.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Runtime.InteropServices;
using VALVIVEX.Tools.ComTypes;
using FILETIME = VALVIVEX.Tools.ComTypes.FILETIME;
using STATSTG = VALVIVEX.Tools.ComTypes.STATSTG;

namespace VALVIVEX.Tools.Helpers
{
    public class ComReadOnlyStream : IStream
    {
        /// <summary>
        /// Passing IntPtr(-1) as the second argument to Marshal.GetExceptionForHR makes it ignore
        /// any current IErrorInfo, so the exception reflects only these codes.
        /// </summary>
        private const int STG_E_INVALIDFUNCTION = unchecked((int)0x80030001);
        private const int STG_E_ACCESSDENIED = unchecked((int)0x80030005);

        /// <summary>
        /// The caller's array is stored by reference; later changes to it are visible through the
        /// stream.
        /// </summary>
        private byte[] _data;
        private long _position;
        private DateTime _creationTimeUtc;

        public ComReadOnlyStream(byte[] data)
        {
            if (data == null) throw new ArgumentNullException(nameof(data));
            this._data = data;
            this._position = 0;
            this._creationTimeUtc = DateTime.UtcNow;
        }

        //       Copying and Moving
        public IStream Clone()
        {
            // The clone shares the same array but starts at position 0 with a new creation time;
            // it does not copy the current position.
            return new ComReadOnlyStream(this._data);
        }

        public void CopyTo(IStream pstm, ulong cb, out ulong pcbRead, out ulong pcbWritten)
        {
            if (pstm == null) throw new ArgumentNullException(nameof(pstm));
            // A value above long.MaxValue turns negative when cast and is rejected here.
            if ((long)cb < 0) throw new ArgumentOutOfRangeException(nameof(cb));

            checked
            {
                // Example: with 150000 bytes left and a large cb, the loop copies chunks of 65536,
                // 65536 and 18928 bytes.
                long total = Math.Min(this._data.Length - this._position, (long)cb);
                long readCount = 0;
                long writeCount = 0;

                byte[] buf = new byte[64 * 1024];
                while (readCount < total)
                {
                    long k = Math.Min(total - readCount, buf.Length);
                    Array.Copy(this._data, this._position, buf, 0, k);
                    this._position += k;
                    readCount += k;

                    long k2 = pstm.Write(buf, (uint)k);
                    writeCount += k2;

                    // A short write stops the copy, but the position has already advanced past the
                    // chunk that was read.
                    if (k2 != k) throw new Exception($"Bytes written '{k2}' is different from bytes read '{k}'.");
                }

                pcbRead = (ulong)readCount;
                pcbWritten = (ulong)writeCount;
            }
        }

        //            Reading and Writing  
        //    cbRead Pointer to a ULONG variable that receives the actual number of bytes that were read from the stream object
        public UInt32 Read(Byte[] buffer, UInt32 count)
        {
            if (buffer == null) throw new ArgumentNullException(nameof(buffer));
            // count is limited by the buffer length, and copying always starts at buffer index 0.
            if (count > buffer.Length) throw new ArgumentOutOfRangeException(nameof(count));

            checked
            {
                // Example: with length 10, position 8 and count 5, two bytes are copied and the
                // position becomes 10; reading again returns 0.
                long k = Math.Min(this._data.Length - this._position, count);
                Array.Copy(this._data, this._position, buffer, 0, k);

                UInt32 cbRead = (uint)k;
                this._position += cbRead;

                return cbRead;
            }
        }

        public ulong Seek(long dlibMove, uint dwOrigin)
        {
            // The STREAM_SEEK values 0, 1 and 2 coincide with SeekOrigin Begin, Current and End,
            // which makes the cast valid.
            if (!Enum.IsDefined(typeof(SeekOrigin), (int)dwOrigin)) throw new InvalidEnumArgumentException(nameof(dwOrigin), (int)dwOrigin, typeof(SeekOrigin));

            checked
            {
                var origin = (SeekOrigin)(int)dwOrigin;

                long newPosition;
                switch (origin)
                {
                    case SeekOrigin.Begin:
                        newPosition = dlibMove;
                        break;

                    case SeekOrigin.Current:
                        newPosition = this._position + dlibMove;
                        break;

                    case SeekOrigin.End:
                        newPosition = this._data.Length + dlibMove;
                        break;

                    default:
                        throw new InvalidEnumArgumentException(nameof(dwOrigin), (int)dwOrigin, typeof(SeekOrigin));
                }

                // Position may equal the length but not exceed it; for example, with length 10,
                // End with -3 gives 7, while End with +1 gives 11 and fails.
                if (newPosition < 0 || newPosition > this._data.Length)
                    throw Marshal.GetExceptionForHR(STG_E_INVALIDFUNCTION, new IntPtr(-1));

                this._position = newPosition;
                return (ulong)this._position;
            }
        }

        public void Stat(out STATSTG pStatstg, uint grfStatFlag)
        {
            FILETIME ct = ToFileTime(this._creationTimeUtc);
            // grfStatFlag is ignored and no name is returned; mtime and ctime both use the
            // creation time, and atime is taken at the moment of the call.
            pStatstg = new STATSTG
            {
                pwcsName = null,
                type = 3,
                cbSize = checked((ulong)this._data.Length),
                mtime = ct,
                ctime = ct,
                atime = ToFileTime(DateTime.UtcNow),
                grfMode = 0,
                grfLocksSupported = 0,
                clsid = Guid.Empty,
                grfStateBits = 0,
                reserved = 0
            };
        }

        //        Managing Object Size 
        public void SetSize(ulong libNewSize)
        {   
            // Size is fixed by the array, so it cannot be changed.
            throw Marshal.GetExceptionForHR(STG_E_INVALIDFUNCTION, new IntPtr(-1));
        }

        //    Commit or Discard Object Changes
        public void Commit(UInt32 grfCommitFlags)   
        {
        }

        public void Revert()
        {
        }

        //  Limiting Access to An Object 
        public void LockRegion(ulong libOffset, ulong cb, uint dwLockType)
        {
            throw Marshal.GetExceptionForHR(STG_E_INVALIDFUNCTION, new IntPtr(-1));
        }

        public void UnlockRegion(ulong libOffset, ulong cb, uint dwLockType)
        {
            throw Marshal.GetExceptionForHR(STG_E_INVALIDFUNCTION, new IntPtr(-1));
        }

        public uint Write(byte[] buffer, uint count)
        {
            // Every write fails with access denied, which also makes this stream unusable as the
            // destination of another stream's CopyTo.
            throw Marshal.GetExceptionForHR(STG_E_ACCESSDENIED, new IntPtr(-1));
        }



        /// <summary>
        /// FILETIME counts 100-nanosecond intervals from its epoch, which is the same unit as .NET
        /// ticks, so the tick difference is used directly. For example, the value 0x100000005
        /// splits into a low part of 5 and a high part of 1.
        /// </summary>
        private static FILETIME ToFileTime(DateTime dtUtc)
        {
            var fromDate = new DateTime(1601, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            var timeSpan = (dtUtc - fromDate);
            long ticks = timeSpan.Ticks;

            FILETIME ft = new FILETIME
            {
                dwLowDateTime = unchecked((uint)(ticks & 0x00000000ffffffff)),
                dwHighDateTime = unchecked((uint)((ticks >> 32) & 0x00000000ffffffff)),
            };
            return ft;
        }
    }
}
