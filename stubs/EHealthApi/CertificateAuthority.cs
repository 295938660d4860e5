// Certificate authority of the eHealth API stand-in (EZCA2): issues a certificate for a request of
// the practice, signed by the stand-in's own CA key, and hands it back as PKCS#12 protected by the
// password of the request.
using System;
using System.IO;
using System.Security.Cryptography;
using Newtonsoft.Json.Linq;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;

namespace EHealthApi
{
    public static class CertificateAuthority
    {
        private static readonly SecureRandom Random = new SecureRandom();
        private static readonly X509Name Issuer = new X509Name("CN=eHealth CA stand-in, O=EHealthApi");
        private static readonly AsymmetricCipherKeyPair CaKeys = NewKeys();

        private static AsymmetricCipherKeyPair NewKeys()
        {
            var generator = new RsaKeyPairGenerator();
            generator.Init(new KeyGenerationParameters(Random, 2048));
            return generator.GenerateKeyPair();
        }

        /// <summary>Issues the certificate and records it: state done (2103), serial, validity, PKCS#12 and its SHA-1 hash.</summary>
        public static void Issue(JObject record, string password)
        {
            var keys = NewKeys();
            var serial = new BigInteger(64, Random).Add(BigInteger.One);
            string name = (string)record["nazevSluzby"] ?? "Služba";
            var generator = new X509V3CertificateGenerator();
            generator.SetSerialNumber(serial);
            generator.SetIssuerDN(Issuer);
            generator.SetSubjectDN(new X509Name("CN=" + name.Replace(",", " ")));
            DateTime from = DateTime.UtcNow.Date, to = from.AddYears(3);
            generator.SetNotBefore(from);
            generator.SetNotAfter(to);
            generator.SetPublicKey(keys.Public);
            var certificate = generator.Generate(new Asn1SignatureFactory("SHA256WITHRSA", CaKeys.Private));

            var store = new Pkcs12StoreBuilder().SetUseDerEncoding(true).Build(); // DER, as certmgr reads it
            store.SetKeyEntry(name, new AsymmetricKeyEntry(keys.Private), new[] { new X509CertificateEntry(certificate) });
            byte[] pfx;
            using (var stream = new MemoryStream())
            {
                store.Save(stream, password.ToCharArray(), Random);
                pfx = stream.ToArray();
            }
            using (var sha1 = SHA1.Create())
                record["hash"] = BitConverter.ToString(sha1.ComputeHash(certificate.GetEncoded())).Replace("-", "").ToLowerInvariant();
            record["iczId"] = serial.LongValue.ToString().TrimStart('-');
            record["serioveCislo"] = serial.ToString(16);
            record["platnostOd"] = from.ToString("s");
            record["platnostDo"] = to.ToString("s");
            record["vydavatelCertifikatu"] = Issuer.ToString();
            record["stavPozadavku"] = new JObject { ["stav"] = "ok", ["kod"] = 2103 };
            record["data"] = Convert.ToBase64String(pfx);
            record.Remove("heslo");
        }
    }
}
