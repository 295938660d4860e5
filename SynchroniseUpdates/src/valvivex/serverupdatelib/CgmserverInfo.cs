using System;
using System.Text;
using System.IO;
using System.Diagnostics;

namespace valvivex.serverupdatelib
{
    public class CgmserverInfo
    {
        const string cgmserverProductCode = "{8FE2C676-72E8-4024-9066-710FE32112E8}";

        private const int INSTALLSTATE_LOCAL = 3;
        private const int INSTALLSTATE_SOURCE = 4;
        private const int INSTALLSTATE_DEFAULT = 5;

        public enum DirType
        {
            DocumentRoot,
            ConfigRoot,
            InstallLogs,
            ReportFileLogs,
            clientDir,
            RootDir,
            /// <summary>Downloaded packages (the same folder as DocumentRoot).</summary>
            Update,
            /// <summary>Update lists of the licences, in its "available" subfolder (as ConfigRoot).</summary>
            Download,
            /// <summary>Same as Download.</summary>
            updates,
            /// <summary>Install folder of the server, holding its deploy.xml (as RootDir).</summary>
            LOCALCGMSERVERINFO,
            /// <summary>Client packages of the server modules (as clientDir).</summary>
            CgmserverUsersideApplication
        };

        /// <summary>
        /// Builds paths from the directory that holds the setup component of the product, as
        /// installed by MSI. It throws InvalidOperationException when the component is not in a
        /// local, source or default state.
        /// </summary>
        public static string GetMxxDirPath(DirType dirType)
        {
            string result = null;
            try
            {
                // The appSetting ValvivexServerRootDir names the install folder where msi.dll does
                // not answer, as 017's ValvivexServerConfig reads it.
                string installpath = System.Configuration.ConfigurationManager.AppSettings["ValvivexServerRootDir"];
                if (string.IsNullOrEmpty(installpath))
                {
                    // The buffer holds 4096 characters; bufferLength passes that capacity to the MSI call.
                    StringBuilder sb = new StringBuilder(4096);
                    int bufferLength = sb.Capacity;

                    int setupInstalledResult = Dialog.Win32.Msi.MsiGetComponentPath(cgmserverProductCode, valvivex.constants.Constants.SETUP_COMPONENT_GUID, sb, ref bufferLength);
                    switch (setupInstalledResult)
                    {

                        case INSTALLSTATE_LOCAL:
                        case INSTALLSTATE_SOURCE:
                        case INSTALLSTATE_DEFAULT:
                            break;
                        default:
                            throw new InvalidOperationException(string.Format("selhalo nacteni cesty komponenty setup.exe - productcode{0} ",cgmserverProductCode));

                    }

                    string setupMsiPath = sb.ToString();

                    installpath = Path.GetDirectoryName(setupMsiPath);
                }
               
                 
                switch (dirType)
                {
                    // Folder names joined one by one, so the path also holds where "\" is no separator (Mono).
                    case DirType.ConfigRoot:
                    case DirType.Download:
                    case DirType.updates:
                        // All other folders are under data under the install directory;
                        // ReportFileLogs lies inside InstallLogs.
                        result = Path.Combine(installpath, "data", "updates");
                        break;

                    case DirType.DocumentRoot:
                    case DirType.Update:
                        result = Path.Combine(installpath, "data", "web", "package");
                        break;

                    case DirType.InstallLogs:
                        result = Path.Combine(installpath, "data", "web", "logs");
                        break;
                    case DirType.ReportFileLogs:
                        result = Path.Combine(installpath, "data", "web", "logs", "reports");
                        break;

                    case DirType.clientDir:
                    case DirType.CgmserverUsersideApplication:
                        result = Path.Combine(installpath, "data", "web", "package", "client");
                        break;
                    case DirType.RootDir:
                    case DirType.LOCALCGMSERVERINFO:
                        result = installpath;
                        break;


                    default:
                        throw new ArgumentException(string.Format("Neočekávaná hodnota dbType: {0}", dirType), "dbType");


                }


            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
                throw;
            }

            return result;
        }
        
    }
}
