using System.Text;
using Microsoft.Win32;
using System.Security;
using System.Security.Permissions;
using System.Runtime.InteropServices;
using System.Runtime.Remoting;
using valvivex.lib;


namespace ixberen
{
    public class ValvivexServerConfig : IValvivexServerConfig
    {
        private const string CGMSERVERROOT_LOCALMACHINE_KEY = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Installer\UserData\S-1-5-18\Products\676C2EF88E274204096617F03E12218E\InstallProperties";
        private const string CGMSERVERROOT_LOCALMACHINE_NAME = "InstallLocation";
        

        [DllImport("msi", EntryPoint = "MsiGetProductInfo")]
        public static extern int
          MsiGetProductInfo(string szProduct,
                            string szProperty,
                            StringBuilder lpValueBuf,
                            ref int pcchValueBuf);

        public string ResolveValvivexServerRootDir()
        {
            // The app setting names the root where no installer record can be read (msi.dll is
            // Windows only).
            var rootDirSetting = System.Configuration.ConfigurationManager.AppSettings["ValvivexServerRootDir"];
            if (!string.IsNullOrEmpty(rootDirSetting))
            {
                return rootDirSetting;
            }

            const int ERROR_UNKNOWN_PRODUCT = 1605;
            // Windows Installer fills at most the buffer's capacity in characters and writes the
            // needed length back into size.
            StringBuilder sb = new StringBuilder(4096);
            int size = sb.Capacity;
            // Queries the install location of the product with this code; the registry key
            // constants above are not used here.
            int code = MsiGetProductInfo(@"{8FE2C676-72E8-4024-9066-710FE32112E8}", CGMSERVERROOT_LOCALMACHINE_NAME, sb, ref size);

            // 1605 means the product is not registered, so callers must handle a null folder.
            if (code == ERROR_UNKNOWN_PRODUCT)
            {
                // not installed
                return null;
            }
            else if (code != 0)
            {
                // may not happen
                throw Marshal.GetExceptionForHR(MakeHRESULT(true, Facility.Win32, code));
            }

            return sb.ToString();
        }

        internal enum Facility
        {
            Null = 0,
            Rpc = 0x1,
            Dispatch = 0x2,
            Storage = 0x3,
            Itf = 0x4,
            Win32 = 0x7,
            Windows = 0x8,
            Control = 0xa,
            Ese = 0x00000e5e,  // Extensible Storage Engine
        }

        /// <summary>
        /// Example: code 5 with Win32 gives 0x80000000 | 0x70000 | 5 = 0x80070005, cast to a
        /// negative int.
        /// </summary>
        static int MakeHRESULT(bool severe, Facility facility, int code)
        {
            uint uCode = (severe ? 0x80000000 /* win32error.h, ERROR_SEVERITY_ERROR */ : 0)
                  | (((uint)facility) << 16)
                  | ((uint)code);

            return (int)uCode;
        }

        /// <summary>
        /// The port as a string: the appSetting PostgresPort where one is set, else the fixed 12379.
        /// </summary>
        public string ResolvePostgressPort()
        {
            // The appSetting PostgresPort names another port, as for a test's own cluster.
            string port = System.Configuration.ConfigurationManager.AppSettings["PostgresPort"];
            if (!string.IsNullOrEmpty(port))
            {
                return port;
            }
            return "12379";
        }
    }
}
