/*
 * Declares P/Invoke entry points into msi.dll and kernel32, together with the constants, enums and
 * SYSTEMTIME layout they use. It also adds small helpers that turn MSI return codes into
 * exceptions. Native calls hand back raw handles and codes. Callers pass each code through check
 * or checkSql, which throw on any nonzero value, test handles with checkPointer, and release them
 * with free. getVersionLanguage reads a file's version and language through MsiGetFileVersion and
 * backs both GetVersion and GetLanguage. The class keeps no state of its own.
 */
using System;
using System.Runtime.InteropServices;
using System.IO;
using System.Text;

namespace Dialog.Win32
{
// thin wrapper over win32 MSI api
	public class Msi
	{
		/// <summary>
		/// Return values of MsiGetComponentPath and the buffer-too-small code, as the callers test them.
		/// </summary>
		public const int INSTALLSTATE_LOCAL = (int)INSTALLSTATE.INSTALLSTATE_LOCAL;
		public const int INSTALLSTATE_SOURCE = (int)INSTALLSTATE.INSTALLSTATE_SOURCE;
		public const int INSTALLSTATE_DEFAULT = (int)INSTALLSTATE.INSTALLSTATE_DEFAULT;
		/// <summary>
		/// ERROR_MORE_DATA is the code MsiRecordGetString returns when the buffer is too small;
		/// getStringFromMsiRecord in MsiPackage retries the read when it sees it.
		/// </summary>
		public const int ERROR_MORE_DATA = 234;

		/// <summary>
		/// check and checkSql cast a nonzero return code to this enum only to name it in the
		/// exception text, and ERROR_UNKNOWN (-1) is their starting value; a code not listed here,
		/// such as 1650, still casts and then prints as its bare number.
		/// </summary>
		public enum Error : int {
		    ERROR_INSTALL_FAILURE = 1603,
		    ERROR_INSTALL_ALREADY_RUNNING = 1618,
		    ERROR_INSTALL_LOG_FAILURE = 1622,
		    ERROR_DATATYPE_MISMATCH = 1629,
		    ERROR_UNKNOWN = -1,
		    ERROR_INSTALL_USEREXIT = 1602,
		    ERROR_INSTALL_SUSPEND = 1604,
		    ERROR_UNKNOWN_PRODUCT = 1605,
		    ERROR_UNKNOWN_FEATURE = 1606,
		    ERROR_UNKNOWN_COMPONENT = 1607,
		    ERROR_UNKNOWN_PROPERTY = 1608,
		    ERROR_INVALID_HANDLE_STATE = 1609,
		    ERROR_BAD_CONFIGURATION = 1610,
		    ERROR_INDEX_ABSENT = 1611,
		    ERROR_INSTALL_SOURCE_ABSENT = 1612,
		    ERROR_PRODUCT_UNINSTALLED = 1614,
		    ERROR_BAD_QUERY_SYNTAX = 1615,
		    ERROR_INVALID_FIELD = 1616,
		    ERROR_INSTALL_SERVICE_FAILURE = 1601,
		    ERROR_INSTALL_PACKAGE_VERSION = 1613,
		    ERROR_INSTALL_PACKAGE_OPEN_FAILED = 1619,
		    ERROR_INSTALL_PACKAGE_INVALID = 1620,
		    ERROR_INSTALL_UI_FAILURE = 1621,
		    ERROR_INSTALL_LANGUAGE_UNSUPPORTED = 1623,
		    ERROR_INSTALL_PACKAGE_REJECTED = 1625,
		    ERROR_FUNCTION_NOT_CALLED = 1626,
		    ERROR_FUNCTION_FAILED = 1627,
		    ERROR_INVALID_TABLE = 1628,
		    ERROR_UNSUPPORTED_TYPE = 1630,
		    ERROR_CREATE_FAILED = 1631,
		    ERROR_INSTALL_TEMP_UNWRITABLE = 1632,
		    ERROR_INSTALL_PLATFORM_UNSUPPORTED = 1633,
		    ERROR_INSTALL_NOTUSED = 1634,
		    ERROR_INSTALL_TRANSFORM_FAILURE = 1624,
		    ERROR_PATCH_PACKAGE_OPEN_FAILED = 1635,
		    ERROR_PATCH_PACKAGE_INVALID = 1636,
		    ERROR_PATCH_PACKAGE_UNSUPPORTED = 1637,
		    ERROR_PRODUCT_VERSION = 1638,
		    ERROR_INVALID_COMMAND_LINE = 1639,
		    ERROR_INSTALL_REMOTE_DISALLOWED = 1640,
		    ERROR_SUCCESS_REBOOT_INITIATED = 1641,
		    ERROR_PATCH_TARGET_NOT_FOUND = 1642,
		    ERROR_PATCH_PACKAGE_REJECTED = 1643,
		    ERROR_INSTALL_TRANSFORM_REJECTED = 1644,
		    ERROR_INSTALL_REMOTE_PROHIBITED = 1645,
		}

        /// <summary>
        /// ADVERTISED and REMOVED share the value 1, so a 1 turned back into text may carry either
        /// name; MsiQueryComponentState writes its result into this type through its ref argument.
        /// </summary>
        public enum INSTALLSTATE : int {
            INSTALLSTATE_NOTUSED = -7,  // component disabled
            INSTALLSTATE_BADCONFIG = -6,  // configuration data corrupt
            INSTALLSTATE_INCOMPLETE = -5,  // installation suspended or in progress
            INSTALLSTATE_SOURCEABSENT = -4,  // run from source, source is unavailable
            INSTALLSTATE_MOREDATA = -3,  // return buffer overflow
            INSTALLSTATE_INVALIDARG = -2,  // invalid function argument
            INSTALLSTATE_UNKNOWN = -1,  // unrecognized product or feature
            INSTALLSTATE_BROKEN = 0,  // broken
            INSTALLSTATE_ADVERTISED = 1,  // advertised feature
            INSTALLSTATE_REMOVED = 1,  // component being removed (action state, not settable)
            INSTALLSTATE_ABSENT = 2,  // uninstalled (or action state absent but clients remain)
            INSTALLSTATE_LOCAL = 3,  // installed on local drive
            INSTALLSTATE_SOURCE = 4,  // run from source, CD or net
            INSTALLSTATE_DEFAULT = 5,  // use default, local or source
        }

	    /// <summary>
	    /// FIRSTVISIBLE and NONE are both 0, and ALL combines the flags 1 | 2 | 4 into 7, so
	    /// ALLUSERMANAGED (8) is not part of ALL.
	    /// </summary>
	    public enum MSIINSTALLCONTEXT : int
	    {
	      MSIINSTALLCONTEXT_FIRSTVISIBLE = 0,
	      MSIINSTALLCONTEXT_NONE = 0,
	      MSIINSTALLCONTEXT_USERMANAGED = 1,
	      MSIINSTALLCONTEXT_USERUNMANAGED = 2,
	      MSIINSTALLCONTEXT_MACHINE = 4,
	      MSIINSTALLCONTEXT_ALL = MSIINSTALLCONTEXT_USERMANAGED | MSIINSTALLCONTEXT_USERUNMANAGED | MSIINSTALLCONTEXT_MACHINE,
	      MSIINSTALLCONTEXT_ALLUSERMANAGED = 8,
	    }

		/// <summary>
		/// It is a class rather than a struct, so passing it marshals a pointer to the eight 16-bit
		/// fields; their order must match the Win32 SYSTEMTIME layout or the native calls fill the
		/// wrong fields.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public class SystemTime
		{
			public ushort year;
			public ushort month;
			public ushort dayOfWeek;
			public ushort day;
			public ushort hour;
			public ushort minute;
			public ushort second;
			public ushort milliseconds;
		}

        /// <summary>
        /// These are property ids passed as uiProperty to MsiSummaryInfoGetProperty and
        /// MsiSummaryInfoSetProperty; the values are not contiguous, and 0xa and 0x11 have no
        /// entry.
        /// </summary>
        public enum SummaryPropertyId:int
        {
            PID_CODEPAGE = 1,
            PID_TITLE = 0x2,
            PID_SUBJECT = 0x3,
            PID_AUTHOR = 0x4,
            PID_KEYWORDS = 0x5,
            PID_COMMENTS = 0x6,
            PID_TEMPLATE = 0x7,
            PID_LASTAUTHOR = 0x8,
            PID_REVNUMBER = 0x9,
            PID_LASTPRINTED = 0xb,
            PID_CREATE_DTM = 0xc,
            PID_LASTSAVE_DTM = 0xd,
            PID_PAGECOUNT = 0xe,
            PID_WORDCOUNT = 0xf,
            PID_CHARCOUNT = 0x10,
            PID_APPNAME = 0x12,
            PID_SECURITY = 0x13
        }

	    // file apis

	    [DllImport("Kernel32.dll", EntryPoint = "SystemTimeToFileTime")]
	    public extern static int SystemTimeToFileTime(
	   	    [In] SystemTime systemTime,
	   	    [In][Out] ref FILETIME fileTime);

	    [DllImport("Kernel32.dll", EntryPoint = "FileTimeToLocalFileTime")]
	    public extern static int FileTimeToLocalFileTime(
	   	    [In] ref FILETIME fileTime,
	   	    [In][Out] ref FILETIME LocalFileTime);

	    /// <summary>
	    /// The SystemTime is allocated before the native call because an [Out] class parameter is
	    /// marshaled as a pointer to an existing object, which kernel32 then fills. The int result
	    /// is the Win32 BOOL, nonzero on success, and it is handed back without a check.
	    /// </summary>
	    public static int FileTimeToSystemTime(
	   	    [In] FILETIME fileTime,
	   	    out SystemTime systemTime)
	    {
	        systemTime = new SystemTime();
	        return FileTimeToSystemTimeNative(ref fileTime, systemTime);
	    }

	    [DllImport("Kernel32.dll", EntryPoint = "FileTimeToSystemTime")]
	    private extern static int FileTimeToSystemTimeNative(
	   	    [In] ref FILETIME fileTime,
	   	    [Out] SystemTime systemTime);

	    // msi functions
	    [DllImport("msi", EntryPoint = "MsiCreateRecord")]
	    public extern static IntPtr MsiCreateRecord(int cParams);

	    /// <summary>
	    /// persist carries the open mode as a pointer-sized value: MsiPackage passes 0 for
	    /// read-only and 1 otherwise. msihandle receives the database handle, which the caller must
	    /// close.
	    /// </summary>
	    [DllImport("msi", EntryPoint = "MsiOpenDatabase")]
	    public static extern int MsiOpenDatabase(string dbpath, IntPtr persist, ref IntPtr msihandle);

	    [DllImport("msi", EntryPoint = "MsiOpenProduct")]
	    public static extern int MsiOpenProduct(String product, ref IntPtr hProduct);

	    [DllImport("msi", EntryPoint = "MsiGetProductInfo")]
	    public static extern uint MsiGetProductInfo(
			String szProduct,
			String szProperty,
			StringBuilder lpValueBuf,
			ref Int32 pcchValueBuf);

	    /// <summary>
	    /// pcchBuf goes in as the buffer capacity in characters and comes back as the path length;
	    /// the int result is an install state, not an error code.
	    /// </summary>
	    [DllImport("msi", EntryPoint="MsiGetComponentPath")]
	    public static extern int MsiGetComponentPath(
			String szProduct, 
			String szComponent, 
			StringBuilder lpPathBuf, 
			ref Int32 pcchBuf);

	    [DllImport("msi", EntryPoint="MsiEnumRelatedProducts")]
	    public static extern int MsiEnumRelatedProducts(
			String lpUpgradeCode, 
			UInt32 dwReserved, 
			UInt32 iProductIndex, 
			StringBuilder lpProductBuf);

	    [DllImport("msi", EntryPoint="MsiQueryProductState")]
	    public static extern int MsiQueryProductState(string szProduct);

        /// <summary>
        /// This call writes the state through pdwState and returns an error code, unlike
        /// MsiQueryProductState above, whose int result is itself the state.
        /// </summary>
        [DllImport("msi", EntryPoint = "MsiQueryComponentState")]
        public static extern int MsiQueryComponentState(
            string szProductCode,
            string szUserSid,
            MSIINSTALLCONTEXT dwContext,
            string szComponent,
            ref INSTALLSTATE pdwState);


	    // file version from .msi or other file

	    [DllImport("msi", EntryPoint="MsiGetFileVersion")]
	    // filepath version, language
	    public static extern int MsiGetFileVersion(string szFilePath, StringBuilder lpVersionBuf, 
									       ref Int32 pcchVersionBuf, StringBuilder lpLangBuf, 
									       ref Int32 pcchLangBuf);

	    // database functions
	    [DllImport("msi", EntryPoint = "MsiDatabaseCommit")] 
	    public static extern int MsiDatabaseCommit(IntPtr hDatabase);

	    [DllImport("msi", EntryPoint = "MsiDatabaseOpenView")]
	    public static extern int MsiDatabaseOpenView(IntPtr handle, string query, ref IntPtr viewhandle);

	    // record manipulation //
	    [DllImport("msi", EntryPoint = "MsiRecordClearData")]
	    public static extern int MsiRecordClearData(IntPtr hRecord);

	    [DllImport("msi", EntryPoint = "MsiRecordGetInteger")]
	    public static extern int MsiRecordGetInteger(IntPtr hRecord, int iField);

	    /// <summary>
	    /// len goes in as the capacity and comes back as the value length without its terminator;
	    /// getStringFromMsiRecord uses that returned length to size its retry.
	    /// </summary>
	    [DllImport("msi", EntryPoint = "MsiRecordGetString")]
	    public static extern int MsiRecordGetString(IntPtr recordhandle, int recno, 
													StringBuilder szbuff, ref int len);

	    [DllImport("msi", EntryPoint = "MsiRecordSetInteger")]
	    public static extern int MsiRecordSetInteger(IntPtr recordhandle, int recno, int iValue);

	    [DllImport("msi", EntryPoint = "MsiRecordSetStream")]
	    public static extern int MsiRecordSetStream(IntPtr recordhandle, int recno, string szFilePath);

	    [DllImport("msi", EntryPoint = "MsiRecordSetString")]
	    public static extern int MsiRecordSetString(IntPtr recordhandle, int recno, string szValue);

	    // summary info //
	    [DllImport("msi", EntryPoint = "MsiGetSummaryInformation")]
	    public static extern int MsiGetSummaryInformation(IntPtr hDatabase, 
													      string szDatabasePath, 
													      int uiUpdateCount, 
													      out IntPtr phSummaryInfo);

	    [DllImport("msi", EntryPoint = "MsiSummaryInfoGetProperty")]
	    public static extern int MsiSummaryInfoGetProperty(IntPtr hSummaryInfo, 
														   int uiProperty, 
														   out int puiDataType,
														   out int piValue, 
														   out FILETIME pftValue, 
														   StringBuilder szValueBuf, 
														   ref int pcchValueBuf);


	    [DllImport("msi", EntryPoint = "MsiSummaryInfoPersist")]
	    public static extern int MsiSummaryInfoPersist(IntPtr hSummaryInfo);

	    [DllImport("msi", EntryPoint = "MsiSummaryInfoSetProperty")]
	    public static extern int MsiSummaryInfoSetProperty(IntPtr hSummaryInfo,
														   int uiProperty, 
														   int uiDataType, 
														   int iValue, 
														   ref FILETIME pftValue, 
														   string szValue);

	    //common allocations - deallocation
	    [DllImport("msi", EntryPoint = "MsiCloseHandle")]
	    public static extern int MsiCloseHandle(IntPtr handle);

	    // view manipulation
	    [DllImport("msi", EntryPoint = "MsiViewClose")]
	    public static extern int MsiViewClose(IntPtr viewhandle);

	    [DllImport("msi", EntryPoint = "MsiViewExecute")]
	    public static extern int MsiViewExecute(IntPtr viewhandle, IntPtr recordhandle);

	    /// <summary>
	    /// Each fetch writes the next row's handle into recordhandle; Query in MsiPackage keeps
	    /// fetching until this returns a nonzero code.
	    /// </summary>
	    [DllImport("msi", EntryPoint = "MsiViewFetch")]
	    public static extern int MsiViewFetch(IntPtr viewhandle, ref IntPtr recordhandle);

	    [DllImport("msi", EntryPoint = "MsiViewModify")]
	    public static extern int MsiViewModify(IntPtr viewhandle, int eModifyMode, IntPtr recordhandle);

	///// helpers

		public static void check(int returnCode, string function)
		{
			// Zero means success. Any other code becomes an exception that names the function, the
			// numeric code and the Error name, so callers that route results through here never
			// continue past a failed call.
			if (returnCode != 0)
			{
				Error errorDescription = Error.ERROR_UNKNOWN;

				try
				{
					// Casting an int to an enum does not fail on undefined values; a code with no
					// Error member keeps its number as the text ToString prints.
					errorDescription = (Error)returnCode;
				}
				catch (Exception)
				{
				}

				throw new System.Exception(string.Format("Volani msi funkce {0} selhalo. Code: {1} Description: {2}", function, returnCode, errorDescription.ToString()));
			}
		}

		public static void checkSql(int returnCode, string sql)
		{
			if (returnCode != 0)
			{
				Error errorDescription = Error.ERROR_UNKNOWN;

				try
				{
					errorDescription = (Error)returnCode;
				}
				catch (Exception)
				{
				}

				// This is the same test as check, but the message carries the failing SQL text
				// instead of a function name; MsiPackage uses it for MsiViewExecute results.
				throw new System.Exception(string.Format("Volani msi funkce selhalo. Code: {0} Description: {1} SQL:{2}", returnCode, errorDescription.ToString(), sql));
			}
		}

		/// <summary>
		/// This guards handles returned directly, as from MsiCreateRecord, where failure shows up
		/// as a zero handle rather than as an error code.
		/// </summary>
		public static void checkPointer(IntPtr handle)
		{
			if (handle == IntPtr.Zero)
			{
				throw new System.Exception("MSIHANDLE je null");
			}
		}

		/// <summary>
		/// Zero handles are skipped, so finally blocks can free a handle that was never opened; the
		/// result of MsiCloseHandle is ignored.
		/// </summary>
		public static void free(IntPtr handle)
		{
			if (handle != IntPtr.Zero)
			{
				MsiCloseHandle(handle);
			}
		}

        /// <summary>
        /// Both buffers start at 4096 characters and their lengths go by ref so the native call can
        /// report the written lengths. The returned array always has two entries: version, then
        /// language.
        /// </summary>
        protected static string[] getVersionLanguage(FileInfo file)
        {
            string[] versionLanguage = new string[2];

            int versionBufferLength = 4096;
            StringBuilder versionBuffer = new StringBuilder(versionBufferLength);

            int languageBufferLength = 4096;
            StringBuilder languageBuffer = new StringBuilder(languageBufferLength);

            int iRes = Msi.MsiGetFileVersion(file.FullName, versionBuffer, ref versionBufferLength, languageBuffer, ref languageBufferLength);

            switch (iRes)
            {
                case 0:
                    versionLanguage[0] = versionBuffer.ToString();
                    versionLanguage[1] = languageBuffer.ToString();

                    break;
                case 1006:
                    // version and language saved as null
                    break;
                default:
                    // This is reached only for nonzero codes other than 1006, so check always
                    // throws here.
                    check(iRes, "MsiGetFileVersion");
                    break;
            }

            return versionLanguage;
        }

        /// <summary>
        /// GetVersion and GetLanguage each make their own MsiGetFileVersion call, so asking for
        /// both reads the file twice; in the 1006 case each returns null.
        /// </summary>
        public static string GetVersion(FileInfo file)
        {
            return getVersionLanguage(file)[0];
        }

        public static string GetLanguage(FileInfo file)
        {
            return getVersionLanguage(file)[1];
        }

	}
}
