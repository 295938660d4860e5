/*
 * Managed declaration of the COM IStream interface, IUnknown-based, so its methods must stay in
 * native vtable order. Failing HRESULTs surface as exceptions.
 */
using System;
using System.Runtime.InteropServices;

namespace VALVIVEX.Tools.ComTypes
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("0000000C-0000-0000-C000-000000000046")]
    [AutomationProxy(false)]
    public interface IStream
    {
        /// <summary>
        /// SizeParamIndex 1 makes count the buffer length for marshalling; the return value is the
        /// number of bytes actually read, which can be less than count.
        /// </summary>
        uint Read(
            [Out][MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)] byte[] buffer,
            uint count);

        uint Write(
            [In][MarshalAs(UnmanagedType.LPArray)] byte[] buffer,
            uint count);

        ulong Seek(long dlibMove, uint dwOrigin);

        void SetSize(ulong libNewSize);

        void CopyTo(IStream pstm, ulong cb, out ulong pcbRead, out ulong pcbWritten);

        void Commit(uint grfCommitFlags);

        void Revert();

        void LockRegion(ulong libOffset, ulong cb, uint dwLockType);

        void UnlockRegion(ulong libOffset, ulong cb, uint dwLockType);

        void Stat(out STATSTG pStatstg, uint grfStatFlag);

        IStream Clone();
    }
}
