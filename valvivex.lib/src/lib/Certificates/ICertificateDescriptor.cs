using System;
using System.Security.Cryptography.X509Certificates;

namespace valvivex.lib.Certificates
{
    /// <summary>
    /// A certificate described as plain values, for server stores where the certificate object
    /// itself may be missing.
    /// </summary>
    public interface ICertificateDescriptor
    {
        //Extra key usage
        string EnhancedKeyUsage { get; }

        //Přátelský název
        string FriendlyName { get; }

        //Je k dispozici soukromý klíč?
        bool HasPrivateKey { get; }

        //Vydavatel
        string Issuer { get; }

        //Informace o užití klíče
        string KeyUsage { get; }

        //Datum expirace
        DateTime NotAfter { get; }

        //Datum počátku platnosti
        DateTime NotBefore { get; }

        //Sériové číslo
        string SerialNumber { get; }

        string Subject { get; }

        //Thumbprint certifikátu
        string Thumbprint { get; }
    }

    /// <summary>
    /// Adds the certificate itself, for results from the local store.
    /// </summary>
    public interface ICertificateDescriptor2 : ICertificateDescriptor
    {
        X509Certificate2 Certificate { get; }
    }
}
