namespace valvivex.lib.Certificates
{
    /// <summary>
    /// Plain booleans, so a filter always makes a definite choice for both options.
    /// </summary>
    public interface ICertificateFilter
    {
        //Zobrazovat i certifikáty bez soukromého klíče?
        bool ShowCertificatesWithoutPrivateKey { get; }

        //Zobrazovat i expirované certifikáty?
        bool ShowExpiredCertificates { get; }
    }
}
