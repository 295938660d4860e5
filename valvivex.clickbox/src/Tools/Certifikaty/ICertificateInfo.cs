using System;

namespace valvivex.clickbox.Tools.Certifikaty
{
    /// <summary>What identifies a certificate in a store: issuer and serial number, or the thumbprint; with the PIN of its device.</summary>
    public interface ICertificateInfo
    {
        string Issuer { get; }
        string SerialNumber { get; }
        string Thumbprint { get; }
        string Pin { get; }
    }

    /// <summary>A certificate as the screens show it.</summary>
    public interface ICertificate : ICertificateInfo
    {
        string Subject { get; }
        string SubjectCN { get; }
        string IssuerCN { get; }
        string KeyUsage { get; }
        string EnhancedKeyUsage { get; }
        string FriendlyName { get; }
        DateTime NotAfter { get; }
        DateTime NotBefore { get; }
        bool HasPrivateKey { get; }
    }
}
