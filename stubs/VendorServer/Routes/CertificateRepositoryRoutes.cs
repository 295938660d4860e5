// Stand-in for the vendor's server: the certificate repository of the server that VALVIVEX.Tools'
// CgmserverCertificateRepository calls (/sukl/erp-importcertificate, /sukl/erp-loadservercertificates).
// The server's certificate store is the folder <data>/sukl/certificates: an import keeps the
// certificate there (<thumbprint>.cer, and its RSA private key as <thumbprint>.key), a load lists
// what it holds.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Newtonsoft.Json.Linq;

namespace VendorServer.Routes
{
    public class CertificateRepositoryRoutes : IRoutes
    {
        private const string StoreName = "My";
        private static readonly object Sync = new object();

        public string Prefix => "/sukl/erp-";

        public bool Handle(HttpListenerContext context, string rest)
        {
            switch (rest)
            {
                case "importcertificate":
                    ImportCertificate(context);
                    return true;
                case "loadservercertificates":
                    LoadServerCertificates(context);
                    return true;
            }
            return false;
        }

        private static string Folder => Path.GetDirectoryName(Http.DataPath("sukl", "certificates", "-"));

        /// <summary>Input {rawCertificate: Base64 PKCS#12 or DER, password}; answers where it was stored.</summary>
        private static void ImportCertificate(HttpListenerContext context)
        {
            var input = JObject.Parse(Http.ReadText(context));
            var raw = Convert.FromBase64String((string)input["rawCertificate"] ?? "");
            X509Certificate2 certificate;
            try
            {
                certificate = new X509Certificate2(raw, (string)input["password"], X509KeyStorageFlags.Exportable);
            }
            catch (CryptographicException e)
            {
                Http.ReplyJson(context, 400, new { error = "certificate not readable: " + e.Message });
                return;
            }
            lock (Sync)
            {
                var path = Path.Combine(Folder, certificate.Thumbprint);
                File.WriteAllBytes(path + ".cer", certificate.RawData);
                if (certificate.PrivateKey is RSA key)
                    File.WriteAllText(path + ".key", key.ToXmlString(true));
            }
            Http.ReplyJson(context, 200, new { machineName = Environment.MachineName, storeName = StoreName, userName = Environment.UserName });
        }

        /// <summary>
        /// Input {showCertificatesWithoutPrivateKey, showExpiredCertificates} (both false when left
        /// out); answers {certificates: [...]} with the public part of each kept certificate.
        /// </summary>
        private static void LoadServerCertificates(HttpListenerContext context)
        {
            var text = Http.ReadText(context);
            var filter = string.IsNullOrWhiteSpace(text) ? new JObject() : JObject.Parse(text);
            var withoutKey = (bool?)filter["showCertificatesWithoutPrivateKey"] ?? false;
            var expired = (bool?)filter["showExpiredCertificates"] ?? false;
            string[] files;
            lock (Sync)
                files = Directory.GetFiles(Folder, "*.cer");
            var certificates = files
                .Select(f => (Certificate: new X509Certificate2(File.ReadAllBytes(f)), HasPrivateKey: File.Exists(Path.ChangeExtension(f, ".key"))))
                .Where(c => withoutKey || c.HasPrivateKey)
                .Where(c => expired || c.Certificate.NotAfter >= DateTime.Now)
                .OrderBy(c => c.Certificate.Subject)
                .Select(k => Describe(k.Certificate, k.HasPrivateKey));
            Http.ReplyJson(context, 200, new JObject(new JProperty("certificates", new JArray(certificates))));
        }

        private static JObject Describe(X509Certificate2 c, bool hasPrivateKey)
        {
            return new JObject(
                new JProperty("certificate", Convert.ToBase64String(c.RawData)),
                new JProperty("enhancedKeyUsage", string.Join(", ", c.Extensions.OfType<X509EnhancedKeyUsageExtension>()
                    .SelectMany(e => e.EnhancedKeyUsages.Cast<Oid>()).Select(o => o.FriendlyName ?? o.Value))),
                new JProperty("friendlyName", c.FriendlyName),
                new JProperty("hasPrivateKey", hasPrivateKey),
                new JProperty("issuer", c.Issuer),
                new JProperty("keyUsage", c.Extensions.OfType<X509KeyUsageExtension>().FirstOrDefault()?.KeyUsages.ToString() ?? ""),
                new JProperty("notAfter", c.NotAfter),
                new JProperty("notBefore", c.NotBefore),
                new JProperty("serialNumber", c.SerialNumber),
                new JProperty("subject", c.Subject),
                new JProperty("thumbprint", c.Thumbprint));
        }
    }
}
