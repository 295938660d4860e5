using valvivex.lib.Certificates;

namespace VALVIVEX.Tools.UI.Certificates
{
    /// <summary>
    /// What a certificate dialog lists: with or without certificates lacking a private key or expired,
    /// and from which issuers (none given: all).
    /// </summary>
    public class CertificateFormSettings : ICertificateFormSettings, ICertificateFilter
    {
        public bool? ShowCertificatesWithoutPrivateKey { get; set; }
        public bool? ShowExpiredCertificates { get; set; }
        public string[] SupportedAuthorities { get; set; }

        bool ICertificateFilter.ShowCertificatesWithoutPrivateKey => ShowCertificatesWithoutPrivateKey ?? false;
        bool ICertificateFilter.ShowExpiredCertificates => ShowExpiredCertificates ?? false;
    }
}
