using System;
using System.Collections.Specialized;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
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
    /// temp folder, over the PostgreSQL on 127.0.0.1:12379 (the one already running there, or a
    /// throwaway cluster made by scripts/postgres.sh and stopped afterwards).
    /// </summary>
    public sealed class ServerCoreHost : IDisposable
    {
        public const string AuthUrl = "http://127.0.0.1:12385/servercore/Auth";
        public const string G2Url = "http://127.0.0.1:12385/servercore/G2";
        public const string UpgradeUrl = "http://127.0.0.1:12385/upgrade";

        public readonly string Root;
        private readonly string repoDir;
        private readonly string pgData;
        private readonly AuthService service;

        public ServerCoreHost()
        {
            repoDir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(repoDir, "Backend.sln")))
                repoDir = Path.GetDirectoryName(repoDir.TrimEnd('/'));
            Root = Path.Combine(Path.GetTempPath(), "servercore-" + Guid.NewGuid().ToString("N"));
            foreach (var dir in new[] { "bin", "logs", "temp", Path.Combine("data", "core") })
                Directory.CreateDirectory(Path.Combine(Root, dir));
            SetAppSetting("ValvivexServerRootDir", Root);
            SetAppSetting("PostgresBinDir", "/usr/lib/postgresql/15/bin");
            SetAppSetting("RestarterDisabled", "1");

            if (!PortOpen(12379))
            {
                pgData = Path.Combine(Path.GetTempPath(), "servercore-pg-" + Guid.NewGuid().ToString("N"));
                Run("bash", string.Format("\"{0}\" start \"{1}\"", Path.Combine(repoDir, "scripts", "postgres.sh"), pgData));
            }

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
            typeof(ServiceBase).GetMethod("OnStop", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(service, null);
            if (pgData != null)
            {
                Run("bash", string.Format("\"{0}\" stop \"{1}\"", Path.Combine(repoDir, "scripts", "postgres.sh"), pgData));
                Directory.Delete(pgData, true);
            }
            try { Directory.Delete(Root, true); } catch (IOException) { }
        }

        private static void SetAppSetting(string key, string value)
        {
            NameValueCollection settings = ConfigurationManager.AppSettings;
            typeof(NameObjectCollectionBase).GetProperty("IsReadOnly", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(settings, false);
            settings[key] = value;
        }

        private static bool PortOpen(int port)
        {
            try
            {
                using (var client = new TcpClient())
                {
                    client.Connect(IPAddress.Loopback, port);
                    return true;
                }
            }
            catch (SocketException)
            {
                return false;
            }
        }

        private static void Run(string file, string args)
        {
            using (var p = Process.Start(new ProcessStartInfo(file, args) { UseShellExecute = false }))
            {
                p.WaitForExit();
                Assert.Equal(0, p.ExitCode);
            }
        }
    }

    [CollectionDefinition("host")]
    public class HostCollection : ICollectionFixture<ServerCoreHost>
    {
    }
}
