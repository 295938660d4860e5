using System;
using System.IO;
using System.Data.SQLite;
using System.Text;
using VALVIVEX.Tools.ADEL;
using Xunit;

namespace Tools.Tests
{
    // ADEL ads through AdelComStarter.
    public class AdelTests : IClassFixture<AdelTests.CustomAdelServer>
    {
        /// <summary>The custom ADEL server (id 0) on a free port, with two campaigns; the requests name it in their config.</summary>
        public sealed class CustomAdelServer : IDisposable
        {
            public readonly string Data = Path.Combine(Path.GetTempPath(), "adel-" + Guid.NewGuid().ToString("N"));
            public readonly int Port;
            private readonly System.Net.HttpListener listener;

            public CustomAdelServer()
            {
                Directory.CreateDirectory(Data);
                File.WriteAllText(Path.Combine(Data, "campaigns.json"),
                    "[{\"campaignId\":\"K-7\",\"campaignLabel\":\"chripka\",\"placementCode\":\"RECEPT\",\"bannerLink\":\"chripka.png\"}," +
                    "{\"campaignId\":\"K-8\",\"campaignLabel\":\"zima\",\"placementCode\":\"POUKAZ\",\"bannerLink\":\"zima.png\"}]");
                var probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
                probe.Start();
                Port = ((System.Net.IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
                listener = AdelServer.Program.Start(Port, Data);
            }

            public void Dispose()
            {
                listener.Stop();
                Directory.Delete(Data, true);
            }
        }

        private readonly CustomAdelServer server;

        public AdelTests(CustomAdelServer server)
        {
            this.server = server;
        }

        private string Config => $"<config><serverid>0</serverid><servername>http://127.0.0.1:{server.Port}/</servername><aistype>PCDOKTOR</aistype><token>t</token></config>";

        [Fact]
        public void CustomServerAnswersHealthCampaignParametersAndKeepsClicks()
        {
            var starter = new AdelComStarter();
            try
            {
                Assert.True(starter.TestServiceStr($"<request>{Config}</request>", out string health));
                Assert.Contains("UP", health);

                string uuid = starter.ParametryKampaneAsycStr($"<request>{Config}<data><ais>PCDOKTOR</ais><specialtyCode>001</specialtyCode><placementCode>RECEPT</placementCode><userId>u1</userId></data></request>");
                string parameters = null;
                for (int i = 0; i < 100 && !starter.PickupMessageStr(uuid, out parameters); i++)
                    System.Threading.Thread.Sleep(100);
                Assert.Contains("K-7", parameters);

                Assert.True(starter.SendInformaceOKliknutiStr($"<request>{Config}<data><campaignId>K-7</campaignId><userId>u1</userId></data></request>"));
                string clicks = Path.Combine(server.Data, "clicks.jsonl");
                for (int i = 0; i < 100 && !File.Exists(clicks); i++)
                    System.Threading.Thread.Sleep(100);
                Assert.Contains("K-7", File.ReadAllText(clicks));

                // Campaign info of the day lists both campaigns and counts the click the server kept.
                uuid = starter.InformaceOKampanich.InvokeAsycStr($"<request>{Config}<data><userId>u1</userId></data></request>");
                string info = null;
                for (int i = 0; i < 100 && !starter.PickupMessageStr(uuid, out info); i++)
                    System.Threading.Thread.Sleep(100);
                Assert.Contains("<clicked>1</clicked>", info);
                Assert.Contains("<campaignId>K-8</campaignId>", info);

                // An intro screen drawn for today is reported as displayed.
                string store = MakeAdStore(("intro_screens.xml", $"<intro_screens><intro_screen bannerLink=\"dnes.png\" campaignId=\"K-1\">" +
                    $"<valid from=\"{DateTime.Today.AddDays(-1):yyyy-MM-dd}\" to=\"{DateTime.Today.AddDays(1):yyyy-MM-dd}\"/><ais value=\"ALL\"/><specialtycode value=\"001\"/></intro_screen></intro_screens>"));
                try
                {
                    string today = DateTime.Now.ToString("yyyy-MM-ddT08:00:00");
                    Assert.Equal("dnes.png|K-1", starter.GetIntroScreenStr($"<request>{Config}<data><ais>X</ais><specialtycode>001</specialtycode>" +
                        $"<userid>u1</userid><advertdbfolder>{store}</advertdbfolder><displayedforday>{today}</displayedforday></data></request>"));
                    string displayed = Path.Combine(server.Data, "displayed.jsonl");
                    for (int i = 0; i < 100 && !File.Exists(displayed); i++)
                        System.Threading.Thread.Sleep(100);
                    Assert.Contains("K-1", File.ReadAllText(displayed));
                }
                finally
                {
                    Directory.Delete(store, true);
                }
            }
            finally
            {
                starter.Dispose();
            }
        }
        /// <summary>A local ad store (advert.db3) holding the given files.</summary>
        internal static string MakeAdStore(params (string name, string text)[] files)
        {
            string folder = Path.Combine(Path.GetTempPath(), "adstore-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            using (var connection = new SQLiteConnection { ConnectionString = "Data Source=" + Path.Combine(folder, "advert.db3") })
            {
                connection.Open();
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = "CREATE TABLE files(name TEXT PRIMARY KEY, data BLOB)";
                    command.ExecuteNonQuery();
                }
                foreach (var (name, text) in files)
                    using (var command = connection.CreateCommand())
                    {
                        command.CommandText = "INSERT INTO files(name, data) VALUES (@name, @data)";
                        var n = command.CreateParameter(); n.ParameterName = "@name"; n.Value = name; command.Parameters.Add(n);
                        var d = command.CreateParameter(); d.ParameterName = "@data"; d.Value = Encoding.UTF8.GetBytes(text); command.Parameters.Add(d);
                        command.ExecuteNonQuery();
                    }
            }
            return folder;
        }

        private const string IntroScreens =
            "<intro_screens>" +
            "<intro_screen bannerLink=\"jaro.png\" campaignId=\"K-1\"><valid from=\"2026-01-01\" to=\"2026-03-31\"/><ais value=\"ALL\"/><specialtycode value=\"001\"/></intro_screen>" +
            "<intro_screen bannerLink=\"zubar.png\" campaignId=\"K-2\"><valid from=\"2026-01-01\" to=\"2026-12-31\"/><ais value=\"PCDENT\"/><specialtycode value=\"014\"/></intro_screen>" +
            "</intro_screens>";

        [Fact]
        public void UnknownServerIdFindsNoServer()
        {
            var starter = new AdelComStarter();
            try
            {
                Assert.False(starter.TestServiceStr("<request><config><serverid>42</serverid></config></request>", out _));
                Assert.NotNull(starter.GetLastException());
            }
            finally
            {
                starter.Dispose();
            }
        }

        [Fact]
        public void FailedRequestWithoutAutoShowExceptionIsKeptForGetLastException()
        {
            // A port that refuses the connection, and one that takes it and never answers (the wait times out).
            var silent = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            silent.Start();
            var closed = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            closed.Start();
            int closedPort = ((System.Net.IPEndPoint)closed.LocalEndpoint).Port;
            closed.Stop();
            try
            {
                var assembly = typeof(AdelComStarter).Assembly;
                var coreType = assembly.GetType("VALVIVEX.Tools.ADEL.WebRequestCoreFaktory");
                var invokerType = assembly.GetType("VALVIVEX.Tools.ADEL.WebRequestInvoker");
                foreach (int port in new[] { closedPort, ((System.Net.IPEndPoint)silent.LocalEndpoint).Port })
                {
                    var core = Activator.CreateInstance(coreType);
                    coreType.GetProperty("ServerName").SetValue(core, "127.0.0.1");
                    coreType.GetProperty("ServerPort").SetValue(core, port.ToString());
                    coreType.GetProperty("Protokol").SetValue(core, Enum.Parse(assembly.GetType("VALVIVEX.Tools.ADEL.TransferProtokol"), "HTTP"));
                    coreType.GetProperty("Method").SetValue(core, Enum.Parse(assembly.GetType("VALVIVEX.Tools.ADEL.HttpMethod"), "GET"));
                    coreType.GetProperty("RestUrl").SetValue(core, "/adel/actuator/health");
                    coreType.GetProperty("Timeout").SetValue(core, 1000);
                    var invoker = Activator.CreateInstance(invokerType, core);
                    invokerType.GetProperty("AutoShowException").SetValue(invoker, false);

                    Assert.Null(invokerType.GetMethod("InvokeWebPost").Invoke(invoker, new object[] { null }));
                    Assert.NotNull(invokerType.GetMethod("GetLastException").Invoke(invoker, null));
                }
            }
            finally
            {
                silent.Stop();
            }
        }

        [Fact]
        public void RequestsBeyondTheDefaultConnectionLimitAreAnswered()
        {
            // A host without its own connection setting allows two connections to a server.
            var servicePoint = System.Net.ServicePointManager.FindServicePoint(new Uri($"http://127.0.0.1:{server.Port}/"));
            int limit = servicePoint.ConnectionLimit;
            servicePoint.ConnectionLimit = 2;
            var starter = new AdelComStarter();
            try
            {
                for (int i = 0; i < 4; i++)
                    Assert.True(starter.TestServiceStr($"<request>{Config}</request>", out _));
            }
            finally
            {
                starter.Dispose();
                servicePoint.ConnectionLimit = limit;
            }
        }

        [Fact]
        public void IntroScreenIsDrawnFromTheLocalAdStore()
        {
            string store = MakeAdStore(("intro_screens.xml", IntroScreens), ("jaro.png", "banner"), ("buttons/ok.png", "button"));
            try
            {
                var starter = new AdelComStarter();
                try
                {
                    string Request(string ais, string specialty, string day) =>
                        $"<request><config><serverid>0</serverid></config><data><ais>{ais}</ais><specialtycode>{specialty}</specialtycode>" +
                        $"<advertdbfolder>{store}</advertdbfolder><displayedforday>{day}</displayedforday></data></request>";

                    Assert.Equal("jaro.png|K-1", starter.GetIntroScreenStr(Request("PCDOKTOR", "001", "2026-02-10T08:00:00")));
                    Assert.Equal("zubar.png|K-2", starter.GetIntroScreenStr(Request("PCDENT", "014", "2026-06-10T08:00:00")));
                    Assert.Equal("", starter.GetIntroScreenStr(Request("PCDOKTOR", "001", "2026-06-10T08:00:00")));

                    string files = starter.GetFilesFromAdvert(store, "intro_screens.xml", "*.png");
                    Assert.True(File.Exists(Path.Combine(files, "jaro.png")));
                    Assert.False(File.Exists(Path.Combine(files, "buttons", "ok.png")));
                }
                finally
                {
                    starter.Dispose();
                }
            }
            finally
            {
                Directory.Delete(store, true);
            }
        }

        [Fact]
        public void LabValueKeepsItsDecimalSeparatorInAnyCulture()
        {
            var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            try
            {
                var lab = new PatientLabExamination();
                System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");
                lab.ValueAsXml = "1,5";
                Assert.Equal(1.5, lab.Value);
                System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
                lab.ValueAsXml = "1.5";
                Assert.Equal(1.5, lab.Value);
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}
