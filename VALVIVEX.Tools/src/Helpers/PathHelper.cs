using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices; 
using System.Security.AccessControl;
using System.Security.Principal;

namespace VALVIVEX.Tools.Helpers
{
    // Pomocna třída pro získávání cest k souborům, případně vytvoření cest k souborům

    [ComVisible(false)]
    public class PathHelper
    {
        public string CreateFilePathFromEntryAssembly(string fullFileName, string subDirName = null)
        {
            try
            {
                if (string.IsNullOrEmpty(fullFileName))
                    return string.Empty;

                // GetEntryAssembly is null when called from unmanaged hosts such as COM clients;
                // the exception is caught and gives an empty string.
                var fullEntryAssemblyPath = Assembly.GetEntryAssembly().Location;

                if (string.IsNullOrEmpty(fullEntryAssemblyPath))
                    // pokud assembly.location vrati prazdny string tak pouzijeme fullFileName
                    return (string.IsNullOrEmpty(subDirName) ? fullFileName : Path.Combine(subDirName, fullFileName));

                //Odebereme jmeno souboru a tim ziskame cestu k adresari
                fullEntryAssemblyPath = Path.GetDirectoryName(fullEntryAssemblyPath);

                //pokud cesta z nejakeho duvodu nereturnuje platny adresar, pridam k cela jen subdir a fullfile
                if (string.IsNullOrEmpty(fullEntryAssemblyPath) && !string.IsNullOrEmpty(subDirName))
                    return Path.Combine(subDirName, fullFileName);

                //Prvni moznost - adresar (a pripadne subadresar), jinak jen jmeno souboru
                return !string.IsNullOrEmpty(fullEntryAssemblyPath) ?
                    Path.Combine(fullEntryAssemblyPath, subDirName ?? string.Empty, fullFileName) : fullFileName;
            }
            catch (Exception ex)
            {
                Trace.WriteLine($"[{nameof(PathHelper)}]|#{nameof(CreateFilePathFromEntryAssembly)}|{DateTime.Now.ToString("o")}|{ex.Message}|{ex.InnerException?.Message}");
                return string.Empty;
            }
        }

        /// <summary>
        /// Metoda overi opravneni aktualniho uzivatele zapisovat do zadaneho adresare
        /// </summary>
        /// <param name="path">Cesta k adresari, do ktereho se zjistuje opravneni</param>
        /// <returns></returns>
        internal static bool HaveDirectoryWritePermission(string path)
        {
            try
            {
                // Creates the directory as a side effect of the check.
                if (!Directory.Exists(path))
                    Directory.CreateDirectory(path);

                var current = WindowsIdentity.GetCurrent().Name;

                DirectoryInfo directoryInfo = new DirectoryInfo(path);

                try
                {
                    // The first rule for the user's own account decides the result; group rules are
                    // not evaluated here.
                    foreach (AuthorizationRule rule in directoryInfo.GetAccessControl(AccessControlSections.Access).GetAccessRules(true, true, typeof(NTAccount)))
                    {
                        if (rule.IdentityReference.Value.Equals(current, StringComparison.CurrentCultureIgnoreCase))
                        {
                            var filesystemAccessRule = (FileSystemAccessRule)rule;
                            if ((filesystemAccessRule.FileSystemRights & FileSystemRights.WriteData) > 0 && filesystemAccessRule.AccessControlType != AccessControlType.Deny)
                            {
                                Console.WriteLine($"{current} has write access to {path}");
                                return true;
                            }
                            else
                            {
                                Console.WriteLine($"{current} does not have write access to {path}");
                                return false;
                            }
                        }
                    }
                }
                catch (PlatformNotSupportedException)
                {
                    // A platform without Windows access rules: the write attempt below decides.
                }

                //Je mozne ze neni pristup na zapisu explicitni, ale muze k nemu opravnovat jina skupina. Pokusime se zapsat 
                using (File.Create(Path.Combine(path, Path.GetRandomFileName()), 1, FileOptions.DeleteOnClose))
                {
                }

                return true;
            }
            catch (Exception ex)
            {
                Trace.WriteLine($"[{nameof(PathHelper)}]|#HaveDIrectoryWritePermission|{DateTime.Now.ToString("o")}|{ex.Message}|{ex.InnerException?.Message}");
                return false;
            }
        }
    }
}
