/*
 * Creates and removes a local disk share through the svrapi network functions for the Win32Windows
 * platform family. SetShare fills a packed ANSI SHARE_INFO_50 record with an upper-cased name and
 * path, the read-only and persistent flags and empty passwords, and passes the record by reference
 * to NetShareAdd together with its marshalled size. DelShare calls NetShareDel with the
 * upper-cased name. Both methods turn a nonzero status into an ApplicationException that wraps a
 * Win32Exception built from that status.
 */
using System;
using System.Runtime.InteropServices;

namespace conftool
{
  /// <summary>
  /// Zprostředkuje NetShareAdd pro Windows 95, 98 a ME
  /// </summary>
  public class ConfTool9x
  {
    /// <summary>
    /// Calls ToUpper on shareName and sharePath, so a null argument throws NullReferenceException
    /// before any native call is made.
    /// </summary>
    static public void SetShare(string shareName, string sharePath)
    {
      // Level 50 tells NetShareAdd that the buffer holds a SHARE_INFO_50, which is the struct
      // passed below.
      uint nLevel = 50;
      int result = 0;
      SHARE_INFO_50 fiShare = new SHARE_INFO_50();
      // The size is that of the marshalled layout (Pack=1, fixed 13- and 9-character buffers, two
      // string pointers), not the managed struct, and it is passed as cbBuffer.
      ushort size = (ushort)Marshal.SizeOf(fiShare.GetType());
      IntPtr MyPtr = Marshal.AllocHGlobal(size);
      // NetName is marshalled into a 13-character fixed buffer that includes the terminator, so a
      // name longer than 12 characters is cut short.
      fiShare.NetName = shareName.ToUpper();
      // Zero is ShareType.Disk.
      fiShare.bShareType = 0;
      // 0x0001 | 0x0100 gives 0x0101.
      fiShare.Flags = (ushort)(ShareFlags.SHI50F_RDONLY | ShareFlags.SHI50F_PERSIST);
      fiShare.Remark = "ADRESAR PRO AKTUALIZACI PROGRAMU NORDVALE";
      fiShare.Path = sharePath.ToUpper();
      fiShare.PasswordRW = "";
      fiShare.PasswordRO = "";
      
      try
      {
        // The ref struct is marshalled into a native copy for the call, and the status comes back
        // only as the return value.
        result = NetShareAdd(null, (int)nLevel, ref fiShare, size);
        if (result != (int)NetError.NERR_Success)
          throw new ApplicationException(
            "Selhalo vytvoreni sdilene slozky " + shareName + " s chybou ",
            new System.ComponentModel.Win32Exception(result));
      }
      finally
      {
        Marshal.FreeHGlobal(MyPtr);
      }
    }

    static public void DelShare(string shareName)
    {
      int result = NetShareDel(null, shareName.ToUpper(), 0);
      if (result != (int)NetError.NERR_Success)
        throw new ApplicationException(
          "Selhalo smazani sdilene slozky " + shareName + ".",
          new System.ComponentModel.Win32Exception(result));
    }


    // specifies a share of any
    [FlagsAttribute]
    public enum ShareType
    {
      Disk = 0x00000000,     // disk device
      Printer = 0x000000001,    // printer device
      Device = 0x000000002,    // character device
      IPC = 0x000000003,    // IPC
      /// <summary>
      /// 0x80000000 does not fit in a positive int, so unchecked is needed to store it as the sign
      /// bit.
      /// </summary>
      Special = unchecked((int)0x80000000),  // special share type
    }

    // specifies keeping or deleting a share
    [FlagsAttribute]
    public enum ShareFlags
    {
      SHI50F_RDONLY = 0x0001, // Set to 1 for the SHI50F_RDONLY flag
      SHI50F_PERSIST = 0x0100
    }

    // This structure supports all of the share types supported by the Windows 95 or Windows 98 operating system and used in the shareadd command.
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
    protected struct SHARE_INFO_50
    {
      [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 13)]
      public string NetName;

      public byte bShareType; // type of the resource

      /// <summary>
      /// Masks off the top bit of the stored byte, so a value of 0x81 reads as Printer (1).
      /// </summary>
      public ShareType ShareType
      {
        get
        {
          return (ShareType)(bShareType & 0x7f);
        }
      }

      public ushort Flags;
      [MarshalAs(UnmanagedType.LPTStr)]
      public string Remark;
      [MarshalAs(UnmanagedType.LPTStr)]
      public string Path;
      [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 9)]
      public string PasswordRW;
      [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 9)]
      public string PasswordRO;
    }

    /// <summary>
    /// SetLastError is false, so the failure cause is available only from the returned code.
    /// </summary>
    [DllImport("svrapi", SetLastError = false, CharSet = CharSet.Ansi)]
    protected static extern int NetShareAdd(
      [MarshalAs(UnmanagedType.LPTStr)]string lpServerName,
      int dwLevel, ref SHARE_INFO_50 lpBuffer,
      ushort cbBuffer);

    [DllImport("svrapi", SetLastError = false, CharSet = CharSet.Ansi)]
    protected static extern int NetShareDel(
      [MarshalAs(UnmanagedType.LPTStr)]string servername,
      [MarshalAs(UnmanagedType.LPTStr)]string netname,
      ushort reserved);

    private enum NetError : uint
    {
      NERR_Success = 0,
      /// <summary>
      /// Derived codes count up from 2100, so NERR_DuplicateShare is 2118 and NERR_BufTooSmall is
      /// 2123.
      /// </summary>
      NERR_BASE = 2100,
      NERR_UnknownDevDir = (NERR_BASE + 16),
      NERR_DuplicateShare = (NERR_BASE + 18),
      NERR_BufTooSmall = (NERR_BASE + 23),
    }
  }
}
