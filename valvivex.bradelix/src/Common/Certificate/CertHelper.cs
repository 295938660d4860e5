/*
 * Derives identifying strings from an X.509 certificate. ToSsh256 returns a name for certificates
 * whose issuer CN names an EZCA 3 or 4 authority, and otherwise a hex SHA-256 of the DER bytes.
 * ToIco reads the subject's organisation identifier, and BouncyCalc returns a base64url SHA-256 of
 * the RSA public key's SubjectPublicKeyInfo. Instance methods read Cert, so it must be set first;
 * the static wrappers create a short-lived helper, set Cert and call the instance method.
 */
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.X509;
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text.RegularExpressions;

using valvivex.bradelix.Helpers;

namespace valvivex.bradelix.Common.Certificate
{
    [ComVisible(false)]
    class CertHelper : IDisposable
    {

        public X509Certificate2 Cert { get; set; }

        public CertHelper() { }
        public CertHelper(X509Certificate2 cert)
        {
            Cert = cert;
        }

        /// <summary>
        /// Does not dispose the inner X509Certificate2 object
        /// </summary>
        public void Dispose()
        {
        }

        /// <summary>
        /// Method creates SSH256 string from certificate
        /// </summary>
        /// <returns>Subject CN in PascalCase for certificates issued by EZCA 3 or 4, otherwise SHA256 of Raw DER</returns>
        public string ToSsh256()
        {
            string ssh256;
            byte[] rawData = Cert.RawData;
            // The issuer CN is captured up to the first comma, so an issuer of "CN=EZCA 3, O=X"
            // gives "EZCA 3".
            string ca = Match(Cert.Issuer, "CN=([^,]+)");
            // The pattern is not anchored, so "EZCA 3", "EZCA Test 4" and any CN containing one of
            // them select the name branch.
            if (Helper.IsNotNullOrEmpty(ca) && Regex.IsMatch(ca, @"EZCA (Test )?[34]"))
            {
                string subjectCn = Match(Cert.Subject, "CN=([^,]+)");
                if (!Helper.IsNotNullOrEmpty(subjectCn))
                {
                    // With no subject CN, the whole subject string is returned unchanged.
                    return Cert.Subject;
                }
                else
                {
                    return Helper.ToPascalCase(subjectCn, true);
                }
            }
            // For all other issuers the result is the SHA-256 of the whole DER encoding, so each
            // distinct certificate gives a distinct value.
            using (SHA256 sha256 = SHA256.Create())
            {
                byte[] hashValue = sha256.ComputeHash(rawData);
                // BitConverter yields "AB-CD-..."; removing the dashes leaves 64 uppercase hex
                // characters for the 32-byte hash.
                ssh256 = BitConverter.ToString(hashValue).Replace("-", "").ToUpper();
            }
            return ssh256;
        }

        public static string DER2Ssh256(X509Certificate2 cert)
        {
            using (var h = new CertHelper())
            {
                h.Cert = cert;
                return h.ToSsh256();
            }
        }

        public string ToIco(string defaultIco)
        {
            string ca = Match(Cert.Issuer, "CN=([^,]+)");
            // This check is looser than the one in ToSsh256: any issuer CN containing "EZCA"
            // qualifies.
            if (Helper.IsNotNullOrEmpty(ca) && ca.Contains("EZCA"))
            {
                return Match(Cert.Subject, "OID.2.5.4.97=([^,]+)");
            }
            return defaultIco;
        }

        public static string GetIcoFromCert(X509Certificate2 cert, string defaultIco)
        {
            using (var h = new CertHelper())
            {
                h.Cert = cert;
                return h.ToIco(defaultIco);
            }
        }

        /// <summary>
        /// Static method that match regular express an returns only first group (inside regular exp). ([^,]+) for list of charactes to char ','.
        /// </summary>
        /// <param name="value">Searching value.</param>
        /// <param name="expresion">Regular expression pattern.</param>
        /// <returns>first group if Regex success, otherwise null</returns>
        static string Match(string value, string expresion)
        {
            // Only the first match in the string counts, and a null value makes Regex.Match throw.
            Regex r = new Regex(expresion);
            var m = r.Match(value);
            if (!m.Success) { return null; }
            return m.Groups[1].Value;
        }

        internal string BouncyCalc(X509Certificate2 cert)
        {
            // Passing false exports only the public modulus and exponent, as big-endian unsigned
            // bytes.
            RSAParameters rsaParams = cert.GetRSAPublicKey().ExportParameters(false);
            byte[] spki = GetSubjectPublicKeyInfo(rsaParams);
            byte[] ssh256;
            string base64SSH256;
            // A zero-length encoding yields null instead of a hash.
            if (spki.Length > 0)
            {                
                using (SHA256 sha256 = SHA256.Create())
                {
                    ssh256 = sha256.ComputeHash(spki);
                    base64SSH256 = Base64UrlEncode(ssh256);
                }
            }
            else return null;

            return base64SSH256;
        }

        public byte[] GetSubjectPublicKeyInfo(RSAParameters rsaParams)
        {
            // The sign argument 1 reads each byte array as a positive magnitude, so a modulus
            // whose top bit is set is not taken as negative.
            var sk = new RsaKeyParameters(false, new BigInteger(1, rsaParams.Modulus), new BigInteger(1, rsaParams.Exponent));
            var pubkey = SubjectPublicKeyInfoFactory.CreateSubjectPublicKeyInfo(sk);
            // The DER SubjectPublicKeyInfo wraps the RSA algorithm identifier and the key, and
            // this is the byte form that gets hashed.
            return pubkey.ToAsn1Object().GetDerEncoded();
        }

        string Base64UrlEncode(byte[] input)
        {
            // Base64url without padding: a 32-byte hash encodes to 44 characters ending in one
            // '=', trimmed to 43.
            return Convert.ToBase64String(input).TrimEnd('=').Replace('+', '-').Replace('/', '_');
        }


    }
}
