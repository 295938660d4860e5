/*
 * COM-visible with a fixed GUID; it toggles the certificate-validation bypass, accepts trusted
 * thumbprints and exposes the last server certificate.
 */
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;

namespace valvivex.bradelix.Interfaces
{
    [ComVisible(true)]
    [Guid("95BE9365-E24A-4543-8A0F-69BEA165AA96")]
    internal interface IServerCertificatePolicy
    {
        bool BypassCertificateValidation { get; set; }
        void AddTrustedCertThumbprint(string thumbprint);
        X509Certificate LastServerCertificate { get; }
    }
}
