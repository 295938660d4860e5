using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;

namespace PostgresSchemaUpgrade.Services
{
    /// <summary>
    /// The folders of a server installation: PostgreSQL binaries in bin\pgsql\bin, the cluster in
    /// data\pgsql, logs and temp. The app setting "PostgresBinDir" names another folder for the
    /// binaries (e.g. /usr/lib/postgresql/15/bin); there a name without ".exe" is used when the
    /// ".exe" file is absent.
    /// </summary>
    public class DirectoryHelper
    {
        public const string POSTGRES_BIN_DIR_SETTING = "PostgresBinDir";

        private readonly string cgmserverRootDir;

        public DirectoryHelper(string cgmserverRootDir)
        {
            this.cgmserverRootDir = cgmserverRootDir;
        }

        public string GetCgmserverRootDir()
        {
            return cgmserverRootDir;
        }

        public string GetPostgresBinPath(string exeName)
        {
            var binDir = ConfigurationManager.AppSettings[POSTGRES_BIN_DIR_SETTING];
            if (string.IsNullOrEmpty(binDir))
                return Path.Combine(cgmserverRootDir, "bin", "pgsql", "bin", exeName);

            var path = Path.Combine(binDir, exeName);
            var withoutExe = Path.Combine(binDir, Path.GetFileNameWithoutExtension(exeName));
            return !File.Exists(path) && File.Exists(withoutExe) ? withoutExe : path;
        }

        /// <summary>
        /// Created when missing, so it can serve as a working folder at once.
        /// </summary>
        public string GetTempDir()
        {
            var dir = Path.Combine(cgmserverRootDir, "temp");
            Directory.CreateDirectory(dir);
            return dir;
        }

        public string GetPostgresDataPath()
        {
            return Path.Combine(cgmserverRootDir, "data", "pgsql");
        }

        public string GetLogsDir()
        {
            return Path.Combine(cgmserverRootDir, "logs");
        }

        public string GetLogFileName(string fileName)
        {
            return Path.Combine(GetLogsDir(), fileName);
        }

        /// <summary>
        /// The version of pg_ctl in the form PG_VERSION holds: the major number from 10 on
        /// ("15"), major.minor before ("9.6").
        /// </summary>
        public string GetPgCtlExeVersion()
        {
            var startInfo = new ProcessStartInfo(GetPostgresBinPath("pg_ctl.exe"), "--version")
            {
                UseShellExecute = false,
                CreateNoWindow = true,
                RedirectStandardOutput = true
            };
            string output;
            using (var process = Process.Start(startInfo))
            {
                output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
            }

            var match = Regex.Match(output, @"(\d+)\.(\d+)");
            if (!match.Success)
                return null;
            var major = int.Parse(match.Groups[1].Value);
            return major >= 10 ? match.Groups[1].Value : match.Value;
        }

        public string GetDatabaseClusterVersion()
        {
            var pgVersion = Path.Combine(GetPostgresDataPath(), "PG_VERSION");
            return File.Exists(pgVersion) ? File.ReadAllText(pgVersion).Trim() : null;
        }
    }
}
