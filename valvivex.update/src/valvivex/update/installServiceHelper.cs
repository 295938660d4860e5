/*
 * Hands an update job to the valvivex.maintenance Windows service and launches update.exe to show
 * progress. The file route waits until any setup pid still listed in installparams.txt has exited,
 * writes the arguments to that file, fires the ETW trigger that starts the service, polls the
 * file's attributes until they change, and then reads a setup pid from its second line. The pipe
 * route fires the same trigger, sends the arguments over VALVIVEX_PIPE after a greeting, and gets
 * the pid back as the reply. Both routes reduce package paths to names with GetHfnames and pass
 * the names, pid and log path to update.exe.
 */
using System.Security.AccessControl;
using System;
using System.Diagnostics;
using System.Diagnostics.Eventing;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Security.Principal;
using System.ServiceProcess;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using valvivex.constants;
using Dialog.Win32;
using Microsoft.Win32;

namespace valvivex.update
{
    /// <summary>
    /// Passes update parameters to the maintenance service, either through installparams.txt or the
    /// VALVIVEX_PIPE named pipe, then starts update.exe as the progress window. Init must run
    /// before the file-based methods, because SERVICE_INSTALL_DIR and SERVICE_PARAMS_FILE stay null
    /// until it does.
    /// </summary>
    public class installServiceHelper
    {
        /// <summary>
        /// Braced GUID string, in the form that MSI component queries such as DoesServiceExist's
        /// componentGuid take.
        /// </summary>
        public static readonly string CGMMAINTANCE_COMPONENT_GUID = "{4CCE503F-13AC-47CD-840C-D488AE9E177F}";
        /// <summary>
        /// Init computes both paths from the same setup component directory, and the params file
        /// sits inside the install directory. For example, directory D gives D\install and
        /// D\install\installparams.txt.
        /// </summary>
        public static string SERVICE_INSTALL_DIR;
        public static string SERVICE_PARAMS_FILE;
        public static readonly string CGMMAINTANCE_NAME = "valvivex.maintenance";
        /// <summary>
        /// Path relative to HKLM. DoesValvivexMaintenanceExist uses the key's presence as its
        /// existence test, and its ImagePath value locates the service binary for the pipe route.
        /// </summary>
        public static readonly string CGMMAINTANCE_REG_PATH = @"SYSTEM\CurrentControlSet\Services\valvivex.maintenance";
        /// <summary>
        /// ETW provider GUID. StartServiceViaTrigger writes one event under it to start the
        /// service.
        /// </summary>
        public static readonly Guid CGMMAINTANCE_TRIGGER_GUID = new Guid("{52e84964-a6e9-4431-ae36-eba3922c78f0}");
        public static readonly int TIMEOUT_CREATEPROCESS_IN_SECONDS = 1;
        /// <summary>
        /// Seconds that checkBeforeRewriteInstallparams sleeps before reading an existing params
        /// file: 1 × 1000 = 1000 ms.
        /// </summary>
        public static readonly int TIMEOUT_IN_SECONDS_FOR_CREATE_PROCESS_AND_PASS_TO_SERVICE = 1;
        /// <summary>
        /// Upper bound on waiting for a previous setup process: 60 × 60 × 1000 = 3,600,000 ms.
        /// </summary>
        public static readonly int TIMEOUT_SETUPRUN_IN_MINUTES = 60;
        /// <summary>
        /// Off by default ("0"). Every Trace.WriteLineIf in the class is gated on it; the catch in
        /// checkBeforeRewriteInstallparams and passParametersViaPipe write trace output without
        /// checking it.
        /// </summary>
        private static BooleanSwitch upgradetoolSwitch = new BooleanSwitch("upgradetoolSwitch", "aktualizace balicku", "0");

        /// <summary>
        /// Only tests that the service's registry key can be opened for reading. It says nothing
        /// about whether the service is running or whether its MSI component is installed. A
        /// missing key makes OpenSubKey return null, which the using statement tolerates.
        /// </summary>
        public static bool DoesValvivexMaintenanceExist()
        {
            var exists = false;
            using (
                var k = Registry.LocalMachine.OpenSubKey(CGMMAINTANCE_REG_PATH, RegistryKeyPermissionCheck.ReadSubTree, RegistryRights.ExecuteKey)
                    )
            {
                if (k != null)
                {
                    exists = true;
                }
            }

            return exists;
        }
        /// <summary>
        /// Returns true only when MSI reports the component as installed locally in the machine
        /// context and the service control manager also knows the service name. A component in any
        /// other state returns false without the service being looked up.
        /// </summary>
        public static bool DoesServiceExist(string serviceName, string productCode, string componentGuid)
        {
            var result = false;
            Trace.WriteLineIf(
                upgradetoolSwitch.Enabled, string.Format(
                    "{2}[{0}|+DoesServiceExist  servicename{1} ]",
                    upgradetoolSwitch.DisplayName, serviceName, DateTime.Now.ToString("o")));

            var componentState = Msi.INSTALLSTATE.INSTALLSTATE_ABSENT;
            var queryResult = Msi.MsiQueryComponentState(
                productCode, null, Msi.MSIINSTALLCONTEXT.MSIINSTALLCONTEXT_MACHINE, componentGuid,
                ref componentState);
            // A return of 0 means the query succeeded. 1607 is mapped to false, and every other
            // code throws with the code in the message.
            if (queryResult == 0)
            {
                if (componentState == Msi.INSTALLSTATE.INSTALLSTATE_LOCAL)
                {
                    var serviceController = new ServiceController(serviceName);
                    try
                    {
                        // Reading Status queries the service control manager. The value itself is
                        // discarded; only whether an exception occurs matters.
                        var status = serviceController.Status;
                        result = true;
                    }
                    catch (InvalidOperationException e)
                    {
                        // A Win32Exception inside means the service lookup itself failed, for
                        // example because the name is unknown, and is reported as false. Any other
                        // InvalidOperationException propagates.
                        var win32Exception = e.InnerException as System.ComponentModel.Win32Exception;
                        if (win32Exception != null)
                        {
                            var i = win32Exception.NativeErrorCode;
                            result = false;
                        }
                        else
                        {
                            throw;
                       }
                    }
                }
            }
            else if (queryResult == 1607)
            {
                result = false;
            }
            else
            {
                throw new InvalidOperationException(
                    string.Format(
                        "Selhalo získání stavu komponentě c_cgmmaintanance. Kód chyby: {0}",
                        queryResult.ToString()));
            }


            Trace.WriteLineIf(
                upgradetoolSwitch.Enabled, string.Format(
                    "{2}[{0}|-DoesServiceExist result {1} ]", upgradetoolSwitch.DisplayName, result.ToString(), DateTime.Now.ToString("o")));
            return result;
        }

        /// <summary>
        /// Must run before InstallViaService, whose helpers read both paths. The setup component
        /// directory is looked up twice with the same arguments, so both paths share one base.
        /// </summary>
        public static void Init(string productCode)
        {
            SERVICE_INSTALL_DIR = Path.Combine(
                UpgradeTool.GetSetupComponentDirectory(productCode, Constants.SETUP_COMPONENT_GUID),
                "install");
            SERVICE_PARAMS_FILE = Path.Combine(
                UpgradeTool.GetSetupComponentDirectory(productCode, Constants.SETUP_COMPONENT_GUID),
                "install", "installparams.txt");
        }

        /// <summary>
        /// Order matters here. The params file must be written before the trigger fires, and the
        /// pid can only be read once the service has dealt with the file, so
        /// readPidFromInstallparamstxt blocks until the file's attributes change. The method
        /// returns the pid of the update.exe process it started, as a string.
        /// </summary>
        public static String InstallViaService(StringBuilder updatesBuilder, string msiParameters, string installlogPath, string reportPath, string waitProcessId, string applicatinTemp, string restartApplication = null, bool waitForGuiProcess= false)
        {
            Trace.WriteLineIf(
                upgradetoolSwitch.Enabled, string.Format(
                    "{2}[{0}|+InstallViaService  updatesBuilder {1} msiParameters {3} installlogPath {4} reportPath {5} waitProcessId {6} applicatinTemp {7} restartApplication {8}]", upgradetoolSwitch.DisplayName, updatesBuilder.ToString(),
                    DateTime.Now.ToString("o"), msiParameters, installlogPath, reportPath, waitProcessId, applicatinTemp, restartApplication));
            // Throws before the trigger fires if the install directory is missing, or if a
            // previous setup is still listed in the file and does not finish in time.
            prepareAndPassInstallParams(updatesBuilder, msiParameters, installlogPath, reportPath, waitProcessId, applicatinTemp);

            StartServiceViaTrigger(CGMMAINTANCE_TRIGGER_GUID);

            var hfnames = GetHfnames(updatesBuilder);

            var pid = readPidFromInstallparamstxt();

            // Example: restartApplication "app.exe", names "HF1|HF2", pid "4321" and log
            // "C:\l.log" give -j "app.exe" -g -1 -y "HF1|HF2" -d 4321 -l "C:\l.log".
            var args = "";
            if (!String.IsNullOrEmpty(restartApplication))
            {
                args += String.Format("-j \"{0}\" ", restartApplication);
            }

            args += String.Format("-g -1 -y \"{0}\" -d {1} -l \"{2}\"", hfnames, pid, installlogPath);

            // Resolved against the current working directory, not against the service folder as in
            // the pipe route.
            var setupPath = Path.GetFullPath("update.exe");
            Trace.WriteLineIf(
                upgradetoolSwitch.Enabled, string.Format(
                    "{3}[{0}|+InstallViaService  setuppath{1} args {2}]", upgradetoolSwitch.DisplayName, setupPath, args,
                    DateTime.Now.ToString("o")));

            var guiProcess = new Process();
            guiProcess.StartInfo.Arguments = args;
            guiProcess.StartInfo.FileName = setupPath;
            // CreateNoWindow only takes effect because UseShellExecute is false, and it only
            // suppresses a console window.
            guiProcess.StartInfo.CreateNoWindow = true;
            guiProcess.StartInfo.UseShellExecute = false;
            if (!guiProcess.Start())
            {
                throw new InvalidOperationException(string.Format("Nepodařilo se spustit setupgui."));
            }

            // The id is read right after the start, before any wait, and it is what the method
            // returns.
            var pidGuiProcess = guiProcess.Id.ToString();
            // When waiting is requested, the call blocks with no time limit until update.exe
            // exits.
            if (waitForGuiProcess)
            {
                guiProcess.WaitForExit();
            }


            Trace.WriteLineIf(
                upgradetoolSwitch.Enabled,
                string.Format(
                    "{2}[{0}|+InstallViaService  exit setup ui code {1}]", upgradetoolSwitch.DisplayName, "vypnuto",
                    DateTime.Now.ToString("o")));
            Trace.WriteLineIf(
                upgradetoolSwitch.Enabled, string.Format(
                    "{2}[{0}|-InstallViaService  pidGuiProces {1}]", upgradetoolSwitch.DisplayName, pidGuiProcess, DateTime.Now.ToString("o")));

            return pidGuiProcess;
        }
        /// <summary>
        /// Needs no Init, because the paths come from the service's ImagePath. The log and report
        /// go to the service's install subfolder as serverhotfixyyyyMMdd.log and .report, one pair
        /// per calendar day. Unlike InstallViaService, this route fires the trigger before any
        /// parameters are passed, so the service can be running when the pipe connection is made.
        /// </summary>
        public static String InstallViaServiceUsingNamePipe(StringBuilder updatesBuilder,
            string msiParameters, string waitProcessId, string applicatinTemp, string restartApplication = null, bool waitForGuiProcess = false)
        {
            var valvivexMaintanceDir = getValvivexMaintanceDir();
            var installlogPath = Path.Combine(valvivexMaintanceDir, String.Format(@"install\serverhotfix{0}.log", DateTime.Now.ToString("yyyyMMdd")));
            var reportPath = Path.Combine(valvivexMaintanceDir, String.Format(@"install\serverhotfix{0}.report", DateTime.Now.ToString("yyyyMMdd")));
            Trace.WriteLineIf(upgradetoolSwitch.Enabled, String.Format("{2}[{0}|+InstallViaService  updatesBuilder {1} msiParameters {3} installlogPath {4} reportPath {5} waitProcessId {6} applicatinTemp {7} restartApplication {8}]", upgradetoolSwitch.DisplayName, updatesBuilder.ToString(), DateTime.Now.ToString("o"), msiParameters, installlogPath, reportPath, waitProcessId, applicatinTemp, restartApplication));
            String pid = null;

            StartServiceViaTrigger(CGMMAINTANCE_TRIGGER_GUID);
            // získání pidu nově vytvořeného procesu setup.exe předaný z update.exe přes stream
            pid = passParametersViaPipe(updatesBuilder, msiParameters, waitProcessId, applicatinTemp, installlogPath,
                reportPath, pid);
            // A returned pid is normalized through int parsing, so " 4321\r\n" becomes "4321", and
            // a non-numeric reply throws. A null or empty pid, as when the greeting did not match,
            // is passed on unchanged and leaves -d without a value.
            if (!String.IsNullOrEmpty(pid))
            {
                int pidValue;
                if (!int.TryParse(pid.Trim(), out pidValue))
                {
                    throw new InvalidOperationException(
                        String.Format("Služba nevrátila platný pid setupu {0}.", pid));
                }
                pid = pidValue.ToString();
            }

            var hfnames = GetHfnames(updatesBuilder);
            var args = "";
            if (!String.IsNullOrEmpty(restartApplication))
            {
                args += String.Format("-j \"{0}\" ", restartApplication);
            }

            args += String.Format("-g -1 -y \"{0}\" -d {1} -l \"{2}\"", hfnames, pid, installlogPath);

            // update.exe is started from the service's folder, so this route does not depend on
            // the current directory.
            var setupPath = Path.Combine(valvivexMaintanceDir, "update.exe");
            Trace.WriteLineIf(upgradetoolSwitch.Enabled, String.Format("{3}[{0}|+InstallViaService  setuppath{1} args {2}]", upgradetoolSwitch.DisplayName, setupPath, args, DateTime.Now.ToString("o")));
            var guiProcess = new Process();
            guiProcess.StartInfo.Arguments = args; 
            guiProcess.StartInfo.FileName = setupPath;
            guiProcess.StartInfo.CreateNoWindow = true;
            guiProcess.StartInfo.UseShellExecute = false;
            if (!guiProcess.Start())
            {
                throw new InvalidOperationException(String.Format("Nepodařilo se spustit setupgui."));
            }

            // When waiting is requested, the call blocks with no time limit until update.exe
            // exits, and only then is the id read and returned.
            if(waitForGuiProcess) {
                guiProcess.WaitForExit();
            }
            

            Trace.WriteLineIf(upgradetoolSwitch.Enabled, String.Format("{2}[{0}|+InstallViaService  exit setup ui code {1}]", upgradetoolSwitch.DisplayName, "vypnuto", DateTime.Now.ToString("o")));
            
            return guiProcess.Id.ToString();
        }

        /// <summary>
        ///     Spouští službu pomocí triggeru - zapíše událost zadaného poskytovatele událostí.
        /// </summary>
        public static void StartServiceViaTrigger(Guid providerguid)
        {
            Trace.WriteLineIf(
                upgradetoolSwitch.Enabled, string.Format(
                    "{2}[{0}|+StartServiceViaTrigger  providerguid{1} ]", upgradetoolSwitch.DisplayName, providerguid.ToString(),
                    DateTime.Now.ToString("o")));

            // Disposing unregisters the provider right after the single event. The fixed payload
            // "data0" carries no job data, which travels through the params file or the pipe
            // instead. The boolean that WriteMessageEvent returns is not checked.
            using (var t = new EventProvider(providerguid))
            {
                t.WriteMessageEvent("data0");
            }
            Trace.WriteLineIf(
                upgradetoolSwitch.Enabled,
                string.Format(
                    "{2}[{0}|-StartServiceViaTrigger]", upgradetoolSwitch.DisplayName, providerguid.ToString(),
                    DateTime.Now.ToString("o")));
        }
        /// <summary>
        /// Pokud existuje soubor installparams.txt, tak kontroluje zdali neobsahuje pid setup.exe ktere jeste nedobehlo. Pokud
        /// je stale zaznam v installprams.txt a proces nedobehne v casovem limitu - zobrazi chybu.
        /// Vznikla z duvodu, vice update.exe za sebou nedobehlo korektne.
        /// </summary>
        private static bool checkBeforeRewriteInstallparams()
        {
            Trace.WriteLineIf(
                upgradetoolSwitch.Enabled, string.Format(
                    "{2}[{0}|+checkBeforeRewriteInstallparams  ]", upgradetoolSwitch.DisplayName, "", DateTime.Now.ToString("o")));
            // Starts as true. No params file, an empty second line, or a previous setup that has
            // already exited all allow the rewrite.
            var result = true;
            if(File.Exists(SERVICE_PARAMS_FILE)) {
                // specialni situace kdy jsou spusteny 2 updaty za sebou a soubor s parametry existuje
                // je dulezite cist soubor hned po vytvoreni nebo mozno cist po aktualizaci casu acces time
                string pidString = null;
                int pid = 0;
                // Sleeps 1 second before reading when the file's creation time is not later than
                // now; otherwise it reads at once. The second line of the file is read as the pid
                // of the setup from the previous run.
                var fileCreationTime = File.GetCreationTime(SERVICE_PARAMS_FILE);
                fileCreationTime.AddSeconds(TIMEOUT_IN_SECONDS_FOR_CREATE_PROCESS_AND_PASS_TO_SERVICE);
                if(fileCreationTime.CompareTo(DateTime.Now) <= 0) {
                    Trace.WriteLineIf(
                        upgradetoolSwitch.Enabled, string.Format(
                            "{2}[{0}|checkBeforeRewriteInstallparams  cekam ]", upgradetoolSwitch.DisplayName,
                            File.GetLastAccessTime(SERVICE_PARAMS_FILE).ToString("o"), DateTime.Now.ToString("o")));
                    Thread.Sleep(TIMEOUT_IN_SECONDS_FOR_CREATE_PROCESS_AND_PASS_TO_SERVICE * 1000);
                }
                else {
                    Trace.WriteLineIf(
                        upgradetoolSwitch.Enabled, string.Format(
                            "{2}[{0}|checkBeforeRewriteInstallparams  Necekam ]", upgradetoolSwitch.DisplayName,
                            File.GetLastAccessTime(SERVICE_PARAMS_FILE).ToString("o"), DateTime.Now.ToString("o")));
                }

                Trace.WriteLineIf(
                    upgradetoolSwitch.Enabled, string.Format(
                        "{2}[{0}|checkBeforeRewriteInstallparams  pred nacitanim pid procesu ]", upgradetoolSwitch.DisplayName,
                        File.GetLastAccessTime(SERVICE_PARAMS_FILE).ToString("o"), DateTime.Now.ToString("o")));
                using(var sr = new StreamReader(SERVICE_PARAMS_FILE)) {
                    // The first line holds the arguments; only the second line is used here.
                    sr.ReadLine();
                    pidString = sr.ReadLine();
                    Trace.WriteLineIf(
                        upgradetoolSwitch.Enabled, string.Format(
                            "{2}[{0}|checkBeforeRewriteInstallparams  pidstring  {3}]", upgradetoolSwitch.DisplayName,
                            File.GetLastAccessTime(SERVICE_PARAMS_FILE).ToString("o"), DateTime.Now.ToString("o"), pidString));
                    if(!string.IsNullOrEmpty(pidString)) {
                        // An unparsable pid sets result to false and shows an error box. proc then
                        // stays null, so no wait happens.
                        if(!int.TryParse(pidString, out pid)) {
                            result = false;
                            MessageBox.Show(
                                String.Format(
                                    "Selhalo parsování čísla procesu. \r\n Prosím smazejte soubor: {0} a aktualizaci opakujte", SERVICE_PARAMS_FILE),
                                "Chyba při instalaci", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }

                        try {
                            // pokus o nacteni informaci o procesu podle pidu
                            var proc = result ? Process.GetProcessById(pid) : null;
                            if(proc != null) {
                                Trace.WriteLineIf(
                                    upgradetoolSwitch.Enabled, string.Format(
                                        "{2}[{0}|checkBeforeRewriteInstallparams  proces nalezen ]", upgradetoolSwitch.DisplayName,
                                        File.GetLastAccessTime(SERVICE_PARAMS_FILE).ToString("o"), DateTime.Now.ToString("o")));
                                var timeoutSetupRun = TIMEOUT_SETUPRUN_IN_MINUTES * 60 * 1000;
                                int totalTime = 0;
                                // Polls every 300 ms. GetProcessById throws ArgumentException once
                                // the process has exited, and the catch below ends the loop with
                                // result still true. The normal way out is therefore that
                                // exception, not the loop condition.
                                while(proc != null) {
                                    proc = Process.GetProcessById(pid);
                                    // totalTime counts only the sleeps, so the timeout trips after
                                    // more than 12,000 rounds (3,600,000 / 300), which is at least
                                    // an hour. It then shows an error, sets result to false and
                                    // stops.
                                    if(totalTime > timeoutSetupRun) {
                                        Trace.WriteLineIf(
                                            upgradetoolSwitch.Enabled, string.Format(
                                                "{2}[{0}|checkBeforeRewriteInstallparams  timeout ]", upgradetoolSwitch.DisplayName,
                                                File.GetLastAccessTime(SERVICE_PARAMS_FILE).ToString("o"), DateTime.Now.ToString("o")));
                                        result = false;
                                        MessageBox.Show(
                                            String.Format(
                                                "Kontaktujte Vašeho administrátora. \r\n Předchozí aktualizace zřejmě nedoběhla v pořádku. \r\n Selhalo čekání na dokončení procesu setup.exe číslo procesu {0}.",
                                                pid.ToString()), "Chyba při instalaci", MessageBoxButtons.OK,
                                            MessageBoxIcon.Error);
                                        break;
                                    }
                                    totalTime += 300;
                                    Trace.WriteLineIf(
                                        upgradetoolSwitch.Enabled, string.Format(
                                            "{2}[{0}|checkBeforeRewriteInstallparams  cekam na ukonceni procesu {3} ]", upgradetoolSwitch.DisplayName,
                                            File.GetLastAccessTime(SERVICE_PARAMS_FILE).ToString("o"), DateTime.Now.ToString("o"),
                                            proc.ProcessName));
                                    Thread.Sleep(300);
                                }
                            }
                        }
                        catch (ArgumentException ex) {
                            Trace.WriteLine(ex.ToString());
                        }
                    }
                }
            }
            Trace.WriteLineIf(
                upgradetoolSwitch.Enabled, string.Format(
                    "{2}[{0}|+checkBeforeRewriteInstallparams  result {1}]", upgradetoolSwitch.DisplayName, result.ToString(), DateTime.Now.ToString("o")));
            return result;
        }

        /// <summary>
        /// Reads ImagePath from the service key, strips the surrounding quotes and returns the
        /// directory; a quoted "C:\svc\maint.exe" becomes C:\svc. A missing key or value leaves a
        /// null that makes this method throw NullReferenceException.
        /// </summary>
        private static string getValvivexMaintanceDir()
        {
            var baseKey = Registry.LocalMachine;
            string imagePath = null;
            using (var k = baseKey.OpenSubKey(CGMMAINTANCE_REG_PATH, RegistryKeyPermissionCheck.ReadSubTree, RegistryRights.ExecuteKey))
            {
                imagePath = k.GetValue("ImagePath").ToString();
            }

            return Path.GetDirectoryName(imagePath.Trim(new[] {'"'}));

        }

        /// <summary>
        /// Turns '|'-separated package paths into '|'-separated base names. Each entry is split on
        /// '/', or on '\' if it contains no '/', and the last segment is cut at its first '.'.
        /// Example: "\\srv\hf\HF1.mxx|C:/p/HF2.1.mxx" gives "HF1|HF2", while an empty builder gives
        /// an empty string.
        /// </summary>
        private static string GetHfnames(StringBuilder updatesBuilder)
        {
            Trace.WriteLineIf(
                upgradetoolSwitch.Enabled, string.Format(
                    "{1}[{0}|+GetHfnames updatesBuilder [{2}]", upgradetoolSwitch.DisplayName, DateTime.Now.ToString("o"),
                    updatesBuilder.ToString()));

            string hfname = null;

            var mxxs = updatesBuilder.ToString().Split('|');
            var hfnames = new StringBuilder();

            foreach (var mxx in mxxs) {
                var hfnameParts = mxx.Split('/');
                if(hfnameParts.Length == 1) {
                    hfnameParts = mxx.Split('\\');
                }
                Trace.WriteLineIf(
                    upgradetoolSwitch.Enabled, string.Format(
                        "{1}[{0}|+GetHfnames hfnameParts [{2}]", upgradetoolSwitch.DisplayName, DateTime.Now.ToString("o"),
                        hfnameParts.Length));
                var name = hfnameParts[hfnameParts.Length - 1];
                if (hfnames.Length > 0) {
                    hfnames.Append('|');
                }
                var nameParts = name.Split('.');
                hfnames.Append(nameParts[0]);
            }
            hfname = hfnames.ToString();
            Trace.WriteLineIf(
                upgradetoolSwitch.Enabled, string.Format(
                    "{1}[{0}|+GetHfnames result [{2}]", upgradetoolSwitch.DisplayName, DateTime.Now.ToString("o"), hfname));
            return hfname;
        }

        /// <summary>
        /// Connects to the local VALVIVEX_PIPE with impersonation level Impersonation, and Connect
        /// blocks with no timeout until the server accepts. The server must first send the exact
        /// greeting string; only then are the arguments written and the reply read back as the pid.
        /// On any other greeting nothing is sent, and the incoming pidString is returned unchanged.
        /// </summary>
        private static string passParametersViaPipe(StringBuilder updatesBuilder, string msiParameters,
            string waitProcessId, string applicatinTemp, string installlogPath, string reportPath, string pidString)
        {
            var pipeSecurity = new PipeSecurity();
            pipeSecurity.AddAccessRule(
                new PipeAccessRule(
                    "Users",
                    PipeAccessRights.ReadData | PipeAccessRights.WriteData | PipeAccessRights.ReadAttributes | PipeAccessRights.WriteAttributes | PipeAccessRights.ReadExtendedAttributes | PipeAccessRights.WriteExtendedAttributes | PipeAccessRights.CreateNewInstance | PipeAccessRights.ReadPermissions,
                    AccessControlType.Allow));
            pipeSecurity.AddAccessRule(
                new PipeAccessRule("CREATOR OWNER", PipeAccessRights.FullControl,
                    AccessControlType.Allow));
            pipeSecurity.AddAccessRule(new PipeAccessRule("SYSTEM", PipeAccessRights.FullControl,
                AccessControlType.Allow));
            var pipeClient = new NamedPipeClientStream(".", "VALVIVEX_PIPE",
                PipeDirection.InOut, PipeOptions.None, TokenImpersonationLevel.Impersonation);
            var streamString = new StreamString(pipeClient);
            Console.WriteLine("Connecting to server...\n");
            pipeClient.Connect();
            var reply = streamString.ReadString();
            if (reply == "I am the one true server!")
            {
                var args = "0";
                if (!String.IsNullOrEmpty(waitProcessId))
                {
                    args += String.Format("-d {0} ", waitProcessId);
                }
                // Uses the same argument layout as the line written to installparams.txt, after a
                // leading "0". Placeholders {1} and {3} receive empty strings that the format
                // never uses, and -g is always 4.
                args +=
                    String.Format(
                        "-t \"{5}\" -g {0} -p \"{2}\" -y \"{4}\" -l \"{6}\" -z \"{7}\"",
                        "4",
                        "", msiParameters, "", updatesBuilder.ToString(),
                        applicatinTemp.TrimEnd(new char[] { '\\' }), installlogPath, reportPath);
                pipeClient.WaitForPipeDrain();
                streamString.WriteString(args);
                pidString = streamString.ReadString();
                Trace.Write(String.Format("pid {0}", pidString));
            }
            pipeClient.Close();
            return pidString;
        }

        /// <summary>
        /// Checks that the install directory exists, runs checkBeforeRewriteInstallparams, then
        /// overwrites installparams.txt with one line of arguments. readPidFromInstallparamstxt
        /// later looks for the pid on the second line, which this method does not write.
        /// </summary>
        private static void prepareAndPassInstallParams(StringBuilder updatesBuilder, string msiParameters,
            string installlogPath,
            string reportPath, string waitProcessId, string applicatinTemp)
        {
            Trace.WriteLineIf(
                upgradetoolSwitch.Enabled, string.Format(
                    "{2}[{0}|+prepareAndPassInstallParams  updatesBuilder {1} msiParameters {3} installlogPath {4} reportPath {5} waitProcessId {6} applicatinTemp{7}]",
                    upgradetoolSwitch.DisplayName, updatesBuilder,
                    DateTime.Now.ToString("o"), msiParameters, installlogPath, reportPath, waitProcessId, applicatinTemp));

            if (!Directory.Exists(SERVICE_INSTALL_DIR))
            {
                throw new ArgumentException(string.Format("Neexistuje adresář: {0}", SERVICE_INSTALL_DIR));
            }
            // When the check fails, nothing is written and this throws, so the caller does not
            // fire the trigger.
            if (checkBeforeRewriteInstallparams())
            {
                var args = "";
                if (!String.IsNullOrEmpty(waitProcessId))
                {
                    args = String.Format("-d {0} ", waitProcessId);
                }
                // Example: waitProcessId "77" and temp "C:\tmp\" give -d 77 -t "C:\tmp" -g 4 -p
                // "msi" -y "updates" -l "log" -z "report". Trailing backslashes are trimmed
                // because standard Windows argument parsing reads \" as an escaped quote.
                args +=
                    String.Format(
                        "-t \"{5}\" -g {0} -p \"{2}\" -y \"{4}\" -l \"{6}\" -z \"{7}\"",
                        "4",
                        "", msiParameters, "", updatesBuilder.ToString(), applicatinTemp.TrimEnd(new char[] { '\\' }), installlogPath,
                        reportPath);
                // Passing false means overwrite, so any previous content, including an old pid
                // line, is replaced.
                using (var sw = new StreamWriter(SERVICE_PARAMS_FILE, false))
                {
                    sw.WriteLine(args);
                }
                // Setting Normal clears every other attribute, including Archive.
                // readPidFromInstallparamstxt waits for the attributes to change from this state,
                // so it depends on this reset.
                File.SetAttributes(SERVICE_PARAMS_FILE, FileAttributes.Normal);
                Trace.WriteLineIf(
                    upgradetoolSwitch.Enabled, string.Format(
                        "{2}[{0}|-prepareAndPassInstallParams  installparams {1} ]", upgradetoolSwitch.DisplayName, args,
                        DateTime.Now.ToString("o")));
            }
            else
            {
                throw new InvalidOperationException(
                    string.Format("Nepodařilo se zapsat parametry instalace do souboru: {0}", SERVICE_PARAMS_FILE));
            }
        }

        /// <summary>
        /// Blocks until the params file's attributes hold no flag other than Archive. It then
        /// returns the trimmed second line if that line parses as an int; a missing, empty or
        /// non-numeric line throws.
        /// </summary>
        private static String readPidFromInstallparamstxt()
        {
            Trace.WriteLineIf(
                upgradetoolSwitch.Enabled,
                string.Format(
                    "{1}[{0}|+readPidFromInstallparamstxt", upgradetoolSwitch.DisplayName, DateTime.Now.ToString("o")));

            String pidString = null;
            var attr = File.GetAttributes(SERVICE_PARAMS_FILE);
            Trace.WriteLineIf(
                upgradetoolSwitch.Enabled,
                string.Format(
                    "{1}[{0}|+readPidFromInstallparamstxt pred cyklem", upgradetoolSwitch.DisplayName, DateTime.Now.ToString("o")));

            while (true)
            {
                attr = File.GetAttributes(SERVICE_PARAMS_FILE);
                // True only when attr has no flag besides Archive. Normal on its own, as set by
                // prepareAndPassInstallParams, fails the test, so the loop polls every 200 ms with
                // no upper limit until the attributes change.
                if ((attr & FileAttributes.Archive) == attr)
                    break;
                Thread.Sleep(200);
            }
            Trace.WriteLineIf(
                 upgradetoolSwitch.Enabled,
                 string.Format(
                     "{1}[{0}|+readPidFromInstallparamstxt za cyklem", upgradetoolSwitch.DisplayName, DateTime.Now.ToString("o")));

            Trace.WriteLineIf(
                upgradetoolSwitch.Enabled,
                string.Format(
                    "{1}[{0}|+readPidFromInstallparamstxt nacitam", upgradetoolSwitch.DisplayName, DateTime.Now.ToString("o")));

            using (var sr = new StreamReader(SERVICE_PARAMS_FILE))
            {
                // Skips the argument line, since the pid is expected on line two.
                sr.ReadLine();
                pidString = sr.ReadLine();
            }
            Trace.WriteLineIf(
                upgradetoolSwitch.Enabled,
                string.Format(
                    "{1}[{0}|+readPidFromInstallparamstxt konec nacitani", upgradetoolSwitch.DisplayName, DateTime.Now.ToString("o")));

            if (!String.IsNullOrEmpty(pidString))
            {
                pidString = pidString.Trim();
                int pid;
                if (!int.TryParse(pidString, out pid))
                {
                    throw new InvalidOperationException(
                        string.Format(
                            "Soubor {0} neobsahuje platný pid setupu {1}.", SERVICE_PARAMS_FILE,
                            pidString));
                }
            }
            else
            {
                throw new InvalidOperationException(
                    string.Format("Nepodařilo se načíst pid setup.exe."));
            }
            // Returns the trimmed text rather than a reformatted number, so "0042" stays "0042".
            var result = pidString;
            Trace.WriteLineIf(
                upgradetoolSwitch.Enabled,
                string.Format(
                    "{1}[{0}|-readPidFromInstallparamstxt result {2}", upgradetoolSwitch.DisplayName, DateTime.Now.ToString("o"),
                    result.ToString()));
            return result;
        }
    }
}
