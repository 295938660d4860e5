using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Newtonsoft.Json.Linq;
using valvivex.clickbox;
using Xunit;

namespace Clickbox.Tests
{
    /// <summary>
    /// The clickbox routes of the vendor-server stand-in on https://127.0.0.1:(free port), with a
    /// certificate for that port trusted by this user (see MakeCertificate), and the library's ComStarter initialised against it as a host does.
    /// </summary>
    public sealed class ClickboxServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly VendorServer.ClickboxRoutes routes = new VendorServer.ClickboxRoutes();

        public int Port { get; }
        public ComStarter Starter { get; }

        /// <summary>A call (its name after /clickbox/) this server refuses with 400 and <see cref="Refusal"/> while set.</summary>
        public string RefusedCall { get; set; }
        public const string Refusal = "Změnu tarifu server odmítl.";

        public ClickboxServer()
        {
            Port = FreePort();
            MakeCertificate(Port);
            listener.Prefixes.Add("https://127.0.0.1:" + Port + "/");
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
            Starter = new ComStarter();
            ComStarter.ShowErrorRequested = true;
            Starter.Init("<initializeDoc><AisDbid>" + Guid.NewGuid() + "</AisDbid><NetType>1</NetType><ServerName>127.0.0.1</ServerName>"
                + "<ServerPort>" + Port + "</ServerPort><aisDb><aisType>amicus</aisType><aisUrl>https://127.0.0.1/ais</aisUrl></aisDb></initializeDoc>");
        }

        public static string User => "<user><serverID>1</serverID><timeout>20000</timeout></user>";

        /// <summary>An institution registered through the server's own registration call (the test's arrangement).</summary>
        public (string Uid, string Key) Register(string ico, string email, string sapid = null)
        {
            var body = new JObject { ["ico"] = ico, ["organisationname"] = "Ordinace " + ico, ["email"] = email, ["city"] = "Brno", ["tarif"] = 1 };
            if (sapid != null) body["sapid"] = sapid;
            var started = Call("POST", "institution-register-async", body);
            string job = (string)started["uid"];
            Call("GET", "institution-register-async?uid=" + job, null);
            var result = Call("GET", "institution-register-async?uid=" + job, null);
            return ((string)result["vxinstitutionuid"], (string)result["institutionkey"]);
        }

        private JObject Call(string method, string path, JObject body)
        {
            using (var client = new WebClient())
            {
                client.Headers[HttpRequestHeader.Authorization] = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes("test:test"));
                client.Headers[HttpRequestHeader.ContentType] = "application/json";
                string url = "https://127.0.0.1:" + Port + "/clickbox/" + path;
                return JObject.Parse(method == "GET" ? client.DownloadString(url) : client.UploadString(url, body.ToString()));
            }
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch { return; }
                ThreadPool.QueueUserWorkItem(_ =>
                {
                    string path = context.Request.Url.AbsolutePath;
                    try
                    {
                        if (RefusedCall != null && path == routes.Prefix + RefusedCall)
                        {
                            new StreamReader(context.Request.InputStream).ReadToEnd();
                            VendorServer.ClickboxRoutes.Error(context, 400, Refusal);
                        }
                        else if (!path.StartsWith(routes.Prefix) || !routes.Handle(context, path.Substring(routes.Prefix.Length)))
                        {
                            context.Response.StatusCode = 404;
                            context.Response.Close();
                        }
                    }
                    catch
                    {
                        context.Response.StatusCode = 500;
                        context.Response.Close();
                    }
                });
            }
        }

        private static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        /// <summary>
        /// One certificate for the tests, made once under its own subject, copied to the port
        /// (where Mono's HttpListener looks for it) and put among this user's trusted roots (Mono's
        /// new-certs/Trust, file named by the subject hash) beside the others there.
        /// </summary>
        private static void MakeCertificate(int port)
        {
            string config = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
            if (string.IsNullOrEmpty(config)) config = Path.Combine(Environment.GetEnvironmentVariable("HOME"), ".config");
            string dir = Path.Combine(config, ".mono", "httplistener");
            string trust = Path.Combine(config, ".mono", "new-certs", "Trust");
            string pem = Path.Combine(dir, "clickbox-tests.pem"), cer = Path.Combine(dir, "clickbox-tests.cer"), pvk = Path.Combine(dir, "clickbox-tests.pvk");
            Directory.CreateDirectory(dir);
            Directory.CreateDirectory(trust);
            if (!File.Exists(pem) || !File.Exists(cer) || !File.Exists(pvk))
            {
                string key = Path.Combine(dir, "clickbox-tests.key");
                // Mono pads the key's numbers to full length and then loads no key whose private exponent or
                // CRT value starts with a 00 byte: a new key while one is shorter (hex digits).
                do Run("openssl", "genrsa -traditional -out \"" + key + "\" 2048");
                while (Regex.IsMatch(Run("openssl", "asn1parse -in \"" + key + "\""), "INTEGER +:(.{256})*.{7,255}$", RegexOptions.Multiline));
                Run("openssl", "req -x509 -key \"" + key + "\" -sha256 -days 3650 -subj \"/CN=127.0.0.1/O=Clickbox tests\" -addext \"subjectAltName=IP:127.0.0.1\" "
                    + "-addext \"basicConstraints=critical,CA:TRUE\" -addext \"keyUsage=critical,digitalSignature,keyEncipherment,keyCertSign\" "
                    + "-addext \"extendedKeyUsage=serverAuth\" -out \"" + pem + "\"");
                Run("openssl", "rsa -in \"" + key + "\" -outform PVK -pvk-none -out \"" + pvk + "\"");
                Run("openssl", "x509 -in \"" + pem + "\" -outform DER -out \"" + cer + "\"");
                File.Delete(key);
            }
            File.Copy(cer, Path.Combine(dir, port + ".cer"), true);
            File.Copy(pvk, Path.Combine(dir, port + ".pvk"), true);
            string hash = Run("openssl", "x509 -in \"" + pem + "\" -noout -subject_hash").Trim();
            File.Copy(pem, Path.Combine(trust, hash + ".0"), true);
        }

        internal static string Run(string file, string arguments)
        {
            var start = new ProcessStartInfo(file, arguments) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            using (var process = Process.Start(start))
            {
                string output = process.StandardOutput.ReadToEnd();
                process.StandardError.ReadToEnd();
                process.WaitForExit();
                if (process.ExitCode != 0) throw new InvalidOperationException(file + " " + arguments + " failed");
                return output;
            }
        }

        public void Dispose()
        {
            Starter.Dispose();
            listener.Close();
            string dir = Path.GetDirectoryName(Path.Combine(Environment.GetEnvironmentVariable("XDG_CONFIG_HOME") ?? Path.Combine(Environment.GetEnvironmentVariable("HOME"), ".config"), ".mono", "httplistener", "x"));
            File.Delete(Path.Combine(dir, Port + ".cer"));
            File.Delete(Path.Combine(dir, Port + ".pvk"));
        }
    }

    [CollectionDefinition("clickbox")]
    public class ClickboxCollection : ICollectionFixture<ClickboxServer>
    {
    }
}
