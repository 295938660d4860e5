/*
 * Static helpers for the application update process: finding the server name, fetching the list of
 * downloadable local packages from that server, deciding whether a Windows update is installed,
 * removing one, and asking the user to add a Windows Defender exception. Server name and
 * credentials come from an ICoreService resolved out of a ValvivexContainer, with fallbacks when
 * that fails. The installed-update check tries its sources in a fixed order and stops at the first
 * one that gives an answer, defaulting to true when none does. Interactive steps show message
 * boxes and start external helper programs, waiting for each to exit.
 */
using Microsoft.Win32;
using System;
using System.ServiceProcess;
using System.Management;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Configuration;
using valvivex.lib.Common;

namespace conftool	{

	public class windowsUpdateHelper {


        /// <summary>
        /// The trace switch is named after the lowercased class name and defaults to "0", so the
        /// entry and exit traces in DetermineServerName appear only when configuration turns it on.
        /// </summary>
        private static BooleanSwitch ssIntf = new BooleanSwitch(
			typeof(windowsUpdateHelper).Name.ToLowerInvariant(),
			"Protokoluje rozhranni " + typeof(windowsUpdateHelper).ToString(), "0");

        /// <summary>
        /// conftool.exe runs with the defenderexception argument and the quoted path only after the
        /// user answers Yes, and this method waits for it to exit. Any exception, including a
        /// failed start, is shown in a message box and is not passed to the caller.
        /// </summary>
        public static void AddDefenderException(string dialogupPath) {
            try {
                if (MessageBox.Show(
                    string.Format("Přístup ke sdílené složce {0} je příliš pomalý.\r\nBude nutné založit vyjímku do systému Windows Defender.\r\nChcete založit požadovanou vyjímku?", dialogupPath),
                    "Aktualizace aplikace", MessageBoxButtons.YesNo) == DialogResult.Yes) {

                    using (var cext = new System.Diagnostics.Process()) {
                        cext.StartInfo.UseShellExecute = true;
                        cext.StartInfo.FileName = "conftool.exe";
                        cext.StartInfo.Arguments = "defenderexception \"" + dialogupPath + "\"";

                        if (cext.Start()) {
                            cext.WaitForExit();
                        }

                        else {
                            throw new ApplicationException("Nepodařilo se spustit aplikaci conftool.");
                        }
                    }

                }
            }
            catch (Exception ex) {

                MessageBox.Show("Nastavení vyjímky se nezdařilo.\r\n\r\n" + ex.ToString(), "Aktualizace aplikace",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);

            }


        }


        /// <summary>
        /// Pokud je dodano dialogupPath, parsuje se z nej jmeno severu.
        /// Pokud se to nepovede vraci localhost.
        /// </summary>
        public static string DetermineServerName(string dialogupPath)	{
            // The entry trace is marked with +; the exit trace below uses - and adds the chosen
            // name.
            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|+{1}|{2}|{3}",
                ssIntf.DisplayName, "DetermineServerName", DateTime.Now.ToString("o"), dialogupPath));

            string serverName = null;

            var container = new valvivex.lib.ValvivexContainer();

			try	{
				// Any exception while resolving the service or reading ServerName is traced and
				// treated as no name, so the path is tried next.
				serverName = container.Resolve<ICoreService>().ServerName;
			}
			catch (Exception ex)	{
                Trace.WriteLine(ex.ToString());
                serverName = null;
			}

            if (serverName == null) {

                if (!string.IsNullOrWhiteSpace(dialogupPath)) {
                    //pokus o parsovani z cesty ..serverName/data/client/dialogup
                    var pathSeg = dialogupPath.Split('\\');
                    if (pathSeg.Length >= 3) {
                        serverName = pathSeg[2];
                    }

                }
            }

            if (serverName == null) {
                // localhost is the last resort when neither the service nor the path gives a name.
                serverName = "localhost";
            }

            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|-{1}|{2}|{3}|{4}",
                ssIntf.DisplayName, "DetermineServerName", DateTime.Now.ToString("o"), dialogupPath, serverName));

            return serverName;
		}

        /// <summary>
        /// Vraci pocet a informace o stazitelnych mistnich protokolovych balicicich.
        /// Cte pomoci webovy service z upgradelocal.php
        /// 
        /// </summary>
        public static ICollection<valvivex.update.IInstallInfo> GetLocalWebPackagesInfos(string productCode, string dialogupPath)	{
			// The same fallback chain as in DetermineServerName decides the host in the URL.
			string serverName = DetermineServerName(dialogupPath);

			string url = string.Format("https://{0}:12343/upgrade/upgradelocal.php", serverName);

			// The server answers the list of the licence that the credentials name: the serial and
			// key of the client's core service, as for the server's name.
			string serial = "", licence = "";
			try	{
				ICoreService coreService = new valvivex.lib.ValvivexContainer().Resolve<ICoreService>();
				serial = coreService.Serial ?? "";
				licence = coreService.Licence ?? "";
			}
			catch (Exception ex)	{
				Trace.WriteLine(ex.ToString());
			}

			// Empty serial and licence values are passed on when the service cannot be resolved or
			// returns null.
			var webPackages = new valvivex.update.WebPackages(productCode, url, serial, licence);
			return webPackages.GetWebPackagesInfos();	
		}

		public static bool IsInstalled(string kbname)	{
			// This one update name is answered true without any check; every other name goes
			// through IsInstalledDIrect.
			if ("KB2918614".Equals(kbname))	{
				return true;
			}
			else	{
				return IsInstalledDIrect(kbname);
			}
		}

        /// <summary>
        /// Zjisti, zda je zaplata nainstalovana.
        /// Nejprve dle verze systemu, pak dle verze msi.dll,
        /// na Windows Server 2003 dle zaznamu v registru
        /// HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Updates\Windows Server 2003\SP3\KB2918614\Filelist
        /// a nakonec dotazem SELECT HotFixID FROM Win32_QuickFixEngineering.
        /// </summary>
        public static bool IsInstalledDIrect(string kbname) {
			// null means no source has decided yet, and each later step runs only while the value
			// is still null.
			bool? installed=null;
			try	{
				Version ver = Environment.OSVersion.Version;

				//XP a nizsi
				if ((ver.Major == 5) && (ver.Minor <= 1) || (ver.Major < 5)) {
					installed = false;
				}
				//vse po Windows 8.1 je podporovane
				else if ((ver.Major > 6) || ((ver.Major == 6) && (ver.Minor > 3))) {
					installed = true;
				}

				if (!installed.HasValue)	{
					try	{
						installed = isInstalledKbByFileVersion();
					}
					catch (Exception ex)	{

						Trace.WriteLine("Selhal isInstalledKbByFileVersion");
						Trace.WriteLine(ex.ToString());
						// A throw here resets the value to null so the next probes still get a
						// chance.
						installed = null;
					}
				}

				// The registry probe runs only on 5.2 and only if the file-version step threw,
				// because isInstalledKbByFileVersion has no branch for 5.2 and otherwise returns
				// true there.
				if (!installed.HasValue && (ver.Major == 5) && (ver.Minor == 2))	{
					try	{
						installed = IsInstalledViaRegistry();
					}
					catch (Exception ex)	{
						Trace.WriteLine("Selhal IsInstalledViaRegistry");
						Trace.WriteLine(ex.ToString());
						// Unlike the file-version step, a failed registry or WMI probe sets false,
						// and that ends the chain.
						installed = false;
					}
				}


				// WMI is reached only when the file-version step threw on a version other than
				// 5.2.
				if (!installed.HasValue)	{
					try	{
						installed = IsInstalledViaWmi(kbname);
					}
					catch (Exception ex)	{
						Trace.WriteLine("Selhal IsInstalledViaWmi");
						Trace.WriteLine(ex.ToString());
						installed = false;
					}
				}
			}
			catch (Exception ex)	{
				// An unexpected exception keeps whatever answer was set before it.
				Trace.WriteLine("Selhalo IsInstalled");
				Trace.WriteLine(ex.ToString());
            }

			Trace.WriteLine(string.Format("isInstalledKb- {0}", installed));

			//kdyz neni jasne co se kde deje, predpoklada se, ze vse je v poradku
			if (!installed.HasValue)	{
				return true;
			}
			else	{
				return installed.Value;
			}
		}

		/// <summary>
		/// dle verze msi.dll rozhodne, zda je zaplata nainstalovana
		/// </summary>
		private static bool isInstalledKbByFileVersion()	{
			// ret starts true and each per-version block can only turn it false; versions with no
			// block, such as 5.2, keep true.
			bool ret = true;

			FileVersionInfo fi = FileVersionInfo.GetVersionInfo(Path.Combine(Environment.SystemDirectory, "msi.dll"));

			OperatingSystem os = Environment.OSVersion;

			if ((os.Version.Major == 5) && (os.Version.Minor == 3) || ((os.Version.Major == 6) && (os.Version.Minor == 0))) {
				// Each version part is compared on its own rather than as one version, and the
				// first digit of the private part picks the threshold: a private part of 17100
				// starts with 1 and is not below 17022, so that test passes.
				if ((fi.FileMajorPart < 4) || (fi.FileMinorPart < 5) || (fi.FileBuildPart < 6002) ||
					(fi.FilePrivatePart.ToString().StartsWith("1") && (fi.FilePrivatePart < 17022)) ||
					(fi.FilePrivatePart.ToString().StartsWith("2") && (fi.FilePrivatePart < 23415))) {
					ret = false;
				}
			}
			if ((os.Version.Major == 6) && (os.Version.Minor == 1))	{
				// For 6.1, a file version of 5.0.7601.18000 fails because 18000 starts with 1 and
				// is below 18493.
				if ((fi.FileMajorPart < 5) || (fi.FileBuildPart < 7601) ||
					(fi.FilePrivatePart.ToString().StartsWith("2") && (fi.FilePrivatePart < 22708)) ||
					(fi.FilePrivatePart.ToString().StartsWith("1") && (fi.FilePrivatePart < 18493))) {
					ret = false;
				}
			}
			if ((os.Version.Major == 6) && (os.Version.Minor == 2))	{
				if ((fi.FileMajorPart < 5) || (fi.FileBuildPart < 9200) ||
					(fi.FilePrivatePart.ToString().StartsWith("2") && (fi.FilePrivatePart < 21139)) ||
					(fi.FilePrivatePart.ToString().StartsWith("1") && (fi.FilePrivatePart < 17022))) {
					ret = false;
				}
			}
			if ((os.Version.Major == 6) && (os.Version.Minor == 3))	{
				// For 6.3 the private part is compared against a single threshold, whatever its
				// first digit.
				if ((fi.FileMajorPart < 5) || (fi.FileBuildPart < 9600) || (fi.FilePrivatePart < 17198))	{
					ret = false;
				}
			}

			Trace.WriteLine(string.Format("isInstalledByFileVersion- {0}", ret));
			return ret;
		}

		/// <summary>
		/// postup dle reg. kdyz system vy6zaduje rucni instalaci.
		/// </summary>
		private static bool IsInstalledViaRegistry()	{
			bool ret = false;
			// Only the presence of the Filelist key under this fixed path counts, whatever kbname
			// was asked for; the key is opened read-only and its values are not read.
			using (RegistryKey backup = Registry.LocalMachine.OpenSubKey(string.Format("{0}\\KB2918614\\Filelist", @"SOFTWARE\Microsoft\Updates\Windows Server 2003\SP3"), false)) {
				if (backup != null)	{
					//..HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Updates\Windows Server 2003\SP3\KB2918614\Filelist
					ret = true;
				}
			}

			return ret;
		}

		/// <summary>
		/// postup dle wmi:
		///	SELECT HotFixID FROM Win32_QuickFixEngineering
		/// </summary>
		private static bool IsInstalledViaWmi(string kbname)	{
			bool ret = false;

			// Backslashes and single quotes are escaped for the WQL string literal, and a null
			// name is queried as empty.
			string escapedKbname = (kbname ?? string.Empty).Replace("\\", "\\\\").Replace("'", "\\'");

			ManagementObjectSearcher searcher = new ManagementObjectSearcher(
				string.Format("SELECT HotFixID FROM Win32_QuickFixEngineering where HotFixID='{0}'", escapedKbname));

			foreach (ManagementObject quickFix in searcher.Get()) {
				// The returned HotFixID is compared with the requested name case-insensitively.
				if ((quickFix)["HotFixID"].ToString().ToLowerInvariant() == kbname.ToLowerInvariant()) {
					ret = true;
				}
			}

			Trace.WriteLine(string.Format("isInstalledBywmi- {0}", ret));
			return ret;
		}

		public static bool IsSharedFolderConfig()	{
			// Shared folder use stays on unless DisableSharedFolder is exactly "1"; a missing
			// setting or any other value, such as "true", leaves it on.
			return !"1".Equals(ConfigurationManager.AppSettings["DisableSharedFolder"]);
		}

		/// <summary>
		/// Odinstaluje update dle KBxxxxx nazvu.
		/// </summary>
		public static void UninstallUpdate(string kbname) {
			string kbnum = null;
			// The kb prefix is stripped in any letter case, so "KB123456" and "kb123456" both give
			// 123456; a name without the prefix is used whole.
			if (kbname.ToLowerInvariant().StartsWith("kb")) {
				kbnum = kbname.Substring(2);
			}
			else {
				kbnum = kbname;
			}

			// Only letters and digits may reach the command line; an empty number passes because
			// the loop has nothing to test.
			foreach (char c in kbnum) {
				if (!char.IsLetterOrDigit(c)) {
					throw new ArgumentException(string.Format("Neplatny nazev zaplaty {0}", kbname));
				}
			}


			string fileName = Path.Combine(Environment.SystemDirectory, "wusa.exe");
			// The wusa.exe path becomes the first argument to wusahelper.exe, taken from the
			// current directory, followed by the uninstall switches and the number.
			string arguments = string.Format("{0} /uninstall /kb:{1} /promptrestart", fileName, kbnum);

			Trace.WriteLine(string.Format("Arguments {0}", arguments));

            using (Process process = new Process()) {
				process.StartInfo.CreateNoWindow = true;
				process.StartInfo.Arguments = arguments;
				process.StartInfo.FileName = Path.Combine(Environment.CurrentDirectory, "wusahelper.exe");
				if (process.Start()) {
					process.WaitForExit();

					// A nonzero exit code from the helper is treated as a failed uninstall; a
					// failed start throws as well.
					if (process.ExitCode != 0) {
						throw new InvalidOperationException(string.Format("Selhala odinstalace záplaty {0}", kbname));
					}
				}
				else {
					throw new InvalidOperationException(string.Format("Nepodařilo se spustit odinstalaci záplary {0}", kbname));
				}
            }
        }

    }

}
