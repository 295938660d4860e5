namespace valvivex.nia
{
    /// <summary>
    /// Udaje o certifikate z X509Certificate2 + pin
    /// </summary>
    public interface ICertificateInfo
    {
        /// <summary>
        /// Derived from an X509Certificate2, with the PIN carried alongside it.
        /// </summary>
        string HashString { get; }
        string Issuer { get; }
        string SerialNumber { get; }
        string Pin { get; }



    }
}
