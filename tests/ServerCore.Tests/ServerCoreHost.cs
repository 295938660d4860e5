using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Reflection;
using System.ServiceModel;
using System.ServiceProcess;
using System.Text;
using valvivex.servercore;
using Xunit;

namespace ServerCore.Tests
{
    /// <summary>
    /// The server core as the service starts it: AuthService.OnStart in this process, its root in a
    /// temp folder, over a throwaway PostgreSQL cluster (scripts/postgres.sh) on the port that
    /// App.config sets.
    /// </summary>
    public sealed class ServerCoreHost : IDisposable
    {
        public const string AuthUrl = "http://127.0.0.1:12385/servercore/Auth";
        public const string G2Url = "http://127.0.0.1:12385/servercore/G2";
        public const string UpgradeUrl = "http://127.0.0.1:12385/upgrade";

        public readonly string Root;
        public readonly int Port;
        private readonly string repoDir;

        /// <summary>The repository's root folder.</summary>
        public string RepoDir => repoDir;
        private readonly string pgData;
        private readonly AuthService service;

        public ServerCoreHost()
        {
            repoDir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(repoDir, "Backend.sln")))
                repoDir = Path.GetDirectoryName(repoDir.TrimEnd('/'));
            Root = ConfigurationManager.AppSettings["ValvivexServerRootDir"];
            pgData = Path.Combine(Path.GetDirectoryName(Root), "pgdata");
            Port = int.Parse(ConfigurationManager.AppSettings["PostgresPort"]);
            if (Directory.Exists(Path.GetDirectoryName(Root)))
            {
                Postgres("stop");
                Directory.Delete(Path.GetDirectoryName(Root), true);
            }
            foreach (var dir in new[] { "bin", "logs", "temp", Path.Combine("data", "core"), Path.Combine("data", "clickbox", "config") })
                Directory.CreateDirectory(Path.Combine(Root, dir));
            Assert.Equal(0, Run(Path.Combine(repoDir, "stubs", "PgChkpass", "install.sh"), ""));
            Assert.Equal(0, Postgres("start"));

            // The service logs into "logs" two folders above its assembly, which an installation has.
            var exeDir = Path.GetDirectoryName(typeof(AuthService).Assembly.Location);
            Directory.CreateDirectory(Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(exeDir)), "logs"));
            service = new AuthService();
            typeof(ServiceBase).GetMethod("OnStart", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(service, new object[] { new string[0] });
        }

        public IAuth Auth()
        {
            var factory = new ChannelFactory<IAuth>(new BasicHttpBinding { MaxReceivedMessageSize = 1 << 24 }, AuthUrl);
            return factory.CreateChannel();
        }

        /// <summary>POST or GET (body null) on a REST endpoint: status and body.</summary>
        public static Tuple<HttpStatusCode, string> Http(string url, string body, string contentType = "application/json", string basicUser = null)
        {
            var request = (HttpWebRequest)WebRequest.Create(url);
            request.Proxy = null;
            if (basicUser != null)
                request.Headers["Authorization"] = "Basic " + Convert.ToBase64String(Encoding.ASCII.GetBytes(basicUser + ":x"));
            if (body != null)
            {
                request.Method = "POST";
                request.ContentType = contentType;
                var bytes = Encoding.UTF8.GetBytes(body);
                using (var s = request.GetRequestStream())
                    s.Write(bytes, 0, bytes.Length);
            }
            HttpWebResponse response;
            try
            {
                response = (HttpWebResponse)request.GetResponse();
            }
            catch (WebException e) when (e.Response != null)
            {
                response = (HttpWebResponse)e.Response;
            }
            using (response)
            using (var reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                return Tuple.Create(response.StatusCode, reader.ReadToEnd());
        }

        public void Dispose()
        {
            try
            {
                typeof(ServiceBase).GetMethod("OnStop", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(service, null);
            }
            finally
            {
                Postgres("stop");
            }
        }

        /// <summary>The project's own scripts: the cluster on the set port, the chkpass stand-in.</summary>
        private int Postgres(string command)
        {
            return Run(Path.Combine(repoDir, "scripts", "postgres.sh"), string.Format("{0} \"{1}\"", command, pgData));
        }

        private int Run(string script, string args)
        {
            var start = new ProcessStartInfo("bash", string.Format("\"{0}\" {1}", script, args)) { UseShellExecute = false };
            start.EnvironmentVariables["PG_PORT"] = Port.ToString();
            using (var p = Process.Start(start))
            {
                p.WaitForExit();
                return p.ExitCode;
            }
        }
    }

    [CollectionDefinition("host")]
    public class HostCollection : ICollectionFixture<ServerCoreHost>
    {
    }
}
