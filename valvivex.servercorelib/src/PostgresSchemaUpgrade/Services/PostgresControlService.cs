/*
 * Prepares and runs a local PostgreSQL server as the Windows service "valvivex.postgres". Start
 * first patches the pgpass configuration and creates the database cluster with initdb if its data
 * directory is missing, then updates the server configuration. Next it checks the service: if it
 * exists and its pg_ctl version differs from the cluster version, the service is uninstalled, and
 * a missing or removed service is registered with pg_ctl. Finally Start waits out pending states
 * and starts the service with a bounded number of retries, while Stop stops it. All members share
 * the paths from directoryHelper, the port, the password and one ServiceWrapper bound to the
 * service name.
 */
namespace PostgresSchemaUpgrade.Services {
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Threading;

    using valvivex.servercorelib;
    using System.ServiceProcess;
    using System.Configuration.Install;

    /// <summary>
    /// Class PostgresControlService.
    /// </summary>
    class PostgresControlService {
        /// <summary>
        /// The switch name is the lowercase class name and its default value is "1", so tracing is
        /// on unless the application configuration turns it off. Almost every trace line in this
        /// class is gated by it.
        /// </summary>
        static BooleanSwitch ssIntf = new BooleanSwitch(typeof(PostgresControlService).Name.ToLowerInvariant(), "Protokoluje rozhranni " + typeof(PostgresControlService).ToString(), "1");
        DirectoryHelper directoryHelper;
        string port;

        /// <summary>
        /// The password is used only to fill the temporary password file that initdb reads when a
        /// new cluster is created.
        /// </summary>
        string cgmserverPassword;
        /// <summary>
        /// The VALVIVEX server SQL conf filename
        /// </summary>
        const string CGMSERVER_CONF_FILENAME = "cgmserver.conf";
        /// <summary>
        /// The VALVIVEX POSTGRES wait startpending timeout ms
        /// </summary>
        const int VALVIVEX_POSTGRES_WAIT_STARTPENDING_TIMEOUT_MS = 3000;
        /// <summary>
        /// The VALVIVEX POSTGRES wait timeout
        /// </summary>
        const int VALVIVEX_POSTGRES_WAIT_TIMEOUT = 120000;
        /// <summary>
        /// The maxpreservedlogfileagedays
        /// </summary>
        const int MAX_PRESERVED_LOGFILE_AGE_DAYS = 10;
        /// <summary>
        /// The postgresql confilename
        /// </summary>
        const string POSTGRESQL_CONF_FILENAME = "postgresql.conf";
        /// <summary>
        /// This is the pause after a failed start attempt before the service state is read again.
        /// The wait ends early if the cancellation token passed to Start is signalled.
        /// </summary>
        const int RETRY_START_POSTGRES_SERVICE_TIMEOUT_MS = 300;
        /// <summary>
        /// This is the maximum number of passes through the start loop in Start, not the number of
        /// retries after the first attempt.
        /// </summary>
        const int START_POSTGRES_SERVICE_MAX_RETRY_COUNT = 5;
        /// <summary>
        /// The status wrapper, "pg_ctl register -N" and the ServiceInstaller in
        /// UnRegisterServiceIfNeeded all use the literal "valvivex.postgres", so these names must
        /// stay the same.
        /// </summary>
        ServiceWrapper serviceStatus = new ServiceWrapper("valvivex.postgres");
        /// <summary>
        /// Initializes a new instance of the <see cref="PostgresControlService" /> class.
        /// </summary>
        /// <param name="cgmserverPath">The VALVIVEX server path.</param>
        public PostgresControlService(string cgmserverPath, string postgresPort, string cgmserverPassword) {
            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|+PostgresControl|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), cgmserverPath));

            // The constructor only stores its inputs and does no file or service work. Each path
            // used later is resolved through this helper.
            directoryHelper = new DirectoryHelper(cgmserverPath);
            port = postgresPort;
            this.cgmserverPassword = cgmserverPassword;
            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|-PostgresControl|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), cgmserverPath));
        }

        /// <summary>
        /// Starts this instance.
        /// </summary>
        /// <param name="ct">The cancellation token.</param>
        public void Start(CancellationToken ct) {
            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|+Start|{1}", ssIntf.DisplayName, DateTime.Now.ToString("o")));

            // The pgpass patch runs first on every Start, before any cluster or service work.
            valvivex.servercore.ServerCoreHelper.PatchPgPassConf();

            // The cluster and its configuration are prepared before the service is queried, so the
            // data directory exists by the time pg_ctl registers the service against it.
            this.CreateDbClusterIfNeeded();
            
            ServiceStatus status;
            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|zjisteni stavu sluzby|{1}", ssIntf.DisplayName, DateTime.Now.ToString("o")));
            // Each ServiceStatus constructor sets exactly one of Status, Win32Error or
            // UnExpectedException, so the checks below test which of the three is present.
            status = this.serviceStatus.GetServiceStatus();
            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|zjisten stav sluzby|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), status));
            bool unregistered = false;
            // Any result other than a clean "service does not exist" (Win32 error 1060) goes
            // through the version check. That covers an installed service in any state, and also a
            // failed query. For example, a Running service has Status set and no Win32Error, so it
            // enters this branch.
            if (!(status.UnExpectedException == null && status.Win32Error.HasValue && status.Win32Error.Value == 1060)) {
                Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|sluzbu je potreba ODregistrovat|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), status));
                
                unregistered = this.UnRegisterServiceIfNeeded();
                Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|zjisteni stavu sluzby po ODregistraci|{1}", ssIntf.DisplayName, DateTime.Now.ToString("o")));
            }
            // The service is registered if it was just uninstalled or never existed. The status is
            // read again afterwards, because the old 1060 result would otherwise make the block
            // below skip the start.
            if (unregistered || (status.UnExpectedException == null && status.Win32Error.HasValue && status.Win32Error.Value == 1060)) {
                Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|sluzbu je potreba registrovat|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), status));
                this.RegisterService();
                Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|zjisteni stavu sluzby po registraci|{1}", ssIntf.DisplayName, DateTime.Now.ToString("o")));
                status = this.serviceStatus.GetServiceStatus();
                Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|zjisten stav sluzby po registraci|{1}", ssIntf.DisplayName, DateTime.Now.ToString("o")));
            }
            // If the status still holds a Win32 error or an exception, the whole start block is
            // skipped and Start returns without throwing.
            if (status.UnExpectedException == null && !status.Win32Error.HasValue && status.Status.HasValue) {

                ServiceControllerStatus actualStatus = status.Status.Value;
                Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|podařilo se ziskat stav|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), actualStatus));

                // Pending states are waited out first. Once WaitForStatus returns, actualStatus is
                // set to the target state without querying the service again.
                if (actualStatus == ServiceControllerStatus.StopPending) {
                    Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|je potřeba počkat na stav Stopped|{1}", ssIntf.DisplayName, DateTime.Now.ToString("o")));
                    serviceStatus.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromMilliseconds(VALVIVEX_POSTGRES_WAIT_TIMEOUT));
                    actualStatus = ServiceControllerStatus.Stopped;
                    Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|služba je ve stavu Stopped|{1}", ssIntf.DisplayName, DateTime.Now.ToString("o")));
                } else if (actualStatus == ServiceControllerStatus.StartPending) {
                    Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|je potřeba počkat na stav Running|{1}", ssIntf.DisplayName, DateTime.Now.ToString("o")));
                    serviceStatus.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromMilliseconds(VALVIVEX_POSTGRES_WAIT_TIMEOUT));
                    actualStatus = ServiceControllerStatus.Running;
                    Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|služba je ve stavu Running|{1}", ssIntf.DisplayName, DateTime.Now.ToString("o")));
                }

                // Only a Stopped service is started here. Running goes straight to the final
                // check, and any other state, such as Paused, fails that check and throws.
                if (actualStatus == ServiceControllerStatus.Stopped) {
                    int i = 0;
                    // Because i++ is a postfix increment, the loop compares 0 through 4 against
                    // the limit, so the body runs at most five times and the trace shows passes 1
                    // to 5.
                    while (actualStatus != ServiceControllerStatus.Running && i++ < START_POSTGRES_SERVICE_MAX_RETRY_COUNT) {
                        Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|start service iterace|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), i));

                        try {
                            // On the first pass the state is Stopped. On later passes it is the
                            // state read back after a failure, so a service already StartPending
                            // is only waited for, and a Running one ends the loop.
                            if (actualStatus == ServiceControllerStatus.Stopped) {
                                Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|je potřeba spustit službu|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), i));

                                // The start command is assumed to move the service to
                                // StartPending. That state is set locally and not queried.
                                serviceStatus.Command(ServiceWrapper.ServiceCommand.Start);
                                Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|požadavek na spuštění služby byl odeslan do sc|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), i));
                                actualStatus = ServiceControllerStatus.StartPending;
                            }

                            if (actualStatus == ServiceControllerStatus.StartPending) {
                                Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|je potřeba počkat na stav Running|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), i));

                                serviceStatus.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromMilliseconds(VALVIVEX_POSTGRES_WAIT_TIMEOUT));
                                actualStatus = ServiceControllerStatus.Running;
                                Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|služba je ve stavu Running|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), i));
                            }
                        }
                        catch (Exception ex) {
                            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|Chyba při spouštění služby|{1}|{2}|{3}", ssIntf.DisplayName, DateTime.Now.ToString("o"), i, ex));
                            // WaitOne returns true once the token is signalled. In that case the
                            // state is not refreshed, and the loop moves straight on to its next
                            // pass until the pass count runs out.
                            if (!ct.WaitHandle.WaitOne(RETRY_START_POSTGRES_SERVICE_TIMEOUT_MS)) {
                                status = this.serviceStatus.GetServiceStatus();
                                // The failure is retried only if a real service state can be read.
                                // Otherwise the original start exception is rethrown below with
                                // its stack intact.
                                if (status.UnExpectedException == null && !status.Win32Error.HasValue && status.Status.HasValue) {
                                    actualStatus = status.Status.Value;
                                    Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|aktuální status před dalším pokusem|{1}|{2}|{3}", ssIntf.DisplayName, DateTime.Now.ToString("o"), actualStatus, i));

                                }
                                else {
                                    throw;
                                }
                            }
                        }
                    }                    
                }

                // This is reached when the passes run out, or when the service was in a state the
                // code does not start. The exception reports the last known state.
                if (actualStatus != ServiceControllerStatus.Running) {
                    throw new System.InvalidOperationException(string.Format("Selhalo spuštění služby postgres. Stávající stav služby je {0}", actualStatus));
                }
            }
            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|-Start|{1}", ssIntf.DisplayName, DateTime.Now.ToString("o")));
        }

        /// <summary>
        /// Stops this instance.
        /// </summary>
        public void Stop() {
            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|+Stop|{1}", ssIntf.DisplayName, DateTime.Now.ToString("o")));
            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|zjisteni stavu sluzby|{1}", ssIntf.DisplayName, DateTime.Now.ToString("o")));
            // Stop acts only when a real state can be read. A status holding an error or exception
            // makes Stop return quietly.
            ServiceStatus status = this.serviceStatus.GetServiceStatus();
            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|zjisten stav sluzby|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), status));

            if (status.UnExpectedException == null && !status.Win32Error.HasValue && status.Status.HasValue) {
                ServiceControllerStatus actualStatus = status.Status.Value;
                Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|podařilo se ziskat stav|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), actualStatus));
                if (actualStatus != ServiceControllerStatus.Stopped) {
                    // A Running service is sent Stop and then waited on as StopPending. A service
                    // already StopPending is only waited on. Other states, such as StartPending or
                    // Paused, are left as they are.
                    if (actualStatus == ServiceControllerStatus.Running) {
                        Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|je potřeba zastavit službu|{1}", ssIntf.DisplayName, DateTime.Now.ToString("o")));
                        serviceStatus.Command(ServiceWrapper.ServiceCommand.Stop);
                        Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|požadavek na zastavení služby byl odeslan do sc|{1}", ssIntf.DisplayName, DateTime.Now.ToString("o")));

                        actualStatus = ServiceControllerStatus.StopPending;
                    }

                    if (actualStatus == ServiceControllerStatus.StopPending) {
                        Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|je potřeba počkat na stav Stopped|{1}", ssIntf.DisplayName, DateTime.Now.ToString("o")));
                        serviceStatus.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromMilliseconds(VALVIVEX_POSTGRES_WAIT_TIMEOUT));
                        Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|služba je ve stavu Stopped|{1}", ssIntf.DisplayName, DateTime.Now.ToString("o")));
                    }
                }
            }
            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|-Stop|{1}", ssIntf.DisplayName, DateTime.Now.ToString("o")));
        }
        /// <summary>
        /// Creates the VALVIVEX server conf file.
        /// </summary>
        /// <param name="postgressDataPath">The postgress data path.</param>
        /// <param name="requestedConfParameters">The requested conf parameters.</param>
        static void CreateCgmserverConfFile(string postgressDataPath, Dictionary<string, string> requestedConfParameters) {
            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|+CreateCgmserverConfFile|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), postgressDataPath));
            
            // File.CreateText replaces any existing file, so after each call the file holds
            // exactly the given parameters, one per line. For example,
            // ("log_min_duration_statement", "1s") is written as log_min_duration_statement='1s'.
            var valvivexSqlConfFilename = Path.Combine(postgressDataPath, CGMSERVER_CONF_FILENAME);

            using (var valvivexSqlConfCreatingFactory = File.CreateText(valvivexSqlConfFilename)) {
                foreach (var configKeyValuePair in requestedConfParameters) {
                    var formatedConfLine = string.Format("{0}='{1}'", configKeyValuePair.Key, configKeyValuePair.Value);

                    valvivexSqlConfCreatingFactory.WriteLine(formatedConfLine);
                }
            }
            
            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|-CreateCgmserverConfFile|{1}", ssIntf.DisplayName, DateTime.Now.ToString("o")));
        }
        /// <summary>
        /// Generates the postgres parameters.
        /// </summary>
        /// <param name="logsDir">The logs dir.</param>
        /// <param name="logRotateDays">The log rotate days.</param>
        /// <returns>Dictionary&lt;System.String, System.String&gt;.</returns>
        static Dictionary<string, string> GeneratePostgresParameters(string logsDir, int logRotateDays, string port) {
            // Backslashes act as escapes inside quoted postgresql.conf values, so Windows paths
            // are written with forward slashes. For example, C:\data\logs becomes C:/data/logs.
            string logsDirFixed = logsDir.Replace(@"\", "/");
            // The rotation age gets a day unit. With MAX_PRESERVED_LOGFILE_AGE_DAYS of 10 this
            // gives "10d".
            string logRotationAgeFixed = string.Format("{0}d", logRotateDays);

            Dictionary<string, string> requestedConfParameters = new Dictionary<string, string>();
            requestedConfParameters.Add("log_directory", logsDirFixed);
            requestedConfParameters.Add("log_rotation_age", logRotationAgeFixed);
            requestedConfParameters.Add("log_min_messages", "info");
            requestedConfParameters.Add("log_min_error_statement", "info");
            requestedConfParameters.Add("log_min_duration_statement", "1s");
            requestedConfParameters.Add("log_hostname", "false");
            requestedConfParameters.Add("port", port);
            // The server listens only on the IPv4 loopback address, so only local clients can
            // connect.
            requestedConfParameters.Add("listen_addresses", "127.0.0.1");

            return requestedConfParameters;
        }
        /// <summary>
        /// Generates the postgresql conf include line.
        /// </summary>
        /// <returns>The include line.</returns>
        static string GeneratePostgresqlConfIncludeLine() {
            // Produces include 'cgmserver.conf'. PostgreSQL resolves a relative include against
            // the folder of the file that contains it, which is the data directory. The same
            // string is used both to detect and to append the line, so both stay in step.
            string lineForPatch = string.Format("include '{0}'", CGMSERVER_CONF_FILENAME);

            return lineForPatch;
        }
        /// <summary>
        /// Determines whether [is patch postgresql conf needed] [the specified postgresql conf path].
        /// </summary>
        /// <param name="postgresqlConfPath">The postgresql conf path.</param>
        /// <returns><c>true</c> if [is patch postgresql conf needed] [the specified postgresql conf path]; otherwise, <c>false</c>.</returns>
        static bool IsPatchPostgresqlConfNeeded(string postgresqlConfPath) {
            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|+IsPatchPostgresqlConfNeeded|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), postgresqlConfPath));
            bool result = true;
            // File.OpenText throws if postgresql.conf is missing, so this expects an existing
            // cluster.
            using (var postgresqlConfFactory = File.OpenText(postgresqlConfPath)) {
                string includeLine = GeneratePostgresqlConfIncludeLine();
                string line;
                while ((line = postgresqlConfFactory.ReadLine()) != null) {
                    // Each line is trimmed and compared to the include line, ignoring case.
                    // Reading stops at the first match. A line with a trailing comment or
                    // different quoting does not match, so the include would be appended again.
                    if (string.Compare(line.Trim(), includeLine, true) == 0) {
                        result = false;
                        break;
                    }
                }
            }
            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|-IsPatchPostgresqlConfNeeded|{1}|{2}|{3}", ssIntf.DisplayName, DateTime.Now.ToString("o"), postgresqlConfPath, result));
            return result;
        }

        /// <summary>
        /// Creates the database cluster if needed.
        /// </summary>
        /// <exception cref="System.ApplicationException"></exception>
        private void CreateDbClusterIfNeeded() {
            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|+CreateDbClusterIfNeeded|{1}", ssIntf.DisplayName, DateTime.Now.ToString("o")));

            var postgresExecFilename = this.directoryHelper.GetPostgresBinPath("initdb.exe");

            string postgressDataPath = this.GeneratePostgressDataPath();
            // The only test for an existing cluster is whether the data directory exists. If it
            // does, initdb is skipped whatever the directory contains.
            if (!Directory.Exists(postgressDataPath)) {
                // The temporary password file exists only for this block and is deleted after
                // initdb has exited.
                using (var tmpPwfile = new Pwfile(this.cgmserverPassword)) {
                    // The trailing backslash is trimmed because, in Windows argument parsing, a
                    // backslash before the closing quote would escape that quote. md5
                    // authentication is set for the "valvivex" superuser, and the password is read
                    // from the temporary file.
                    string cmdargs = @"-A md5 -D """ + postgressDataPath.TrimEnd('\\') + @""" --encoding=""UTF8"" --locale ""Czech, Czech Republic"" -U valvivex --pwfile=""" + tmpPwfile.FullPath + "\"";
                    var processInfo = new ProcessStartInfo(postgresExecFilename) {
                        CreateNoWindow = true,
                        UseShellExecute = false,
                        RedirectStandardError = true,
                        RedirectStandardOutput = true,
                        Arguments = cmdargs
                    };

                    Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|starting initdb|{1}|{2}|{3}", ssIntf.DisplayName, DateTime.Now.ToString("o"), processInfo.FileName, processInfo.Arguments));
                    var process = Process.Start(processInfo);
                    // Both output streams are read asynchronously before WaitForExit, so a full
                    // pipe cannot block initdb while this thread waits for it to exit.
                    var initdbStdErr = process.StandardError.ReadToEndAsync();
                    var initdbStdOut = process.StandardOutput.ReadToEndAsync();
                    Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|controller started - waiting for exit|{1}", ssIntf.DisplayName, DateTime.Now.ToString("o")));
                    process.WaitForExit();
                    Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|controller finished|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), process.ExitCode));
                    var errorMessage = new System.Text.StringBuilder();

                    Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|process output|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), errorMessage));

                    // The output streams are traced only when initdb fails, for diagnosis.
                    if (process.ExitCode != 0) {
                        Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|initdb FAILED|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), process.ExitCode));
                        Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|initdb StandardError|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), initdbStdErr.Result));
                        Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|initdb StandardOutput|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), initdbStdOut.Result));
                        // A nonzero initdb exit code aborts Start with an ApplicationException
                        // carrying that code. The service is then neither registered nor started.
                        throw new ApplicationException(string.Format("Selhalo vytvoření databázové clusteru. Error code:{0}", process.ExitCode));
                    }
                    else {
                        Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|initdb finished succesfuly|{1}", ssIntf.DisplayName, DateTime.Now.ToString("o")));
                    }
                }
            }
            // The configuration update runs on every call, for a new cluster and for an existing
            // one. It uses the root directory and the port given to the constructor.
            var postgresConfigModifyFactory = new PostgresConfigModifykator(this.directoryHelper.GetCgmserverRootDir(), this.port);
            postgresConfigModifyFactory.UpdatePostgresConfiguration(postgressDataPath);
        }

        /// <summary>
        /// Holds the superuser password in a temporary file for initdb's --pwfile option. It must
        /// be disposed, because the file is deleted only by Dispose.
        /// </summary>
        class Pwfile : IDisposable {
            private string fullPath;

            public Pwfile(string cgmserverPassword) {
                // Path.GetTempFileName creates an empty file with a unique name, and the password
                // is then written as its entire content.
                this.fullPath = Path.GetTempFileName();
                File.WriteAllText(this.fullPath, cgmserverPassword);
            }

            public void Dispose() {
                File.Delete(this.fullPath);
            }

            public string FullPath
            {
                get { return this.fullPath; }
            }
        }

        /// <summary>
        /// Generates the postgress data path.
        /// </summary>
        /// <returns>System.String.</returns>
        string GeneratePostgressDataPath() {
            // The data path from this method is used for initdb, for pg_ctl register and for the
            // configuration files.
            return directoryHelper.GetPostgresDataPath();
        }
        bool IsServiceRegistered() {
            bool isServiceRegistered = serviceStatus.IsServiceRegistered();
            return isServiceRegistered;
        }
        /// <summary>
        /// Patches the postgresql conf.
        /// </summary>
        /// <param name="postgresqlConfPath">The postgresql conf path.</param>
        static void PatchPostgresqlConf(string postgresqlConfPath) {
            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|+PatchPostgresqlConf|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), postgresqlConfPath));

            // The include line is appended at the end of the file. PostgreSQL applies later
            // settings over earlier ones, so the values in cgmserver.conf take precedence over the
            // same keys set earlier in postgresql.conf.
            using (var postgresqlConfPatchingFactory = File.AppendText(postgresqlConfPath)) {
                string lineForPatch = GeneratePostgresqlConfIncludeLine();

                postgresqlConfPatchingFactory.WriteLine(lineForPatch);
            }

            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|-PatchPostgresqlConf|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), postgresqlConfPath));
        }

        /// <summary>
        /// Patches the postgresql conf if needed.
        /// </summary>
        /// <param name="postgressDataPath">The postgress data path.</param>
        void PatchPostgresqlConfIfNeeded(string postgressDataPath) {
            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|+PatchPostgresqlConfIfNeeded|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), postgressDataPath));

            var postgresqlConfPath = Path.Combine(postgressDataPath, POSTGRESQL_CONF_FILENAME);

            // Reading the file first keeps the include line from being appended again on every
            // call.
            bool isPatchPostgresqlConfNeeded = IsPatchPostgresqlConfNeeded(postgresqlConfPath);
            if (isPatchPostgresqlConfNeeded) {
                PatchPostgresqlConf(postgresqlConfPath);
            }

            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|-PatchPostgresqlConfIfNeeded|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), postgressDataPath));
        }

        void RegisterService() {
            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|PatchPgPass saved|{1}", ssIntf.DisplayName, DateTime.Now.ToString("o")));
            var postgresExecFilename = this.directoryHelper.GetPostgresBinPath("pg_ctl.exe");
            string postgressDataPath = this.GeneratePostgressDataPath();
            // If pg_ctl.exe is not found, nothing is registered and no error is raised. Start then
            // reads status 1060 again and skips the start block.
            if (File.Exists(postgresExecFilename)) {
                // Registers a Windows service under the fixed name that runs the server on the
                // cluster's data directory.
                string cmdargs = string.Format(@"register -N {0} -D ""{1}""", "valvivex.postgres", postgressDataPath);
                var processInfo = new ProcessStartInfo(postgresExecFilename) {
                    CreateNoWindow = true,
                    UseShellExecute = false,
                    RedirectStandardError = true,
                    RedirectStandardOutput = true,
                    Arguments = cmdargs
                };

                Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|starting pg_ctl|{1}|{2}|{3}", ssIntf.DisplayName, DateTime.Now.ToString("o"), processInfo.FileName, processInfo.Arguments));
                var process = Process.Start(processInfo);
                Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|controller started - waiting for exit|{1}", ssIntf.DisplayName, DateTime.Now.ToString("o")));
                process.WaitForExit();
                Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|controller finished|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), process.ExitCode));
                var errorMessage = new System.Text.StringBuilder();

                Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|process output|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), errorMessage));

                // A nonzero pg_ctl exit code is raised as an ApplicationException, so Start stops
                // before it tries to start the service.
                if (process.ExitCode != 0) {
                    Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|pg_ctl FAILED|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), process.ExitCode));
                    throw new ApplicationException(string.Format("Selhalo spuštění databáze postgres. Error code:{0}", process.ExitCode));
                }
                else {
                    Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|pg_ctl finished succesfuly|{1}", ssIntf.DisplayName, DateTime.Now.ToString("o")));
                }
            }
        }

        bool UnRegisterServiceIfNeeded() {
            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|+UnRegisterServiceIfNeeded|{1}", ssIntf.DisplayName, DateTime.Now.ToString("o")));
            bool result;
            try {
                var postgresServiceVersion = directoryHelper.GetPgCtlExeVersion();
                var postgresClusterVersion = directoryHelper.GetDatabaseClusterVersion();
                // string.Equals is an ordinal, case-sensitive comparison. For example, pg_ctl "12"
                // against cluster "11" gives true and the service is uninstalled, while two equal
                // strings, or two nulls, give false.
                result = !string.Equals(postgresServiceVersion, postgresClusterVersion);
                Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|postgresServiceVersion,clusterVersion|{1}|{2}|{3}|{4}", ssIntf.DisplayName, DateTime.Now.ToString("o"), postgresServiceVersion, postgresClusterVersion, result));
                if (result) {
                    // ServiceInstaller.Uninstall removes the service by name and writes its log to
                    // the given file. The null argument means no saved install state is passed.
                    ServiceInstaller installer = new ServiceInstaller();
                    string logFile = directoryHelper.GetLogFileName("valvivex.postgres-uninstall.log");
                    System.Configuration.Install.InstallContext ctx
                        = new System.Configuration.Install.InstallContext(logFile, null);
                    installer.Context = ctx;
                    installer.ServiceName = "valvivex.postgres";
                    installer.Uninstall(null);
                    Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|uninstall done|{1}", ssIntf.DisplayName, DateTime.Now.ToString("o")));
                }

            }
            catch (Exception ex) {
                // This trace line is written whatever the switch says. Any failure, including
                // failure to read either version, returns false, so Start does not re-register and
                // goes on with the status it already read.
                Trace.WriteLine(ex.ToString());
                result = false;
                Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|-UnRegisterServiceIfNeeded.EX|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), result));
            }
            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|-UnRegisterServiceIfNeeded|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), result));
            return result;
        }
        /// <summary>
        /// Updates the postgres configuration.
        /// </summary>
        /// <param name="postgressDataPath">The postgress data path.</param>
        void UpdatePostgresConfiguration(string postgressDataPath) {
            string logsDir = directoryHelper.GetLogsDir();
            int logRotateDays = PostgresControlService.MAX_PRESERVED_LOGFILE_AGE_DAYS;

            Dictionary<string, string> requestedConfParameters
                = GeneratePostgresParameters(logsDir, logRotateDays, port);
            // cgmserver.conf is written before the include line is checked, so postgresql.conf
            // never points at a file that has not been created yet.
            CreateCgmserverConfFile(postgressDataPath, requestedConfParameters);

            PatchPostgresqlConfIfNeeded(postgressDataPath);
        }
    }
}
