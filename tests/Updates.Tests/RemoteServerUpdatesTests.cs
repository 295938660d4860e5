using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using valvivex.update;
using Xunit;

namespace Updates.Tests
{
    /// <summary>
    /// Server packages installed from a client: UpgradeTool asks the server for them and shows the
    /// install progress screen (progressbarServerupdates.Form1), which polls the install log. The
    /// test plays the server's upgrade service and its web folder over https on a free port.
    /// </summary>
    public class RemoteServerUpdatesTests
    {
        private const string LOG = "=== Verbose logging started: 1.1.2020 ===\r\n[12:00:01:000]: Doing action: InstallFiles\r\n=== Verbose logging stopped: 1.1.2020 ===\r\n";

        private class FakeServer : IDisposable
        {
            public readonly HttpListener Listener = new HttpListener();
            public string Base;
            public int Installs, Cleans;
            public string Report = "0\r\nHotovo";
            public string Log = LOG;
            private readonly string certDir;
            private readonly int port;

            public FakeServer()
            {
                port = Packages.FreePort();
                Base = string.Format("https://127.0.0.1:{0}/", port);
                certDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), ".mono", "httplistener");
                Directory.CreateDirectory(certDir);
                // Mono loads no key whose private exponent or CRT value starts with a 00 byte: a new key while one
                // does (makecert keeps a key file it finds). The key file holds them little-endian: DP, DQ and
                // InverseQ end 3, 4 and 5 half-moduli after the modulus (which starts at 44), D ends the file.
                byte[] key;
                do
                {
                    File.Delete(Path.Combine(certDir, port + ".pvk"));
                    Process.Start(new ProcessStartInfo("makecert", string.Format("-r -n CN=127.0.0.1 -sv \"{0}/{1}.pvk\" \"{0}/{1}.cer\"", certDir, port))
                        { UseShellExecute = false, RedirectStandardOutput = true }).WaitForExit();
                    key = File.ReadAllBytes(Path.Combine(certDir, port + ".pvk"));
                }
                while (new[] { 3, 4, 5 }.Select(k => 44 + BitConverter.ToInt32(key, 36) / 16 * (2 + k)).Append(key.Length).Any(end => key[end - 1] == 0));
                Listener.Prefixes.Add(Base);
                Listener.Start();
                new Thread(Serve) { IsBackground = true }.Start();
            }

            private void Serve()
            {
                while (Listener.IsListening)
                {
                    HttpListenerContext c;
                    try { c = Listener.GetContext(); } catch { return; }
                    string path = c.Request.Url.AbsolutePath;
                    byte[] body = new byte[0];
                    if (path == "/upgrade/GetServerUpdates")
                        body = Encoding.UTF8.GetBytes("<ServerPartUpdates><updateInfo><hotfixInfo description=\"serverfix\" revision=\"{R1}\" location=\"https://u/p/s.mxx\"/></updateInfo></ServerPartUpdates>");
                    else if (path == "/upgrade/InstallServerUpdate")
                    {
                        Installs++;
                        body = Encoding.UTF8.GetBytes(string.Format("<serverStatusInfo installInfo=\"CanRun\" installLogUrl=\"{0}logs/R1.log\" reportFileUrl=\"{0}logs/reports/R1.txt\"/>", Base));
                    }
                    else if (path == "/upgrade/CleanInstallLogs")
                        Cleans++;
                    else if (path == "/logs/R1.log")
                    {
                        byte[] log = Encoding.Unicode.GetBytes(Log);
                        string range = c.Request.Headers["Range"];
                        int from = range == null ? 0 : int.Parse(range.Substring(6).TrimEnd('-'));
                        if (from >= log.Length) c.Response.StatusCode = 416;
                        else
                        {
                            if (from > 0) c.Response.StatusCode = 206;
                            body = new byte[log.Length - from];
                            Array.Copy(log, from, body, 0, body.Length);
                        }
                    }
                    else if (path == "/logs/reports/R1.txt")
                        body = Encoding.UTF8.GetBytes(Report);
                    else c.Response.StatusCode = 404;
                    c.Response.ContentLength64 = body.Length;
                    c.Response.OutputStream.Write(body, 0, body.Length);
                    c.Response.Close();
                }
            }

            public void Dispose()
            {
                Listener.Close();
                File.Delete(Path.Combine(certDir, port + ".pvk"));
                File.Delete(Path.Combine(certDir, port + ".cer"));
            }
        }

        /// <summary>
        /// Runs the remote install against each server in turn on one UI thread, and returns what
        /// the progress screen shows once its worker ends.
        /// </summary>
        private static string[] RunScreens(params FakeServer[] servers)
        {
            var shown = new string[servers.Length];
            var thread = new Thread(() =>
            {
                for (int i = 0; i < servers.Length; i++)
                {
                    var closer = new System.Windows.Forms.Timer { Interval = 200 };
                    int ticks = 0, run = i;
                    closer.Tick += (s, e) =>
                    {
                        Form form = null;
                        foreach (Form open in Application.OpenForms)
                            if (open is progressbarServerupdates.Form1 && !open.IsDisposed && open.Visible)
                                form = open;
                        if (form == null) return;
                        Control status = form.Controls.Find("lblStatus", true)[0];
                        Control fail = form.Controls.Find("failLabel", true)[0];
                        if (status.Text.StartsWith("Instalace") || fail.Visible || ++ticks > 150)
                        {
                            shown[run] = status.Text + "|" + fail.Text;
                            closer.Stop();
                            form.Close();
                        }
                    };
                    closer.Start();
                    new UpgradeTool().GetServerUpdatesRemotely("S1", "127.0.0.1", new Uri(servers[i].Base).Port.ToString());
                    closer.Dispose();
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            Assert.True(thread.Join(90000));
            return shown;
        }

        [Fact]
        public void ServerPackagesInstallWithTheProgressScreenFollowingTheLogAndReport()
        {
            ServicePointManager.ServerCertificateValidationCallback = (s, c, ch, e) => true;
            ServicePointManager.DefaultConnectionLimit = 64;
            using (var good = new FakeServer())
            using (var failing = new FakeServer { Report = "1603\r\nFatal error" })
            {
                string[] shown = RunScreens(good, failing);

                Assert.Equal(1, good.Installs);
                Assert.True(good.Cleans >= 1);
                Assert.StartsWith("Instalace všech balíčků proběhla úspěšně.", shown[0]);
                Assert.Contains("chybový kód: 1603", shown[1]);
                Assert.Contains("Fatal error", shown[1]);
            }
        }

        [Fact]
        public void LogReadingEndsWhenTheServerBecomesUnreachableBeforeTheLogIsFinished()
        {
            ServicePointManager.ServerCertificateValidationCallback = (s, c, ch, e) => true;
            ServicePointManager.DefaultConnectionLimit = 64;
            using (var server = new FakeServer { Log = LOG.Substring(0, LOG.IndexOf("=== Verbose logging stopped")) })
            {
                var log = new LogFile(new Uri(server.Base + "logs/R1.log"));
                // The server goes away once the first part of the log is read.
                log.ProgressReadingLog += (s, e) => server.Listener.Stop();
                bool? processing = null;
                var reader = new Thread(() => processing = log.Read()) { IsBackground = true };
                reader.Start();

                Assert.True(reader.Join(90000));
                Assert.False(processing);
            }
        }
    }
}
