/*
 * Builds a keystore holding a server certificate for the local host name, signed by a CA key
 * loaded from an embedded PKCS#12 resource. Generate loads the CA entry and has
 * GenerateSelfSignedCertificate return PFX bytes. It writes those bytes to a temporary file in the
 * server's java\etc directory and runs keytool -importkeystore into destkeystore. It then writes
 * the CA certificate to a second temporary file and imports it as a trusted entry. The order is
 * required, because the second import adds to the keystore the first one creates. Both temporary
 * files are deleted in finally blocks even when keytool fails.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Reflection;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Prng;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Utilities;
using Org.BouncyCastle.X509;

namespace valvivex.servercorelib
{
    public class KeystoreGenerator
    {
        private const string JETTY_ALIAS = "jetty";
        /// <summary>
        /// Placeholders: {0} source PFX path, {1} destination keystore, {2} source store password,
        /// {3} destination store password, {4} key password.
        /// </summary>
        private const string JETTY_FORMAT = "-importkeystore -srckeystore {0} -srcstoretype pkcs12 -destkeystore {1} -deststoretype JKS -srcstorepass {2} -deststorepass {3} -destkeypass {4} -noprompt";
        private const string KEYPASSWORD = "keypwd";
        /// <summary>
        /// Used to open the embedded CA store, to protect the generated PFX and as the JKS store
        /// password; KEYPASSWORD becomes the key password inside the JKS.
        /// </summary>
        private const string PFXPASSWORD = "storepwd";

        public static void Generate(string cgmserverDir, string destkeystore)
        {
            Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|+Generate|{DateTime.Now:o}|{destkeystore}");
            // Resolving the empty string returns the local host entry; its lower-cased name
            // becomes the certificate CN, so "Srv01" yields "CN=srv01".
            var subjectName = Dns.GetHostEntry(string.Empty).HostName.ToLowerInvariant();
            Trace.WriteLine($"subject: {subjectName}");
            Trace.WriteLine("loading ca cert...");
            AsymmetricKeyParameter caPrivKey;
            X509CertificateEntry caCert;
            try
            {
                using (Stream caStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("valvivex.servercorelib.ca.pfx"))
                {
                    // Reports whether the resource was found before the store is parsed from it.
                    Trace.WriteLine($"pfx stream: {caStream != null} ");
                    var caStore = new Pkcs12Store(caStream, PFXPASSWORD.ToCharArray());
                    Trace.WriteLine("pkcs created...");
                    // Both the private key and the certificate are read from the same alias,
                    // "cakey".
                    caPrivKey = caStore.GetKey("cakey").Key;
                    Trace.WriteLine("caPrivKey loaded...");
                    caCert = caStore.GetCertificate("cakey");
                    Trace.WriteLine($"ca loaded...: {caCert}");
                }
            }
            catch (Exception exc)
            {
                Trace.WriteLine("loading ca cert FAILED");
                Trace.WriteLine(exc.ToString());
                throw;
            }
            Trace.WriteLine("...loaded");

            var pfx = GenerateSelfSignedCertificate("CN=" + subjectName, caPrivKey, caCert);

            // A blank cgmserverDir gives an empty JRE path, but GetServerConfDir then throws, so
            // keytool never runs and no file is written in that case.
            var jrePath = GetJrePath(cgmserverDir);
            var serverConfDir = GetServerConfDir(cgmserverDir);
            var keytoolPath = Path.Combine(jrePath, "keytool.exe");
            var pfxPath = Path.Combine(serverConfDir, ".temp.pfx");
            var cacertPath = Path.Combine(serverConfDir, ".temp.ca");
            var srcstorepass = PFXPASSWORD;
            var deststorepass = PFXPASSWORD;
            var destkeypass = KEYPASSWORD;

            Trace.WriteLine($"ukládám pfx");
            File.WriteAllBytes(pfxPath, pfx);

            try
            {

                // Removed first so the import writes a fresh keystore rather than adding to an
                // earlier one.
                if (File.Exists(destkeystore))
                {
                    Trace.WriteLine($"deleting original keystore {destkeystore}");
                    File.Delete(destkeystore);
                }

                ExecuteKeyStoreCommand(JETTY_FORMAT, keytoolPath, pfxPath, destkeystore, srcstorepass, deststorepass, destkeypass);
            }
            finally
            {
                File.Delete(pfxPath);
            }

            // GetEncoded gives the DER form of the CA certificate, which -importcert accepts.
            File.WriteAllBytes(cacertPath, caCert.Certificate.GetEncoded());
            try
            {
                // Uses only {0}, {1} and {3}, so the nulls passed for the source and key passwords
                // do not appear in the arguments.
                string clientImportCertTemplate = "-importcert -file {0} -noprompt -trustcacerts -storepass {3} -keystore {1} -alias valvivex-client-ca";
                // The store password must match deststorepass from the first import, since both
                // commands open the same keystore.
                ExecuteKeyStoreCommand(clientImportCertTemplate, keytoolPath, cacertPath, destkeystore, null, deststorepass, null);
            }
            finally
            {
                File.Delete(cacertPath);
            }
            Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|-Generate|{DateTime.Now:o}");
        }

        public static byte[] GenerateSelfSignedCertificate(string subjectName, AsymmetricKeyParameter issuerPrivKey, X509CertificateEntry caCertEntry, int keyStrength = 2048)
        {
            Trace.WriteLine("inicializuji generátor náhodných čísel");
            // Generating Random Numbers
            var randomGenerator = new CryptoApiRandomGenerator();
            var random = new SecureRandom(randomGenerator);

            // The Certificate Generator
            var certificateGenerator = new X509V3CertificateGenerator();

            Trace.WriteLine("generuji náhodná čísla");
            // Serial Number
            var serialNumber = BigIntegers.CreateRandomInRange(BigInteger.One, BigInteger.ValueOf(Int64.MaxValue), random);
            certificateGenerator.SetSerialNumber(serialNumber);

            certificateGenerator.SetSignatureAlgorithm("SHA256WithRSA");

            //Issuer and Subject Name
            var subjectDN = new X509Name(subjectName);
            // Use cert issuer here to make it less discoverable
            var issuerDN = caCertEntry.Certificate.IssuerDN;
            certificateGenerator.SetIssuerDN(issuerDN);
            certificateGenerator.SetSubjectDN(subjectDN);

            //Valid For
            var notBefore = DateTime.UtcNow.Date;
            var notAfter = notBefore.AddYears(2);
            certificateGenerator.SetNotBefore(notBefore);
            certificateGenerator.SetNotAfter(notAfter);

            //Subject Public Key
            AsymmetricCipherKeyPair subjectKeyPair;
            //Zvětšuju klíč s ohledem na zjišťování slabých klíču na webu
            Trace.WriteLine("generuji klíčový pár");
            // keyStrength is the RSA modulus size in bits, 2048 unless the caller passes another
            // value.
            var keyGenerationParameters = new KeyGenerationParameters(random, keyStrength);
            var keyPairGenerator = new RsaKeyPairGenerator();
            keyPairGenerator.Init(keyGenerationParameters);
            subjectKeyPair = keyPairGenerator.GenerateKeyPair();

            certificateGenerator.SetPublicKey(subjectKeyPair.Public);

            // Despite the name, this is the new subject key pair; its private key is what the PFX
            // stores.
            var issuerKeyPair = subjectKeyPair;

            Trace.WriteLine("generuji certifikát");
            // Generating the Certificate
            var certificate = certificateGenerator.Generate(issuerPrivKey, random);

            Trace.WriteLine($"vytvářím pfx");

            var store = new Pkcs12Store();
            byte[] pfx;
            using (var ms = new MemoryStream())
            {
                var certificateEntry = new X509CertificateEntry(certificate);
                var certificateAlias = JETTY_ALIAS;
                // Chain order is the new certificate first, then the CA certificate, stored under
                // JETTY_ALIAS.
                store.SetKeyEntry(certificateAlias, new AsymmetricKeyEntry(issuerKeyPair.Private), new[] { certificateEntry, caCertEntry });

                // Saved with PFXPASSWORD, the same password Generate passes to keytool as
                // srcstorepass.
                store.Save(ms, PFXPASSWORD.ToCharArray(), random);
                pfx = ms.ToArray();
            }

            return pfx;
        }


        private static void ExecuteKeyStoreCommand(string template, string keytoolPath, string srckeystore, string destkeystore, string srcstorepass, string deststorepass, string destkeypass)
        {
            var formatedStr = string.Format(template, QuoteArgument(srckeystore), QuoteArgument(destkeystore), srcstorepass, deststorepass, destkeypass);
            // A second copy with every password replaced by *** is built for the trace, so only
            // formatedStr carries real passwords.
            var loggedStr = string.Format(template, QuoteArgument(srckeystore), QuoteArgument(destkeystore), "***", "***", "***");
            Trace.WriteLine($"spouštím keytool for keystore {destkeystore}...");
            Trace.WriteLine($"Exec: {keytoolPath} {loggedStr}");
            // Hands the keytool path and argument string to BuildInstall.Toolkit.ExecCMD and
            // traces whatever it returns.
            var toolOutput = BuildInstall.Toolkit.ExecCMD(keytoolPath, formatedStr);
            Trace.WriteLine("...dokončeno");
            Trace.WriteLine(toolOutput);
        }

        private static string QuoteArgument(string value)
        {
            // Paths are wrapped in double quotes with inner quotes backslash-escaped; null stays
            // null, which string.Format renders as empty.
            return value == null ? null : "\"" + value.Replace("\"", "\\\"") + "\"";
        }

        private static string GetJrePath(string cgmserverDir)
        {
            Trace.WriteLine($"cgmserverDir: {cgmserverDir}");
            // Example: "D" becomes "D\jre\bin", where keytool.exe is expected.
            return string.IsNullOrWhiteSpace(cgmserverDir) ? @"" : Path.Combine(cgmserverDir, @"jre\bin");
        }

        private static string GetServerConfDir(string cgmserverDir)
        {
            Trace.WriteLine($"cgmserverDir: {cgmserverDir}");
            if (string.IsNullOrWhiteSpace(cgmserverDir))
            {
                throw new ArgumentNullException(nameof(cgmserverDir));
            }
            return Path.Combine(cgmserverDir, @"java\etc");
        }



        /// <summary>
        /// Only the +Generate and -Generate trace lines depend on this switch; the other
        /// Trace.WriteLine calls write unconditionally.
        /// </summary>
        private static BooleanSwitch ssIntf = new BooleanSwitch(typeof(KeystoreGenerator).Name.ToLowerInvariant(), $"Protokoluje rozhranni {typeof(KeystoreGenerator)}", "1");
    }
}
