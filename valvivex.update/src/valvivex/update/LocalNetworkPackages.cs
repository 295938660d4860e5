/*
 * Finds update packages for one product in a shared network folder. The constructor stores the
 * folder path and the product code. GetLocalNetworkPackages lists the folder's files whose names
 * end in mxx and loads each one on its own task through FileMxxPackageInfo.LoadFromMxxx. It waits
 * up to 60 seconds for all the loads, then keeps the non-null results whose ProductCode equals the
 * stored code. Entry, exit and each file load are traced when the class's BooleanSwitch is on.
 */
using System.Diagnostics;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace valvivex.update
{
    public class LocalNetworkPackages
    {
        /// <summary>
        /// Value is in seconds, the same as the 60-second limit that GetLocalNetworkPackages gives
        /// its load tasks.
        /// </summary>
        public const int TIMEOUT_FOR_SHARED_FOLDER_FIRECTORY_LISTING = 60;
        /// <summary>
        /// The switch is named after the lowercased class name, localnetworkpackages. Its default
        /// of "0" keeps tracing off until configuration turns it on.
        /// </summary>
        static BooleanSwitch ssIntf = new BooleanSwitch(typeof(LocalNetworkPackages).Name.ToLowerInvariant(), "Protokoluje rozhranni " + typeof(LocalNetworkPackages), "0");

        private string networkDirectoryPath;

        private string productCode;

        /// <exception cref="T:System.ArgumentNullException">Nebyla zadána cesta ke složce s aktualizací.</exception>
        public LocalNetworkPackages(string networkDirPath, string productcode)
        {
            // Both arguments are required, but neither is checked for being empty or for the
            // folder existing. A bad path therefore shows up later, as an exception from
            // Directory.GetFiles.
            if (networkDirPath == null)
            {
                throw new ArgumentNullException("nebyla zadana sitova cesta ke slozce s aktualizacnimi balicky");
            }
            if (productcode == null)
            {
                throw new ArgumentNullException("nebyl zadan product code product kteremu se ma hledat balicek");
            }
            productCode = productcode;
            networkDirectoryPath = networkDirPath;
        }

        /// <exception cref="T:System.TimeoutException">Nebylo možné zjistit informace o sdílených souborech z UNC cesty v požadovaném čase..</exception>
        /// <exception cref="T:System.ArgumentNullException">Nebyla zadána cesta ke složce s aktualizací.</exception>
        public ICollection<IInstallInfo> GetLocalNetworkPackages()
        {
            Trace.WriteLineIf(
                ssIntf.Enabled, string.Format(
                    "[{0}]|+GetLocalNetworkPackages|{1}",
                    ssIntf.DisplayName, DateTime.Now.ToString("o")));
            var result = new List<IInstallInfo>();

            // ToArray starts every task at once and fixes the set, so WaitAll and the Result read
            // below see the same tasks instead of re-running the lazy Select. An empty folder
            // yields an empty array, and WaitAll completes on it at once.
            var allTask = Directory.GetFiles(this.networkDirectoryPath, "*mxx")
                .Select(
                    (mxxFilePath) =>
                        Task.Factory.StartNew(
                            () => {
                                Trace.WriteLineIf(
                                    ssIntf.Enabled, string.Format(
                                        "[{0}]|+loadFromMxxx|{1}|{2}",
                                        ssIntf.DisplayName, DateTime.Now.ToString("o"), mxxFilePath));

                                var r = FileMxxPackageInfo.LoadFromMxxx(mxxFilePath);
                                Trace.WriteLineIf(
                                    ssIntf.Enabled, string.Format("[{0}]|-loadFromMxxx|{1}|{2}",
                                        ssIntf.DisplayName, DateTime.Now.ToString("o"), mxxFilePath));
                                return r;
                            })).ToArray();
            // On timeout, the unfinished tasks keep running and nothing is returned. If a load
            // task threw, WaitAll throws an AggregateException instead of returning false.
            if(!Task.WaitAll(allTask, TimeSpan.FromSeconds(60))) {
                throw new TimeoutException(string.Format("Nebylo možné ze serveru ze složky: {0} v požadovaném čase získat informace o souborech s aktualizací.", networkDirectoryPath));
            }
            // Null loads are skipped. The product code match is an exact, case-sensitive string
            // comparison.
            foreach(var packInfo in allTask.Select(t=>t.Result).Where(r=>r != null)) {
                if(packInfo.ProductCode == productCode) {
                    result.Add(packInfo);
                }
            }

            Trace.WriteLineIf(
                ssIntf.Enabled, string.Format("[{0}]|-GetLocalNetworkPackages|{1}|{2}",
                    ssIntf.DisplayName, DateTime.Now.ToString("o"), result.Count));
            return result;
        }
    }
}
