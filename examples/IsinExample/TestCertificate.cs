// A test certificate for the SÚKL certificate choice: self-signed, issued as by the ÚZIS authority (EZCA)
// so the ISIN filter lists it, put with its private key into this user's personal store as certmgr imports
// a PFX (Mono keeps the key in .mono/keypairs), and removed again with its key pair.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text.RegularExpressions;

namespace IsinExample
{
    public static class TestCertificate
    {
        /// <summary>Makes the certificate (CN=<paramref name="name"/> EZCA) and puts it with its key into the personal store.</summary>
        public static X509Certificate2 Add(string name)
        {
            var dir = Path.Combine(Path.GetTempPath(), "isin-cert-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                // Mono pads the key's numbers to full length and then loads no key whose private exponent or
                // CRT value starts with a 00 byte (its store lists the certificate without it): a new key while one is shorter.
                do Run(dir, "openssl", "genrsa -traditional -out key.pem 2048");
                while (Regex.IsMatch(Run(dir, "openssl", "asn1parse -in key.pem"), "INTEGER +:(.{256})*.{7,255}$", RegexOptions.Multiline));
                Run(dir, "openssl", $"req -x509 -key key.pem -days 2 -subj \"/CN={name} EZCA\" -out cert.pem");
                Run(dir, "openssl", "pkcs12 -export -keypbe PBE-SHA1-3DES -certpbe PBE-SHA1-3DES -macalg sha1 -inkey key.pem -in cert.pem -out cert.pfx -passout pass:");
                Run(dir, "certmgr", "-add -c -p \"\" My cert.pfx");
                return new X509Certificate2(File.ReadAllBytes(Path.Combine(dir, "cert.pem")));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        /// <summary>Removes the certificate from the personal store and its key pair (the file that holds its modulus).</summary>
        public static void Remove(X509Certificate2 certificate)
        {
            using (var store = new X509Store(StoreName.My, StoreLocation.CurrentUser))
            {
                store.Open(OpenFlags.ReadWrite);
                store.Remove(certificate);
            }
            var modulus = Convert.ToBase64String(((RSA)certificate.PublicKey.Key).ExportParameters(false).Modulus);
            var keypairs = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), ".mono", "keypairs");
            if (Directory.Exists(keypairs))
                foreach (var file in Directory.GetFiles(keypairs, "*.xml").Where(f => File.ReadAllText(f).Contains(modulus)))
                    File.Delete(file);
        }

        static string Run(string dir, string program, string args)
        {
            using (var p = Process.Start(new ProcessStartInfo(program, args) { WorkingDirectory = dir, UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true }))
            {
                var output = p.StandardOutput.ReadToEnd();
                var error = p.StandardError.ReadToEnd();
                p.WaitForExit();
                if (p.ExitCode != 0)
                    throw new InvalidOperationException($"{program} {args}: {error}");
                return output;
            }
        }
    }
}
