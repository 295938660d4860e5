/*
 * Prepares PostgreSQL configuration for the installation rooted at the given path.
 * UpdatePostgresConfiguration writes a fixed set of logging, port and listen settings into
 * cgmserver.conf in the data directory, replacing any earlier copy. It then appends an include of
 * that file to postgresql.conf unless a matching include line is already there, so repeated calls
 * leave a single include. RegisterService registers a Windows service for the data directory with
 * pg_ctl.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;
using System.ServiceProcess;


namespace valvivex.servercorelib
{
    public class PostgresConfigModifykator
    {
        /// <summary>
        /// The value "1" enables the switch by default; every trace line in this class depends on
        /// it.
        /// </summary>
        private static System.Diagnostics.BooleanSwitch ssIntf = new System.Diagnostics.BooleanSwitch(typeof(PostgresConfigModifykator).Name.ToLowerInvariant(), "Protokoluje rozhranni " + typeof(PostgresConfigModifykator).ToString(), "1");

        private const string VALVIVEX_POSTGRES_SERVICE_NAME = "valvivex.postgres";
        private const string CGMSERVER_CONF_FILENAME = "cgmserver.conf";
        private const int VALVIVEX_POSTGRES_WAIT_STARTPENDING_TIMEOUT_MS = 3000;
        private const int VALVIVEX_POSTGRES_WAIT_TIMEOUT = 120000;
        private const int MAX_PRESERVED_LOGFILE_AGE_DAYS = 7;
        private const string POSTGRESQL_CONF_FILENAME = "postgresql.conf";
        private const int RETRY_START_POSTGRES_SERVICE_TIMEOUT_MS = 300;
        private const int START_POSTGRES_SERVICE_MAX_RETRY_COUNT = 5;
        /// <summary>
        /// Installation root; the logs and data\pgsql paths are built beneath it.
        /// </summary>
        private string cgmserverpath;
        /// <summary>
        /// The port is kept as text and written verbatim into cgmserver.conf.
        /// </summary>
        private string port;

        /// <summary>
        /// Only stores the arguments; no file is touched until UpdatePostgresConfiguration runs.
        /// </summary>
        public PostgresConfigModifykator(string cgmserverPath, string postgresPort)
        {
            Trace.WriteLineIf(ssIntf.Enabled, String.Format("[{0}]|+PostgresControl|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), cgmserverPath));

            cgmserverpath = cgmserverPath;
            port = postgresPort;

            Trace.WriteLineIf(ssIntf.Enabled, String.Format("[{0}]|-PostgresControl|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), cgmserverPath));
        }

        /// <summary>
        /// postgressDataPath must contain postgresql.conf. Otherwise File.OpenText in
        /// IsPatchPostgresqlConfNeeded throws FileNotFoundException after cgmserver.conf has
        /// already been written. The new settings apply only when PostgreSQL next reads its
        /// configuration.
        /// </summary>
        public void UpdatePostgresConfiguration(string postgressDataPath)
        {
            string logsDir = Path.Combine(cgmserverpath, "logs");
            int logRotateDays = MAX_PRESERVED_LOGFILE_AGE_DAYS;
            // Example: a root of D:\srv gives log_directory 'D:/srv/logs' and log_rotation_age
            // '7d'.
            var requestedConfParameters = GeneratePostgresParameters(logsDir, logRotateDays, port);
            CreateCgmserverConfFile(postgressDataPath, requestedConfParameters);
            PatchPostgresqlConfIfNeeded(postgressDataPath);

        }

        /// <summary>
        /// File.CreateText truncates an existing file, so cgmserver.conf always holds exactly the
        /// current parameters, one key='value' line each.
        /// </summary>
        private static void CreateCgmserverConfFile(string postgressDataPath, Dictionary<string, string> requestedConfParameters)
        {
            Trace.WriteLineIf(ssIntf.Enabled, String.Format("[{0}]|+CreateCgmserverConfFile|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), postgressDataPath));
            string filePath = Path.Combine(postgressDataPath, CGMSERVER_CONF_FILENAME);
            using (StreamWriter sw = File.CreateText(filePath))
            {
                foreach (var kvp in requestedConfParameters)
                {
                    sw.WriteLine(String.Format("{0}='{1}'", kvp.Key, kvp.Value));
                }
            }
            Trace.WriteLineIf(ssIntf.Enabled, String.Format("[{0}]|-CreateCgmserverConfFile|{1}", ssIntf.DisplayName, DateTime.Now.ToString("o")));
        }

        /// <summary>
        /// Backslashes become forward slashes, so the Windows path written into the quoted value
        /// contains no backslash. Dictionary.Add throws on a repeated key, so each parameter may
        /// appear only once.
        /// </summary>
        private static Dictionary<string, string> GeneratePostgresParameters(string logsDir, int logRotateDays, string port)
        {
            var logDirectory = logsDir.Replace(@"\", "/");
            var logRotationAge = String.Format("{0}d", logRotateDays);
            Dictionary<string, string> requestedConfParameters =
                new Dictionary<string, string>();
            requestedConfParameters.Add("log_directory", logDirectory);
            requestedConfParameters.Add("log_rotation_age", logRotationAge);
            requestedConfParameters.Add("log_min_messages", "info");
            requestedConfParameters.Add("log_min_error_statement", "info");
            requestedConfParameters.Add("log_min_duration_statement", "1s");
            requestedConfParameters.Add("log_hostname", "off");
            requestedConfParameters.Add("port", port);
            requestedConfParameters.Add("listen_addresses", "127.0.0.1");
            requestedConfParameters.Add("logging_collector", "on");
            // PostgreSQL expands the % escapes from each log file's creation time, so rotated
            // files get distinct names, and with log_rotation_age a new file starts at least every
            // seven days.
            requestedConfParameters.Add("log_filename", @"postgresql-%Y-%m-%d_%H%M%S.log");
            requestedConfParameters.Add("log_line_prefix", "%m %c %l %x %v %u %a %d %p %i %e ");
            requestedConfParameters.Add("log_error_verbosity", "default");
            requestedConfParameters.Add("log_destination", "stderr");
            return requestedConfParameters;
        }

        /// <summary>
        /// Produces include 'cgmserver.conf'. PostgreSQL resolves the relative name against the
        /// directory of postgresql.conf, and because the line is appended at the end, its settings
        /// override earlier ones.
        /// </summary>
        private static string GeneratePostgresqlConfIncludeLine()
        {
            string includeLine = String.Format("include '{0}'", CGMSERVER_CONF_FILENAME);
            return includeLine;
        }

        /// <summary>
        /// Returns false only when some line, after trimming, equals the include line ignoring
        /// case. An empty file, or an include written differently (other inner spacing, a trailing
        /// comment, double quotes), gives true and leads to another include being appended.
        /// </summary>
        private static bool IsPatchPostgresqlConfNeeded(string postgresqlConfPath)
        {
            Trace.WriteLineIf(ssIntf.Enabled, String.Format("[{0}]|+IsPatchPostgresqlConfNeeded|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), postgresqlConfPath));
            var result = true;
            using (StreamReader sr = File.OpenText(postgresqlConfPath))
            {
                string includeLine = GeneratePostgresqlConfIncludeLine();
                string line;
                while ((line = sr.ReadLine()) != null)
                {
                    if (string.Compare(line.Trim(), includeLine, true) == 0)
                    {
                        result = false;
                        break;
                    }
                }
            };
            Trace.WriteLineIf(ssIntf.Enabled, String.Format("[{0}]|-IsPatchPostgresqlConfNeeded|{1}|{2}|{3}", ssIntf.DisplayName, DateTime.Now.ToString("o"), postgresqlConfPath, result));
            return result;
        }

        private String GeneratePostgressDataPath()
        {
            String cgmdataPath = Path.Combine(cgmserverpath, "data");
            String postgressDataPath = Path.Combine(cgmdataPath, "pgsql");
            return postgressDataPath;
        }

        /// <summary>
        /// Appends without reading the file first, so callers must check beforehand, as
        /// PatchPostgresqlConfIfNeeded does.
        /// </summary>
        private void PatchPostgresqlConf(string postgresqlConfPath)
        {
            Trace.WriteLineIf(ssIntf.Enabled, String.Format("[{0}]|+PatchPostgresqlConf|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), postgresqlConfPath));
            using (StreamWriter sw = File.AppendText(postgresqlConfPath))
            {
                string includeLine = GeneratePostgresqlConfIncludeLine();
                sw.WriteLine(includeLine);
            };
            Trace.WriteLineIf(ssIntf.Enabled, String.Format("[{0}]|-PatchPostgresqlConf|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), postgresqlConfPath));
        }

        private void PatchPostgresqlConfIfNeeded(string postgressDataPath)
        {
            Trace.WriteLineIf(ssIntf.Enabled, String.Format("[{0}]|+PatchPostgresqlConfIfNeeded|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), postgressDataPath));
            String postgresqlConfPath = Path.Combine(postgressDataPath, POSTGRESQL_CONF_FILENAME);
            bool IsPatchPostgresqlNeeded = IsPatchPostgresqlConfNeeded(postgresqlConfPath);
            if (IsPatchPostgresqlNeeded)
            {
                PatchPostgresqlConf(postgresqlConfPath);
            }
            Trace.WriteLineIf(ssIntf.Enabled, String.Format("[{0}]|-PatchPostgresqlConfIfNeeded|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), postgressDataPath));
        }

        /// <summary>
        /// Runs pg_ctl register with the service name valvivex.postgres and the data\pgsql path
        /// from GeneratePostgressDataPath. A non-zero exit code raises ApplicationException; when
        /// pg_ctl.exe is absent, the method returns without doing anything.
        /// </summary>
        private void RegisterService()
        {
            Trace.WriteLineIf(ssIntf.Enabled, String.Format("[{0}]|PatchPgPass saved|{1}", ssIntf.DisplayName, DateTime.Now.ToString("o")));
            // pg_ctl is looked for under bin\pgsql\bin of the installation root.
            string pgctlfilename = Path.Combine(this.cgmserverpath, @"bin\pgsql\bin\pg_ctl.exe");
            string postgressDataPath = GeneratePostgressDataPath();
            if (File.Exists(pgctlfilename))
            {
                // The double quotes around the data path keep a path containing spaces as one
                // argument.
                String regserviceparameters = String.Format(@"register -N {0} -D ""{1}""", VALVIVEX_POSTGRES_SERVICE_NAME, postgressDataPath);
                System.Diagnostics.ProcessStartInfo pgctl = new System.Diagnostics.ProcessStartInfo(pgctlfilename);
                pgctl.CreateNoWindow = true;
                pgctl.UseShellExecute = false;
                pgctl.RedirectStandardError = true;
                pgctl.RedirectStandardOutput = true;
                pgctl.UseShellExecute = false;
                pgctl.Arguments = regserviceparameters;
                Trace.WriteLineIf(ssIntf.Enabled, String.Format("[{0}]|starting pg_ctl|{1}|{2}|{3}", ssIntf.DisplayName, DateTime.Now.ToString("o"), pgctl.FileName, pgctl.Arguments));
                Process process = System.Diagnostics.Process.Start(pgctl);
                Trace.WriteLineIf(ssIntf.Enabled, String.Format("[{0}]|controller started - waiting for exit|{1}", ssIntf.DisplayName, DateTime.Now.ToString("o")));
                // Blocks until pg_ctl exits; only its exit code decides the outcome below.
                process.WaitForExit();
                Trace.WriteLineIf(ssIntf.Enabled, String.Format("[{0}]|controller finished|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), process.ExitCode));
                System.Text.StringBuilder reat = new System.Text.StringBuilder();

                Trace.WriteLineIf(ssIntf.Enabled, String.Format("[{0}]|process output|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), reat));


                if (process.ExitCode == 0)
                {
                    Trace.WriteLineIf(ssIntf.Enabled, String.Format("[{0}]|pg_ctl finished succesfuly|{1}", ssIntf.DisplayName, DateTime.Now.ToString("o")));
                    return;
                }
                else
                {
                    Trace.WriteLineIf(ssIntf.Enabled, String.Format("[{0}]|pg_ctl FAILED|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), process.ExitCode));
                    throw new ApplicationException(String.Format("Selhalo spuštění databáze postgres. Error code:{0}", process.ExitCode));
                }
            }
        }

        
    }
}
