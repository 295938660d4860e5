/*
 * Certificate contracts for COM clients: certificate info identified by issuer and serial number,
 * and a full certificate exposing its X.509 fields as strings, dates and flags.
 */
using valvivex.lib.Certificates;
using System;
using System.Runtime.InteropServices;

namespace VALVIVEX.Tools.Certificates
{
    [ComVisible(true)]
    public interface ICertificateInfo : valvivex.lib.Certificates.ICertificateInfo
    {
        string Issuer { get; }

        string SerialNumber { get; }
    }

    [ComVisible(true)]
    public interface ICertificate : ICertificate2
    {
        string Issuer { get; }

        string SerialNumber { get; }

        string Subject { get; }

        string SubjectCN { get; }

        string IssuerCN { get; }

        string KeyUsage { get; }

        string EnhancedKeyUsage { get; }

        string FriendlyName { get; }

        /// <summary>
        /// NotBefore and NotAfter bound the validity period.
        /// </summary>
        DateTime NotAfter { get; }

        DateTime NotBefore { get; }

        bool HasPrivateKey { get; }

        string Thumbprint { get; }
    }
}
