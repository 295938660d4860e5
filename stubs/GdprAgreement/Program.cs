// Stand-in for the agreements SOAP server (PAG.Agreement) that the GDPR client of VALVIVEX.Tools
// calls over WCF (BasicHttpBinding, transport security). It answers from its data folder:
//   signed.json               {"ICO:12345678": {"pdf": "https://…/smlouva.pdf", "reason": "…"}, …}
//   customers/<TYPE>_<id>.xml the customer data it holds for a customer not yet signed (optional)
//   templates/<type>.xslt     the agreement template of a type (e.g. GDPR.xslt), version in templates/<type>.version
// and keeps every question it is asked in requests.log. HTTPS needs the certificate of the port
// in Mono's httplistener folder: Start makes and trusts one with setup-cert.sh (of stubs/VendorServer)
// when it is missing.
using System;
using System.Collections.Generic;
using System.IO;
using System.ServiceModel;
using System.Text;
using Newtonsoft.Json.Linq;
using TestZprSml.PAGA;

namespace GdprAgreement
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class AgreementService : PAGAgreementSoap
    {
        private static readonly object Sync = new object();
        private readonly string data;

        public AgreementService(string dataFolder)
        {
            data = Path.GetFullPath(dataFolder);
            Directory.CreateDirectory(data);
        }

        public getSignedResponse getSigned(getSignedRequest request)
        {
            string key = request.Body.typeID + ":" + request.Body.identifikator;
            Keep("getSigned " + key);
            var signed = ReadSigned()[key] as JObject;
            var result = new pagSigned { to_sign = signed == null };
            if (signed != null)
            {
                result.pdfagreementref = (string)signed["pdf"];
                result.reason = (string)signed["reason"];
            }
            else
            {
                result.reason = "Smlouva dosud nebyla podepsána.";
                string customer = Path.Combine(data, "customers", request.Body.typeID + "_" + request.Body.identifikator + ".xml");
                if (File.Exists(customer))
                    result.customer = File.ReadAllBytes(customer);
            }
            return new getSignedResponse { Body = new getSignedResponseBody { getSignedResult = result } };
        }

        public getAgreementResponse getAgreement(getAgreementRequest request)
        {
            string type = request.Body.agreementtype;
            Keep("getAgreement " + request.Body.product + " " + type);
            string template = Path.Combine(data, "templates", type + ".xslt");
            if (string.IsNullOrEmpty(type) || type.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0 || !File.Exists(template))
                throw new FaultException("Neznámý typ smlouvy: " + type);
            string version = Path.Combine(data, "templates", type + ".version");
            var result = new agreementtemplate
            {
                text = File.ReadAllBytes(template),
                version = File.Exists(version) ? File.ReadAllText(version).Trim() : File.GetLastWriteTimeUtc(template).ToString("yyyyMMdd")
            };
            return new getAgreementResponse { Body = new getAgreementResponseBody { getAgreementResult = result } };
        }

        private JObject ReadSigned()
        {
            string path = Path.Combine(data, "signed.json");
            lock (Sync)
                return File.Exists(path) ? JObject.Parse(File.ReadAllText(path)) : new JObject();
        }

        private void Keep(string line)
        {
            lock (Sync)
                File.AppendAllText(Path.Combine(data, "requests.log"), DateTime.Now.ToString("o") + " " + line + "\n", Encoding.UTF8);
        }
    }

    public static class Program
    {
        /// <summary>Opens the service at the address (https://127.0.0.1:PORT/csp/cds/PAG.Agreement.cls).</summary>
        public static ServiceHost Start(string url, string dataFolder)
        {
            int port = new Uri(url).Port;
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), ".mono", "httplistener");
            if (!File.Exists(Path.Combine(folder, port + ".cer")) || !File.Exists(Path.Combine(folder, port + ".pvk")))
            {
                string script = Path.Combine(Path.GetDirectoryName(typeof(Program).Assembly.Location), "setup-cert.sh");
                using (var setup = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("sh", $"\"{script}\" {port}") { UseShellExecute = false }))
                    setup.WaitForExit();
            }
            // Exact host name: the listener stays on the address of the URL (127.0.0.1).
            var binding = new BasicHttpBinding(BasicHttpSecurityMode.Transport) { MaxReceivedMessageSize = 500 * 1000000, HostNameComparisonMode = HostNameComparisonMode.Exact };
            var host = new ServiceHost(new AgreementService(dataFolder));
            host.AddServiceEndpoint(typeof(PAGAgreementSoap), binding, new Uri(url));
            host.Open();
            return host;
        }

        /// <summary>GdprAgreement.exe [url=https://127.0.0.1:12344/csp/cds/PAG.Agreement.cls] [data=gdpr-data]</summary>
        public static int Main(string[] args)
        {
            var settings = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
            {
                ["url"] = "https://127.0.0.1:12344/csp/cds/PAG.Agreement.cls",
                ["data"] = "gdpr-data"
            };
            foreach (var arg in args)
            {
                int i = arg.IndexOf('=');
                if (i <= 0)
                {
                    Console.Error.WriteLine("usage: GdprAgreement.exe [url=https://127.0.0.1:12344/csp/cds/PAG.Agreement.cls] [data=FOLDER]");
                    return 2;
                }
                settings[arg.Substring(0, i)] = arg.Substring(i + 1);
            }
            using (var host = Start(settings["url"], settings["data"]))
            {
                Console.WriteLine("Agreements stand-in on {0}, data in {1}; Ctrl-C stops it.", settings["url"], Path.GetFullPath(settings["data"]));
                System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
            }
            return 0;
        }
    }
}
