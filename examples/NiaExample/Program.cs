// Example of the host program's part for the nia library (014): the practice software creates
// ComStarter, hands it its initialise document (the vendor server at ServerName:ServerPort) and the
// doctor's SSL certificate, and calls the jobs of ComStarter.Sukl with the user XML, printing what
// comes back. The vendor server (stubs/VendorServer, /sukl/nia/) and the sign-in service
// (stubs/NiaSignIn, on 12351) are the stand-ins, started here; the wait form opens the browser loader
// stand-in, which signs in, from the folder of the program's first argument (with a port, the current
// folder: start the example in its bin folder).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Xml;
using valvivex.nia;

namespace NiaExample
{
    public static class Program
    {
        public const string InitializeDoc =
            "<initializeDoc><AisDbid>6f1c1a52-3a55-4c3a-9f55-2b2d3f4e5a61</AisDbid><NetType>2</NetType>" +
            "<ServerName>127.0.0.1</ServerName><ServerPort>{0}</ServerPort>" +
            "<aisDb><aisType>AMB</aisType><aisUrl>http://127.0.0.1/ais</aisUrl></aisDb></initializeDoc>";

        /// <summary>The user XML of a call: the server (3, the vendor server), the doctor and the certificate; more elements after it.</summary>
        public static string User(string hash, string more = "") =>
            "<user><ServerID>3</ServerID><IDLekare>12345</IDLekare><SSLCertifikat><Hash>" + hash + "</Hash></SSLCertifikat>" + more + "</user>";

        [STAThread]
        public static int Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 12343;
            // The stand-ins answer until the program ends.
            VendorServer.Program.Start(port, Path.Combine(Path.GetTempPath(), "nia-example-data"), "http://127.0.0.1:12385");
            NiaSignIn.Program.Start(12351);
            {
                var certificate = ClientCertificate();
                CertStore.ExternalStore = new List<X509Certificate2> { certificate };
                var hash = certificate.GetCertHashString();

                var starter = new ComStarter();
                starter.Init(string.Format(InitializeDoc, port));
                var nia = starter.Sukl;

                string output;
                Show("login", nia.LoginStr(User(hash), out output), output);
                var result = new XmlDocument();
                result.LoadXml(output);
                var uuid = result.SelectSingleNode("result/UUID")?.InnerText;
                var token = result.SelectSingleNode("result/Token")?.InnerText;
                var user = User(hash, "<UUID>" + uuid + "</UUID><NiaToken>" + token + "</NiaToken>");

                Show("status", nia.StatusStr(user, out output), output);
                Show("refresh", nia.ReloadStr(user, out output), output);
                Show("logout", nia.LogoutStr(user, out output), output);
                Show("refresh after logout", nia.ReloadStr(user, out output), output);
                starter.Dispose();
            }
            return 0;
        }

        static void Show(string job, bool success, string output) =>
            Console.WriteLine("== {0}: {1}\n{2}\n", job, success, output);

        /// <summary>
        /// The doctor's SSL certificate: a self-signed one with its key, made by openssl (the host
        /// takes it from the user's certificate store).
        /// </summary>
        public static X509Certificate2 ClientCertificate()
        {
            var folder = Path.Combine(Path.GetTempPath(), "nia-example-cert");
            var pfx = Path.Combine(folder, "doctor.pfx");
            if (!File.Exists(pfx))
            {
                Directory.CreateDirectory(folder);
                Run("openssl", $"req -x509 -newkey rsa:2048 -nodes -days 365 -subj \"/CN=MUDr. Example\" -keyout \"{folder}/key.pem\" -out \"{folder}/cert.pem\"");
                Run("openssl", $"pkcs12 -export -passout pass:example -keypbe PBE-SHA1-3DES -certpbe PBE-SHA1-3DES -macalg sha1 -inkey \"{folder}/key.pem\" -in \"{folder}/cert.pem\" -out \"{pfx}\"");
            }
            return new X509Certificate2(pfx, "example", X509KeyStorageFlags.Exportable);
        }

        static void Run(string program, string arguments)
        {
            using (var process = Process.Start(new ProcessStartInfo(program, arguments) { UseShellExecute = false, RedirectStandardError = true }))
            {
                process.StandardError.ReadToEnd();
                process.WaitForExit();
            }
        }
    }
}
