using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.InteropServices;
using System.Runtime.Remoting;
using Dialog.Win32;
using System.Diagnostics;
using valvivex.constants;
namespace valvivex.update
{
    /// <summary>
    /// Třída obsahující funkce pro spouštění instalace updatu balíků ve správném pořadí.
    /// </summary>
    public class AmiupLib
    {
        /// <summary>
        /// Rights values returned by getNeededPackageRights; callers compare against these exact
        /// strings.
        /// </summary>
        public const string RSADMINISTRATOR = "rsAdministrator";
        public const string RSADMINISTRATOROPTION = "rsAdministratorOption";
        public const string RSUSER = "rsUser";
        [DllImport("amiuplib.dll")]
        public static extern void StartSetupNew(string amiupExePath, string amiinstExePath, string msipath, IntPtr wnd);

        /// <summary>
        /// Declared result codes are read below as 0 or 1 (decided by the install state), 3
        /// (administrator optional) and anything else (administrator).
        /// </summary>
        [DllImport("amiuplib.dll")]
        private static extern int NeededRights(string prerequsites);

        /// <summary>
        /// funkce kontroluje jestli instalace/upgrade package potřeboj na spuštění administrátorský práv.
        /// </summary>
        /// <param name="installPackage">
        /// Balíček, jehož potřeby ověřuje funkce NeededRights z knihovny amiuplib.dll
        /// </param>
        /// <returns>
        /// Vrací string "rsUser" pokud pro instalaci je třeba standartních uživatelských práv nebo "rsAdministrator" pokud je třeba administrátorské práva nebo "rsAdministratorOption" pokud je pro instalace balíčku možné mějt administrátorská práva ale nejsou nezbytně nutné
        /// </returns>
        public static string getNeededPackageRights(IInstallInfo installPackage)
        {
            // Fallback map from product code to upgrade code, used only when the package carries
            // no UpgradeCode.
            Dictionary<string, string> product2UpgradeCode = new Dictionary<string, string>();
            product2UpgradeCode.Add(Constants.PCDOKTOR_PRODUCTCODE, Constants.PCDOKTOR_UPGRADECODE);
            product2UpgradeCode.Add(Constants.NIS_PRODUCTCODE, Constants.NIS_UPGRADECODE);
            product2UpgradeCode.Add(Constants.DENTIST_PRODUCTCODE, Constants.DENTIST_UPGRADECODE);
            product2UpgradeCode.Add(Constants.AMICUS_PRODUCTCODE, Constants.AMICUS_UPGRADECODE);
            product2UpgradeCode.Add(Constants.MEDICAL_PRODUCTCODE, Constants.MEDICALNET_UPGRADECODE);
            product2UpgradeCode.Add(Constants.EBOOKING_PRODUCTCODE, Constants.EBOOKING_UPGRADECODE);
            product2UpgradeCode.Add(Constants.CGMSERVER_PRODUCTCODE, Constants.CGMSERVER_UPGRADECODE);
            product2UpgradeCode.Add(Constants.AMCLIENT_PRODUCTCODE, Constants.AMCLIENT_UPGRADECODE);
            
            // packageRights ends as 1 when this exact product code is the related product
            // installed, otherwise as 2 (fresh install or a different product under the same
            // upgrade code).
            string rightsResult = RSUSER;
            int packageRights = 0;
            
            //vyřešení práviček pro package podle stavu packagu
            Msi.INSTALLSTATE actualApplicationState = (Msi.INSTALLSTATE)Msi.MsiQueryProductState(installPackage.ProductCode);
            
            //když je produkt nainstalován
            if (Msi.INSTALLSTATE.INSTALLSTATE_LOCAL == actualApplicationState || Msi.INSTALLSTATE.INSTALLSTATE_DEFAULT == actualApplicationState)
            {
                // Capacity 39 fits a braced GUID of 38 characters plus the terminating null that
                // MsiEnumRelatedProducts writes.
                StringBuilder actualInstalledProductCode = new StringBuilder(39);
                string upgradeCode = installPackage.UpgradeCode;
                if(upgradeCode == null)
                {
                    upgradeCode = product2UpgradeCode[installPackage.ProductCode];
                }
                // Index 0 asks only for the first related product under the upgrade code.
                int msienumRelatedProductsResult = Msi.MsiEnumRelatedProducts(upgradeCode, 0, 0, actualInstalledProductCode);
            
                //když je package nainstalován
                if (msienumRelatedProductsResult == 0)
                {
                    if (actualInstalledProductCode.ToString() == installPackage.ProductCode)
                    {
                        packageRights = 1;
                    }
                    else
                    {
                        packageRights = 2;
                    }
                }
                //package není nainstalován                
                else if (msienumRelatedProductsResult == 259)
                {
                    packageRights = 2;
                }
                else
                {
                    // This throw sits outside the try below, so it reaches the caller instead of
                    // falling back to administrator rights.
                    throw new InvalidOperationException("selhalo zavolani MsiEnumRelatedProducts up upgrad: " + upgradeCode + " navrat kod " + msienumRelatedProductsResult);
                }
            }
            //když aplikace není nainstalovaná nebo je v konfiguraci ADVERTISED nebo ABSENT
            else
            {
                packageRights = 2;
            }

            try
            {
                // A null prerequisite list is passed to the native call as an empty string.
                int result = AmiupLib.NeededRights(installPackage.MisPrerequeusites == null? "":installPackage.MisPrerequeusites);
                if (result == 1 || result == 0)
                {
                    if (packageRights == 1)
                    {
                        rightsResult = RSUSER;
                    }

                    if (packageRights == 2)
                    {
                        rightsResult = RSADMINISTRATOR; 
                    }
                }
                else if(result == 3 && packageRights == 1)
                {
                    rightsResult = RSADMINISTRATOROPTION;
                }
                else
                {
                    rightsResult = RSADMINISTRATOR;
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(string.Format("Exception: {0}",ex.ToString()));
                return RSADMINISTRATOR;
            }
            return rightsResult;
       
        }
              
    }
}
