/*
 * Decides whether a server's TLS certificate is accepted, through a method whose parameters match
 * .NET's RemoteCertificateValidationCallback. Validate first records the presented certificate in
 * LastServerCertificate. It then accepts when the bypass flag is set, when the certificate's
 * thumbprint is on the trusted list, or when there were no SSL policy errors.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Net.Security;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using System.Linq;

namespace valvivex.nia
{
    [ComVisible(false)]
    [Description("Politika pre posudzovanie dôveryhodnosti certifikátov.")]
    [Guid("169F87B6-3D8C-49E1-99EB-B794322508D7")]
    [ClassInterface(ClassInterfaceType.None)]
    public class ServerCertificatePolicy : IServerCertificatePolicy
    {
        private List<string> TrustedCertThumbprints { get; } = new List<string>();
        public bool BypassCertificateValidation { get; set; }

        public void AddTrustedCertThumbprint(string thumbprint)
        {
            // Null and empty both raise ArgumentNullException; duplicates are allowed and do not
            // change the result.
            if (string.IsNullOrEmpty(thumbprint)) throw new System.ArgumentNullException(nameof(thumbprint));
            TrustedCertThumbprints.Add(thumbprint);
        }

        public X509Certificate2 LastServerCertificate { get; private set; }

        X509Certificate IServerCertificatePolicy.LastServerCertificate => LastServerCertificate;

        internal bool Validate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            // Recorded before any check, so a rejected certificate is still available; a null
            // certificate leaves the previous one in place.
            var rawCertData = certificate?.GetRawCertData();
            if (rawCertData != null)
            {
                LastServerCertificate = new X509Certificate2(rawCertData);
            }

            if (BypassCertificateValidation)
                return true;

            var thumbprint = certificate?.GetCertHashString();
            // Case-insensitive, so "ab12cd" matches "AB12CD". A null thumbprint never matches,
            // because Add refuses null.
            if (TrustedCertThumbprints.Contains(thumbprint, System.StringComparer.OrdinalIgnoreCase))
                return true;

            return sslPolicyErrors == SslPolicyErrors.None;
        }

    }
}
