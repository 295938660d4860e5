// Example of the host's part for VALVIVEX.Tools: it creates the library's COM classes (or asks the
// container for them, as the host does), hands them the configuration and calls the jobs, printing
// what comes back. The stand-ins must run: stubs/AdelServer (12347), stubs/VendorServer (12343),
// stubs/GdprAgreement (12344).
//   ToolsExample.exe adel|advert|distributor|invoker|certificates|secrets|gdpr|report|terminal|services
using System;
using System.IO;
using System.Threading;
using valvivex.lib;
using valvivex.lib.Alcatraz;
using valvivex.lib.cgmserver;
using valvivex.lib.Converters;
using valvivex.lib.Gdpr;
using VALVIVEX.Tools.ADEL;
using VALVIVEX.Tools.Certificates;
using VALVIVEX.Tools.Distributor;

namespace ToolsExample
{
    public static class Program
    {
        private const string AdelConfig = "<config><serverid>0</serverid><aistype>PCDOKTOR</aistype><token>t</token></config>";
        private const string VendorConfig = "<config><serverid>3</serverid><servername>127.0.0.1</servername><serverport>12343</serverport><aistype>PCDOKTOR</aistype><token>t</token></config>";

        public static int Main(string[] args)
        {
            string job = args.Length > 0 ? args[0] : "";
            var container = new ValvivexContainer();
            switch (job)
            {
                case "adel":
                    var adel = (AdelComStarter)container.Resolve<valvivex.lib.ADEL.IAdelClient>();
                    Console.WriteLine("health: " + adel.TestServiceStr($"<request>{AdelConfig}</request>", out string health) + " " + health);
                    Console.WriteLine("campaign parameters: " + Pickup(adel, adel.ParametryKampaneAsycStr(
                        $"<request>{AdelConfig}<data><ais>PCDOKTOR</ais><specialtyCode>001</specialtyCode><placementCode>RECEPT</placementCode><userId>u1</userId></data></request>")));
                    Console.WriteLine("click sent: " + adel.SendInformaceOKliknutiStr($"<request>{AdelConfig}<data><campaignId>K-7</campaignId><userId>u1</userId></data></request>"));
                    Thread.Sleep(500);
                    Console.WriteLine("campaign info: " + Pickup(adel, adel.InformaceOKampanich.InvokeAsycStr($"<request>{AdelConfig}<data><userId>u1</userId></data></request>")));
                    if (args.Length > 1)
                    {
                        // The library sends the displayed-ad statistic in the background and then ends the intro
                        // screen ("-Dispose()" in its trace); the host stays running until then.
                        var introEnded = new IntroEndListener();
                        System.Diagnostics.Trace.Listeners.Add(introEnded);
                        Console.WriteLine("intro screen: " + adel.GetIntroScreenStr($"<request>{AdelConfig}<data><ais>PCDOKTOR</ais><specialtycode>001</specialtycode><userid>u1</userid>" +
                            $"<advertdbfolder>{args[1]}</advertdbfolder><displayedforday>{DateTime.Now:yyyy-MM-ddTHH:mm:ss}</displayedforday></data></request>"));
                        Console.WriteLine("displayed statistic: " + (introEnded.Ended.Wait(30000) ? "background send finished" : "background send not finished in 30 s"));
                    }
                    adel.Dispose();
                    break;
                case "advert":
                    var starter = new AdelComStarter();
                    string version = starter.AdvertVersionStr($"<request>{VendorConfig}</request>");
                    Console.WriteLine("advert version: " + version);
                    string folder = Path.Combine(Path.GetTempPath(), "advert-example");
                    Console.WriteLine("download: " + Pickup(starter, starter.DownloadAdvertAsyncStr($"<request>{VendorConfig}<data><path>{folder}</path><version>{version}</version></data></request>")));
                    starter.Dispose();
                    break;
                case "distributor":
                    using (var distributor = new DistributorComStarter())
                    {
                        distributor.InitStr("<config><serverid>3</serverid><servername>127.0.0.1</servername><serverport>12343</serverport></config>");
                        distributor.VersionListStr("SHARED", out string versions);
                        Console.WriteLine("versions: " + versions);
                        string code = args.Length > 2 ? args[1] : "ADVERT", ver = args.Length > 2 ? args[2] : "";
                        string target = Path.Combine(Path.GetTempPath(), "distributor-example.dat");
                        Console.WriteLine($"download {code} {ver}: " + distributor.DownloadFile(code, ver, target) + " " + (File.Exists(target) ? new FileInfo(target).Length + " bytes" : distributor.LastException?.Message));
                    }
                    break;
                case "invoker":
                    var core = new DistributorContractCore { Modul = "distributor" };
                    var invoker = container.Resolve<ICgmserverInvokerFactory>().CreateCgmserverInvoker(0, core);
                    Console.WriteLine("invoke: " + invoker.Invoke(0, "/distributor/", "version-cached-info?code=" + (args.Length > 1 ? args[1] : "ADVERT"), (string)null));
                    break;
                case "certificates":
                    var factory = container.Resolve<valvivex.lib.Certificates.ICertificateRepositoryFactory2>();
                    foreach (var c in factory.CreateLocalCertificateRepository(0, "UNDEFINED").LoadServerCertificates(null))
                        Console.WriteLine("personal store: " + c.Subject + " " + c.Thumbprint);
                    if (args.Length > 1)
                        Console.WriteLine("file: " + new CertificateTools().LoadCertificateFromFile(args[1]).Subject);
                    break;
                case "secrets":
                    var secrets = (VALVIVEX.Tools.Alcatraz.SecretManager)container.Resolve<ISecretManager2>();
                    secrets.SetPassword("heslo");
                    secrets.GenerateKeyPair();
                    string cipher = secrets.EncryptText("tajné údaje");
                    Console.WriteLine(cipher.Substring(0, cipher.IndexOf('\n')) + " ... -> " + secrets.DecryptText(cipher));
                    var tools = (VALVIVEX.Tools.Alcatraz.AlcatrazTools)container.Resolve<IAlcatrazTools2>();
                    Console.WriteLine("bcrypt: " + tools.HashPasswordBcryptOpenBSD("heslo"));
                    break;
                case "gdpr":
                    var gdpr = container.Resolve<IGdprZpracovatelskaSmlouvaKlient>();
                    Console.WriteLine(gdpr.IsAgreementSignedX("<customer><typeID>ICO</typeID><Licence>" + (args.Length > 1 ? args[1] : "12345678") + "</Licence><TypAIS>MEDICUS</TypAIS></customer>"));
                    break;
                case "report":
                    ValvivexContainer.LogException(new InvalidOperationException("Ukázková chyba"), "ToolsExample", null, null);
                    Console.WriteLine("reported to " + System.Configuration.ConfigurationManager.AppSettings["DialogMisUrl"]);
                    break;
                case "terminal":
                    Console.WriteLine("endpoint 127.0.0.1:11143: " + (VALVIVEX.Tools.ValvivexTerminal.TcpChannel.ValidateEndpoint("127.0.0.1:11143") ?? "valid"));
                    Console.WriteLine("endpoint 127.0.0.1:99999: " + VALVIVEX.Tools.ValvivexTerminal.TcpChannel.ValidateEndpoint("127.0.0.1:99999"));
                    break;
                case "services":
                    var converter = (IConverter_v2)container.Resolve<IConverter>();
                    Console.WriteLine("bz2 round trip: " + converter.ToString(converter.DecompressBz2BytesToBytes(converter.CompressBytesToBz2Bytes(converter.ToBytes("text")))));
                    Console.WriteLine("medical-net configured: " + container.Resolve<IMedicalNetConfiguration>().IsConfiguredMedicalNet(args.Length > 1 ? args[1] : "/nonexistent"));
                    Console.WriteLine("product code of ADAM: " + container.Resolve<IValvivexUpdateConnector>().GetProductCodeByProductName("ADAM"));
                    break;
                default:
                    Console.Error.WriteLine("usage: ToolsExample.exe adel [adStoreFolder]|advert|distributor [code version]|invoker [code]|certificates [file]|secrets|gdpr [ico]|report|terminal|services [serverFolder]");
                    return 2;
            }
            return 0;
        }

        /// <summary>Notes the end of an intro screen in the library's trace.</summary>
        private sealed class IntroEndListener : System.Diagnostics.TraceListener
        {
            public readonly ManualResetEventSlim Ended = new ManualResetEventSlim();
            public override void Write(string message) { }
            public override void WriteLine(string message) { if (message != null && message.Contains("|-Dispose()")) Ended.Set(); }
        }

        /// <summary>Waits for an asynchronous ADEL result and returns it.</summary>
        private static string Pickup(AdelComStarter starter, string uuid)
        {
            string result = null;
            for (int i = 0; i < 100 && !starter.PickupMessageStr(uuid, out result); i++)
                Thread.Sleep(100);
            return result;
        }
    }
}
