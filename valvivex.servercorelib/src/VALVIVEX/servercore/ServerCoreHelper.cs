/*
 * Performs Windows service and file housekeeping for a server installation rooted at a cgmserver
 * directory. BackgroudJob is the background entry point. It unpacks a BackgroudJobStarter and
 * starts stopped services found by scanning the bin subfolders. It then stops
 * HCS.MedConnect.Service and starts it again only under a non-demo license, starts VALVIVEX.AMISRV
 * if it is stopped, and finally rewrites pgpass.conf. Cancellation is checked between these steps,
 * while most failures inside a step are logged and swallowed so that later steps still run. The
 * other public helpers stand apart from that sequence, and the only state they share is the static
 * logging switch.
 */
using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.IO;
using System.ServiceProcess;
using System.Threading;
using System.Diagnostics;
using System.Security.Cryptography;
using System.Xml;
using System.Xml.XPath;
using valvivex.servercorelib;
using Npgsql;
using valvivex.lib;

namespace valvivex.servercore
{
    /// <summary>
    /// Pomocne funkce pro servercore
    /// </summary>
    public class ServerCoreHelper
    {
        /// <summary>
        /// Switch named after the lower-cased class name and passed to every Logger.WriteToLog call
        /// in this class; its default value "1" applies unless configuration overrides it.
        /// </summary>
        private static BooleanSwitch ssIntf = new BooleanSwitch(typeof(ServerCoreHelper).Name.ToLowerInvariant(), string.Format("Protokoluje rozhraní {0}", typeof(ServerCoreHelper)), "1");

        /// <summary>
        /// Zpráva startovaná ve vlákně
        /// </summary>
        public class BackgroudJobStarter
        {
            /// <summary>
            /// Bundles the two inputs BackgroudJob needs, because that method takes a single object
            /// parameter.
            /// </summary>
            public BackgroudJobStarter(CancellationToken ct, string cgmserverPath)
            {
                this.Token = ct;
                this.CgmserverPath = cgmserverPath;
            }

            /// <summary>
            /// Checked by BackgroudJob between steps and passed on to the service helpers.
            /// </summary>
            public readonly CancellationToken Token;
            /// <summary>
            /// Installation root; bin, data and the medical-net license path are all resolved
            /// beneath it.
            /// </summary>
            public readonly string CgmserverPath;
        }

        /// <summary>
        /// Služby nastartované na pozadí
        /// </summary>
        /// <param name="state">Startovací informace</param>
        public static void BackgroudJob(object state)
        {
            Logger.WriteToLog(ssIntf, "+BackgroundJob");
            // Any state that is not a BackgroudJobStarter, null included, makes the job do nothing
            // beyond its entry and exit log lines.
            var starter = state as BackgroudJobStarter;
            if (starter != null)
            {
                string cgmserverPath = starter.CgmserverPath;
                var ct = starter.Token;

                // Přestartování HCS.MedConnect.Service, jedině pokud má jiný licenční klíč než demo
                Logger.WriteToLog(ssIntf, "BackgroundJob", "Restarting HCS.MedConnect.Service");
                // A token cancelled before this point throws OperationCanceledException out of the
                // job before any service is touched.
                ct.ThrowIfCancellationRequested();
                // Order matters: dependent services start first, then the messaging service is
                // stopped and possibly restarted, then VALVIVEX.AMISRV is started if it is
                // stopped.
                StartInstalledServicesIfNeeded(ct, cgmserverPath);
                // Each check sits between steps whose own catches would otherwise absorb
                // cancellation, so a cancelled token stops the sequence at the next step boundary.
                ct.ThrowIfCancellationRequested();
                RestartHcsMedconnectService(ct, cgmserverPath);
                ct.ThrowIfCancellationRequested();
                RestartValvivexAmisrv(ct);

                // Runs with no cancellation check of its own, so once RestartValvivexAmisrv
                // returns the file is written or its failure logged.
                PatchPgPassConf();
                Logger.WriteToLog(ssIntf, "BackgroundJob","Heureka");
            }
            Logger.WriteToLog(ssIntf, "-BackgroundJob");
        }

        /// <summary>
        /// Inicializuje adresáře pro restorování a zálohování
        /// </summary>
        /// <param name="cgmserverPath">Cesta k adresari cgmserver</param>
        public static void InitBackupDirectories(string cgmserverPath)
        {
            // Ensures data\backup and data\restore exist under the root and empties existing ones
            // of their top-level files, then removes temp\backup with all its contents. Listing
            // and per-file failures are only logged, but a failure to delete temp\backup
            // propagates to the caller.
            Logger.WriteToLog(ssIntf, "+InitBackupDirectories", cgmserverPath);

            foreach (string bdir in new string[] { "backup", "restore" })
            {
                var dbackupDir = Path.Combine(cgmserverPath, @"data", bdir);
                if (!Directory.Exists(dbackupDir))
                {
                    Directory.CreateDirectory(dbackupDir);
                }
                else
                {
                    try
                    {
                        // Only files directly in the directory are deleted; subdirectories and
                        // their contents remain.
                        var dbackupFiles = Directory.GetFiles(dbackupDir);
                        foreach (var selectedFile in dbackupFiles)
                        {
                            try
                            {
                                // A locked or read-only file is logged and skipped, so the rest of
                                // the directory is still emptied.
                                File.Delete(selectedFile);
                            }
                            catch (Exception ex)
                            {
                                Logger.WriteToLog(ssIntf, "+InitBackupDirectories", ex, "Selhalo mazání souboru", selectedFile);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.WriteToLog(ssIntf, "+InitBackupDirectories", ex, "Selhal výpis adresáře", dbackupDir);
                    }
                }
            }

            // Recursive delete removes every file and subdirectory beneath temp\backup, not just
            // its top level.
            var tempBackupDir = Path.Combine(cgmserverPath, @"temp\backup");
            if (Directory.Exists(tempBackupDir))
            {
                Directory.Delete(tempBackupDir, true);
            }

            Logger.WriteToLog(ssIntf, "-InitBackupDirectories");
        }

        /// <summary>
        /// Stops HCS.MedConnect.Service without waiting for it to reach Stopped; BackgroudJob does
        /// not call it. If the service is still starting, it first waits up to five seconds for
        /// Running, because Stop is only issued from the Running state. Every exception, including
        /// a rethrown unexpected stop error, ends in the outer catch and is only logged.
        /// </summary>
        internal static void StopHcsMedconnectService(string cgmserverPath)
        {
            Logger.WriteToLog(ssIntf, "+StopHcsMedconnectService", cgmserverPath);
            try
            {
                using (var serviceController = new ServiceController("HCS.MedConnect.Service"))
                {
                    // A false CanStop is only logged here; the later Stop is guarded by CanStop
                    // again, so such a service is left as it is.
                    if (!serviceController.CanStop)
                    {
                        Logger.WriteToLog(ssIntf, "StopHcsMedconnectService", "CANNOT Stop");
                    }

                    Logger.WriteToLog(ssIntf, "StopHcsMedconnectService", "Status", serviceController.Status);
                    try
                    {
                        if (serviceController.Status == ServiceControllerStatus.StartPending)
                        {
                            var waitTO = TimeSpan.FromSeconds(5);
                            Logger.WriteToLog(ssIntf, "StopHcsMedconnectService", string.Format("StartPending, waiting up to {0}s for running", waitTO.TotalSeconds));
                            // WaitForStatus throws on timeout; the catch below logs that and
                            // execution continues with whatever status the service then has.
                            serviceController.WaitForStatus(ServiceControllerStatus.Running, waitTO);
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.WriteToLog(ssIntf, "StopHcsMedconnectService", ex);
                    }

                    Logger.WriteToLog(ssIntf, "StopHcsMedconnectService", "Status after wait", serviceController.Status);
                    // A service that is Stopped, StopPending, Paused or still StartPending after
                    // the wait is not stopped by this method.
                    if (serviceController.CanStop && serviceController.Status == ServiceControllerStatus.Running)
                    {
                        Logger.WriteToLog(ssIntf, "StopHcsMedconnectService", "CanStop");
                        try
                        {
                            Logger.WriteToLog(ssIntf, "StopHcsMedconnectService", "Performing Stop");
                            serviceController.Stop();
                        }
                        catch (InvalidOperationException invalidOps)
                        {
                            bool isExpectedError = false;
                            var win = invalidOps.InnerException as System.ComponentModel.Win32Exception;
                            if (win != null)
                            {
                                Logger.WriteToLog(ssIntf, "StopHcsMedconnectService", win, "Win32Error", win.ErrorCode);
                                // 0x425 is the native code RestartHcsMedconnectService documents
                                // as the service not accepting control messages at this time; only
                                // that code is tolerated.
                                isExpectedError = win.NativeErrorCode == 0x425;
                            }

                            Logger.WriteToLog(ssIntf, "StopHcsMedconnectService", "isExpectedError", isExpectedError);
                            if (!isExpectedError)
                            {
                                // Any other failure goes to the outer catch, which logs it instead
                                // of letting it leave the method.
                                throw;
                            }

                            Logger.WriteToLog(ssIntf, "StopHcsMedconnectService", invalidOps, "Error is expected, continue waiting for service stop");
                        }
                    }

                    // Because Stop does not wait, this can still report StopPending rather than
                    // Stopped.
                    Logger.WriteToLog(ssIntf, "StopHcsMedconnectService", "Final status", serviceController.Status);
                }
            }
            catch (Exception ex)
            {
                Logger.WriteToLog(ssIntf, "StopHcsMedconnectService", ex);
            }
            Logger.WriteToLog(ssIntf, "-StopHcsMedconnectService");
        }

        /// <summary>
        /// Writes pgpass.conf into a postgresql folder under the current user's roaming application
        /// data, the per-user location libpq reads on Windows, and creates that folder first if
        /// needed. Any failure is logged and swallowed.
        /// </summary>
        public static void PatchPgPassConf()
        {
            Logger.WriteToLog(ssIntf, "+PatchPgPassConf");
            try
            {
                // nasazení pgpass.conf pro unixovské updatery a administrační nástroje
                var pgpassConf = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "postgresql", "pgpass.conf");
                Logger.WriteToLog(ssIntf, "PatchPgPassConf", "pgpassConf", pgpassConf);
                var ldir = Path.GetDirectoryName(pgpassConf);
                var pgdir = new DirectoryInfo(ldir);
                if (!pgdir.Exists)
                {
                    pgdir.Create();
                }
                // Overwrites the whole file with one fixed entry on every call, so any entries
                // added by other means are lost.
                File.WriteAllText(pgpassConf, @"127.0.0.1:12379:*:valvivex:PASSWORD_PLACEHOLDER");
            }
            catch (Exception ex)
            {
                Logger.WriteToLog(ssIntf, "PatchPgPassConf", ex);
            }
            Logger.WriteToLog(ssIntf, "-PatchPgPassConf");
        }

        /// <summary>
        /// Returns true with the current status when Status can be read. When reading it fails with
        /// an InvalidOperationException that IsServiceNotFoundException classifies as true, the
        /// exception is rethrown. Otherwise status is set to Stopped and false is returned, which
        /// RestartValvivexAmisrv and RestartHcsMedconnectService log as the service not being
        /// installed.
        /// </summary>
        public static bool TryGetServiceStatus(ServiceController service, out ServiceControllerStatus status)
        {
            Logger.WriteToLog(ssIntf, "+TryGetServiceStatus", service.ServiceName);
            bool result = false;
            try
            {
                status = service.Status;
                result = true;
            }
            catch (InvalidOperationException ioex)
            {
                // InvalidOperationException -> {"Cannot open valvivex.postgres service on computer '.'."} -> System.ComponentModel.Win32Exception -> {"The specified service does not exist as an installed service"}
                result = IsServiceNotFoundException(ioex);
                if (result)
                {
                    throw;
                }

                // The out parameter must be assigned on every return path; neither restart helper
                // reads it when false is returned.
                status = ServiceControllerStatus.Stopped;
            }

            Logger.WriteToLog(ssIntf, "-TryGetServiceStatus", result);
            return result;
        }

        /// <summary>
        /// Rewrites bin\medical-net.location only when its MD5 digest equals one fixed value, so a
        /// file with any other content, even one differing by a single byte, is left untouched.
        /// Errors go to Trace rather than to the switch-gated Logger.
        /// </summary>
        public static void FixBrokenMednetLocation(string cgmserverPath)
        {
            Logger.WriteToLog(ssIntf, "+FixBrokenMednetLocation", cgmserverPath);
            try
            {
                string locationPath = Path.Combine(cgmserverPath, @"BIN\medical-net.location");
                if (File.Exists(locationPath))
                {
                    byte[] allBytes = File.ReadAllBytes(locationPath);
                    MD5 md5 = MD5.Create();
                    byte[] hash = md5.ComputeHash(allBytes);
                    var builder = new StringBuilder();
                    // "X2" renders each of the 16 hash bytes as two upper-case hex digits, for
                    // example 0x0A as "0A", giving a 32-character string in the same form as the
                    // constant.
                    for (int i = 0; i < hash.Length; i++)
                    {
                        builder.Append(hash[i].ToString("X2"));
                    }
                    string digest = builder.ToString();
                    if ("01785AFA1DEF70C7691069861EBBCA9F".Equals(digest))
                    {
                        Trace.WriteLine("patching");
                        Trace.WriteLine(digest);

                        string content = Encoding.ASCII.GetString(allBytes);
                        // The pattern has no regex metacharacters, so this replaces every literal
                        // occurrence of the localhost URL prefix with the loopback IP prefix;
                        // Singleline has no effect on it.
                        var patched = Regex.Replace(content, "http://localhost:", "http://127.0.0.1:", RegexOptions.Singleline);
                        Trace.WriteLine(patched);
                        // After patching, the digest no longer matches, so later calls leave the
                        // file alone.
                        File.WriteAllText(locationPath, patched);
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
            Logger.WriteToLog(ssIntf, "-FixBrokenMednetLocation");
        }

        /// <summary>
        /// Returns true only when the inner exception is a Win32Exception whose ErrorCode differs
        /// from 0x80004005; a missing or different inner exception gives false.
        /// </summary>
        private static bool IsServiceNotFoundException(InvalidOperationException ioex)
        {
            bool result = false;
            var w32ex = ioex.InnerException as System.ComponentModel.Win32Exception;
            if (w32ex != null)
            {
                result = (w32ex != null) && (w32ex.ErrorCode != unchecked((int)0x80004005));
            }
            return result;
        }

        /// <summary>
        /// Starts VALVIVEX.AMISRV only when it reports Stopped and does not wait for it to run; any
        /// other state is left as it is. Every failure, including one rethrown by
        /// TryGetServiceStatus, is logged so that the caller continues.
        /// </summary>
        public static void RestartValvivexAmisrv(CancellationToken token)
        {
            Logger.WriteToLog(ssIntf, "+RestartValvivexAmisrv");
            try
            {
                using (var valvivexAmisrv = new ServiceController("VALVIVEX.AMISRV"))
                {
                    ServiceControllerStatus status;
                    if (TryGetServiceStatus(valvivexAmisrv, out status))
                    {
                        Logger.WriteToLog(ssIntf, "RestartValvivexAmisrv", status);
                        if (status == ServiceControllerStatus.Stopped)
                        {
                            Logger.WriteToLog(ssIntf, "RestartValvivexAmisrv", "Service is stoped");
                            valvivexAmisrv.Start();
                            Logger.WriteToLog(ssIntf, "RestartValvivexAmisrv", "Service started");
                        }
                    }
                    else
                    {
                        Logger.WriteToLog(ssIntf, "RestartValvivexAmisrv", "Service VALVIVEX.AMISRV not found in this computer");
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteToLog(ssIntf, "RestartValvivexAmisrv", ex, "Pokracuji dal - selhal restart VALVIVEX.AMISRV");
            }

            Logger.WriteToLog(ssIntf, "-RestartValvivexAmisrv");
        }

        /// <summary>
        /// Counts the license as demo when the text of the root MedicalNet element's
        /// InstallationId, upper-cased, contains the demo marker; a missing element gives false.
        /// For example, an InstallationId of "czunknown.server.s1" upper-cases to contain the
        /// marker, so it is treated as demo. A malformed file makes Load throw, and
        /// RestartHcsMedconnectService then skips the start, leaving the service stopped.
        /// </summary>
        private static bool isDemoLicence(string licensePath)
        {
            bool result = false;
            XmlDocument licDoc = new XmlDocument();
            licDoc.Load(licensePath);
            var InstalationIdAttribut = licDoc.SelectSingleNode("MedicalNet/InstallationId/text()");
            if (InstalationIdAttribut != null)
            {
                var InstalationIdValue = InstalationIdAttribut.Value;
                if (InstalationIdValue.ToUpper().Contains("CZUNKNOWN.SERVER.S"))
                {
                    result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// Stops HCS.MedConnect.Service when it accepts a stop and waits up to 15 minutes for
        /// Stopped. It then starts the service again only when the license file exists and is not a
        /// demo license, again waiting up to 15 minutes for Running. With no license or a demo
        /// license, the service therefore ends up stopped. A timeout or any other failure,
        /// including cancellation raised inside, is logged and swallowed here; BackgroudJob's own
        /// check afterwards ends the job if the token is cancelled.
        /// </summary>
        public static void RestartHcsMedconnectService(CancellationToken token, string cgmserverpath)
        {
            Logger.WriteToLog(ssIntf, "+RestartHcsMedconnectService");
            try
            {
                // Restartuj medical-net pokud neni demo licence aby se nacetly parametry z ais
                var licensePath = Path.Combine(cgmserverpath, @"data\medical-net\License\license.xml");
                Logger.WriteToLog(ssIntf, "RestartHcsMedconnectService", "HCS.MedConnect.Service licencepath", licensePath);
                Logger.WriteToLog(ssIntf, "RestartHcsMedconnectService", "Begin restarting HCS.MedConnect.Service");
                using (var hcsMedconnectService = new ServiceController("HCS.MedConnect.Service"))
                {
                    // Used for both the stop wait and the start wait, so the method can block for
                    // up to 30 minutes; the token is not observed during either wait.
                    var MaxWaitStatus = new TimeSpan(0, 15, 0);
                    ServiceControllerStatus status;
                    if (TryGetServiceStatus(hcsMedconnectService, out status))
                    {
                        Logger.WriteToLog(ssIntf, "RestartHcsMedconnectService", "HCS.MedConnect.Service status", status);
                        // CanStop is false for a service that is already stopped, so that case
                        // goes straight to the license check.
                        if (hcsMedconnectService.CanStop)
                        {
                            Logger.WriteToLog(ssIntf, "RestartHcsMedconnectService", "Stopping HCS.MedConnect.Service", "Status", status);
                            try
                            {
                                hcsMedconnectService.Stop();
                            }
                            catch (InvalidOperationException invalidOps)
                            {
                                // https://msdn.microsoft.com/en-us/library/system.serviceprocess.servicecontroller.stop(v=vs.110).aspx
                                // InvalidOperationException: There was an error opening the service while waiting for it to stop.
                                // InnerException: ComponentModel.Win32Exception: The service cannot accept control messages at this time
                                //                                                                        = ERROR_SERVICE_CANNOT_ACCEPT_CTRL = 0x80070425
                                bool isExceptedError = false;
                                var win = invalidOps.InnerException as System.ComponentModel.Win32Exception;
                                if (win != null)
                                {
                                    Logger.WriteToLog(ssIntf, "RestartHcsMedconnectService", win, "Win32Error.ErrorCode", win.ErrorCode);
                                    // Only this native code is tolerated; the wait below then
                                    // covers a stop that is already in progress.
                                    isExceptedError = win.NativeErrorCode == 0x425;
                                }

                                Logger.WriteToLog(ssIntf, "RestartHcsMedconnectService", "isExceptedError", isExceptedError);
                                if (!isExceptedError)
                                {
                                    throw;
                                }
                                Logger.WriteToLog(ssIntf, "RestartHcsMedconnectService", invalidOps, "Error is expected, continue waiting for service stop");
                            }

                            token.ThrowIfCancellationRequested();
                            // On timeout WaitForStatus throws, the outer catch logs it, and the
                            // start below is skipped.
                            hcsMedconnectService.WaitForStatus(ServiceControllerStatus.Stopped, MaxWaitStatus);
                            Logger.WriteToLog(ssIntf, "RestartHcsMedconnectService", "HCS.MedConnect.Service", "Status", status);
                        }

                        token.ThrowIfCancellationRequested();
                        // File.Exists short-circuits, so isDemoLicence only loads a file that
                        // exists.
                        if (File.Exists(licensePath) && !(isDemoLicence(licensePath)))
                        {
                            Logger.WriteToLog(ssIntf, "RestartHcsMedconnectService", "Stoped HCS.MedConnect.Service");
                            Logger.WriteToLog(ssIntf, "RestartHcsMedconnectService", "Starting HCS.MedConnect.Service", "Status", hcsMedconnectService);
                            hcsMedconnectService.Start();

                            token.ThrowIfCancellationRequested();
                            // A timeout waiting for Running is logged by the outer catch; the
                            // service is not stopped again.
                            hcsMedconnectService.WaitForStatus(ServiceControllerStatus.Running, MaxWaitStatus);
                            Logger.WriteToLog(ssIntf, "RestartHcsMedconnectService", "Started HCS.MedConnect.Service", "Status", hcsMedconnectService);
                        }
                    }
                    else
                    {
                        Logger.WriteToLog(ssIntf, "RestartHcsMedconnectService", "Service HCS.MedConnect.Service not found in this computer");
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteToLog(ssIntf, "RestartHcsMedconnectService", ex, "Pokracuji dal - selhal restart HCS.MedConnect.Service");
            }

            Logger.WriteToLog(ssIntf, "-RestartHcsMedconnectService");
        }

        /// <summary>
        /// Returns true when Start succeeds. An InvalidOperationException that
        /// IsServiceNotFoundException classifies as true is rethrown, any other
        /// InvalidOperationException gives false, and other exception types propagate.
        /// </summary>
        public static bool TryStartService(ServiceController service)
        {
            Logger.WriteToLog(ssIntf, "+TryStartService");
            bool result = false;
            try
            {
                service.Start();
                result = true;
            }
            catch (InvalidOperationException ioex)
            {
                result = IsServiceNotFoundException(ioex);
                if (result)
                {
                    throw;
                }
            }

            Logger.WriteToLog(ssIntf, "+TryStartService", result);
            return result;
        }

        /// <summary>
        /// Zjisti prislusne sluzby podle verze a zkusi je spustit (v pripade servicemanageru spusti take services.msc)
        /// </summary>
        /// <param name="token"></param>
        /// <param name="cgmserverRoot"></param>
        public static void StartInstalledServicesIfNeeded(CancellationToken token, string cgmserverRoot)
        {
            // Issues Start for each resolved service that reports Stopped, without waiting for it
            // to run. A failure for one service is logged and the loop moves on to the next.
            // Cancellation caught inside the per-service try is raised again by the check at the
            // start of the next iteration, but after the last service the method simply returns.
            Logger.WriteToLog(ssIntf, "+StartInstalledServicesIfNeeded", cgmserverRoot);
            var toStart = ResolveDependentInstalledServices(cgmserverRoot);
            token.ThrowIfCancellationRequested();
            Logger.WriteToLog(ssIntf, "StartInstalledServicesIfNeeded", "services", string.Join("|", toStart));

            foreach (var service in toStart)
            {
                token.ThrowIfCancellationRequested();
                Logger.WriteToLog(ssIntf, "StartInstalledServicesIfNeeded", "service", service);
                try
                {
                    ServiceController serviceController;
                    try
                    {
                        serviceController = new ServiceController(service);
                    }
                    catch
                    {
                        // A controller that cannot be constructed is skipped silently; errors from
                        // reading Status or from starting land in the catch below.
                        serviceController = null;
                    }

                    token.ThrowIfCancellationRequested();
                    if (serviceController != null)
                    {
                        using (serviceController)
                        {
                            Logger.WriteToLog(ssIntf, "StartInstalledServicesIfNeeded", "service", service, "status", serviceController.Status);
                            // Services in any other state, including StartPending or Paused, are
                            // left alone.
                            if (serviceController.Status == ServiceControllerStatus.Stopped)
                            {
                                Logger.WriteToLog(ssIntf, "StartInstalledServicesIfNeeded", "service", service, "status", "Starting");
                                serviceController.Start();
                            }
                        }
                        token.ThrowIfCancellationRequested();
                    }
                }
                catch (Exception ex)
                {
                    Logger.WriteToLog(ssIntf, "StartInstalledServicesIfNeeded", ex);
                }
            }
            Logger.WriteToLog(ssIntf, "-StartInstalledServicesIfNeeded");
        }

        /// <summary>
        /// Returns the postmaster PID from the first line of the given file, or null when the file
        /// is missing or empty or its first line is not an integer. Example: a first line of 4312
        /// yields 4312, while a line holding other text yields null.
        /// </summary>
        public static int? ParsePosgresPidFile(string postmasterPidPath)
        {
            Logger.WriteToLog(ssIntf, "+ParsePosgresPidFile", postmasterPidPath);
            // https://git.postgresql.org/gitweb/?p=postgresql.git;a=blob_plain;f=src/backend/utils/init/miscinit.c
            //  Create the lockfile.
            //
            //  The lockfile contains the postmaster's PID, the path to the data
            //  directory, and the postmaster's port number (if known).Also, in the
            //  first line, the high bit is set if shared memory is in use.  (The high
            //  bit never happens in a real PID, not on any known platform.)
            //
            //  We write the file first under a temporary name, then rename it into place.
            //  This protects against concurrent writers, and protects us against leaving
            //  a corrupt file if we are killed during the write.
            int? postgresPid = null;
            if (File.Exists(postmasterPidPath))
            {
                Logger.WriteToLog(ssIntf, "ParsePosgresPidFile", "postmasterPidPath exists", postmasterPidPath);
                using (var pidreader = new StreamReader(postmasterPidPath))
                {
                    int pgmasterPid;
                    var firstline = pidreader.ReadLine();
                    if (firstline != null)
                    {
                        if (int.TryParse(firstline, out pgmasterPid))
                        {
                            Logger.WriteToLog(ssIntf, "ParsePosgresPidFile", "postgres pid", pgmasterPid, firstline);
                            postgresPid = pgmasterPid;
                        }
                        else
                        {
                            Logger.WriteToLog(ssIntf, "ParsePosgresPidFile", "Cannot parse pid from pidfile", firstline);
                        }
                    }
                }
            }
            else
            {
                Logger.WriteToLog(ssIntf, "ParsePosgresPidFile", "postmasterPidPath NOT exists", postmasterPidPath);
            }

            Logger.WriteToLog(ssIntf, "-ParsePosgresPidFile", postgresPid);
            return postgresPid;
        }

        /// <summary>
        /// Maps each subdirectory of bin under the root to service names and adds valvivex.jetty;
        /// Union removes duplicates and keeps first-seen order. When bin does not exist or
        /// enumeration fails, the result is an empty array without valvivex.jetty. Example: a bin
        /// holding core, pgsql, a jetty folder containing valvivex.jetty.exe, and a foo folder
        /// without valvivex.foo.exe gives valvivex.postgres and valvivex.jetty, in enumeration
        /// order.
        /// </summary>
        private static string[] ResolveDependentInstalledServices(string cgmserverRoot)
        {
            Logger.WriteToLog(ssIntf, "+ResolveDependentInstalledServices", cgmserverRoot);
            string[] toStart = new string[0];
            try
            {
                // valvivex.jetty # je vjpdy
                // valvivex.postgres # pokud je v .\bin\pgsql
                // HCS.MEDCONNECT.SERVICEMANAGER # pokud je .\bin\medical-net
                //                                   je potreba spustit dohromady s legacy HCS.MEDCONNECT.SERVICE
                var bin = Path.Combine(cgmserverRoot, "bin");
                if (Directory.Exists(bin))
                {
                    var diBin = new DirectoryInfo(bin);
                    toStart = diBin.GetDirectories()
                        .SelectMany(di =>
                        {
                            // Matching on the lower-cased name makes folder names
                            // case-insensitive, so Medical-Net and medical-net map alike.
                            switch (di.Name.ToLowerInvariant())
                            {
                                case "core":
                                    // core provozuje backupsi
                                    return new string[] { };
                                case "medical-net":
                                    return new[] { "HCS.MEDCONNECT.SERVICEMANAGER" };
                                case "pgsql":
                                    // pgsql služeb je provozována pouze při WinSimpleSetupu,
                                    //       ale tato metoda se používá jen při provozu přes ServerLauncher
                                    return new[] { "valvivex.postgres" };
                                default:
                                    // Example: folder "Foo" maps to service "valvivex.foo" only if
                                    // bin\Foo contains valvivex.foo.exe.
                                    var serviceGroup = string.Format("valvivex.{0}", di.Name).ToLowerInvariant();
                                    // Passing an exact file name as the search pattern checks only
                                    // that folder, not its subfolders.
                                    return di.GetFiles(serviceGroup + ".exe").Length == 0 ? new string[] { } : new[] { serviceGroup };
                            }
                        })
                        .Union(new[] { "valvivex.jetty" })
                        .ToArray();
                }
            }
            catch (Exception ex)
            {
                Logger.WriteToLog(ssIntf, "ResolveDependentInstalledServices", ex);
            }

            Logger.WriteToLog(ssIntf, "-ResolveDependentInstalledServices", toStart);
            return toStart;
        }
    }
}
