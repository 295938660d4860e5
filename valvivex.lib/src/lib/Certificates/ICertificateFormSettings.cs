namespace valvivex.lib.Certificates
{
    /// <summary>
    /// The settings are nullable, unlike ICertificateFilter; null means the setting was not given.
    /// </summary>
    public interface ICertificateFormSettings
    {
        //Zobrazovat certifikáty bez soukromého klíče?
        bool? ShowCertificatesWithoutPrivateKey { get; set; }

        //Zobrazovat expirované certifikáty?
        bool? ShowExpiredCertificates { get; set; }

        //Podporované autority Defaultně pocháze z AUTID položky v Govermark manifestu modulu
        string[] SupportedAuthorities { get; set; }
    }
}
