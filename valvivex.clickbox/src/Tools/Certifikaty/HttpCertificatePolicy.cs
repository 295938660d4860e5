/*
 * Validates a TLS server certificate with the RemoteCertificateValidationCallback signature. A
 * certificate is accepted when normal validation found no errors, or when its hash equals a
 * configured digest. Each certificate seen is kept as LastServerCertificate.
 */
using System;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text.RegularExpressions;

namespace valvivex.clickbox.Tools.Certifikaty
{
    public class HttpCertificatePolicy
    {
        private string _trustedCertificateDigest;
        private X509Certificate2 _lastServerCertificate;

        public HttpCertificatePolicy(string trustedCertificateDigest)
        {
            // Dashes and spaces are stripped, so "AB-CD EF" becomes "ABCDEF" to match the form of
            // GetCertHashString.
            if (trustedCertificateDigest != null)
                trustedCertificateDigest = Regex.Replace(trustedCertificateDigest, @"[- ]", String.Empty);
            _trustedCertificateDigest = trustedCertificateDigest;
        }

        public string TrustedCertificateDigest
        {
            get { return _trustedCertificateDigest; }
        }
        public X509Certificate2 LastServerCertificate
        {
            get { return _lastServerCertificate; }
        }

        public virtual bool CertificateValidationMethod(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            // The certificate is stored before the decision, so it is also available after a
            // rejection.
            if (certificate != null)
                _lastServerCertificate = new X509Certificate2(certificate.Export(X509ContentType.Cert));

            if (sslPolicyErrors == SslPolicyErrors.None) return true;

            // Any SSL policy error is overlooked when the hash equals the digest, ignoring case. A
            // null digest never matches.
            if (certificate != null && String.Equals(certificate.GetCertHashString(), TrustedCertificateDigest, StringComparison.InvariantCultureIgnoreCase)) return true;

            return false;
        }
    }
}
