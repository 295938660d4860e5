/*
 * Managed form of the COM STATSTG that Stat fills; sequential Unicode layout mirrors the native
 * field order.
 */
using System;
using System.Runtime.InteropServices;

namespace VALVIVEX.Tools.ComTypes
{
    [ComVisible(true)]
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct STATSTG
    {
        public string pwcsName;
        public uint type;
        /// <summary>
        /// Stream size in bytes.
        /// </summary>
        public ulong cbSize;
        public FILETIME mtime;
        public FILETIME ctime;
        public FILETIME atime;
        public uint grfMode;
        public uint grfLocksSupported;
        public Guid clsid;
        public uint grfStateBits;
        public uint reserved;
    }
}
