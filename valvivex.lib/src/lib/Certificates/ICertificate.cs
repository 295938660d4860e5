/*
 * Declares read-only certificate views. ICertificate adds naming, usage, validity and thumbprint
 * details to the issuer and serial of ICertificateInfo, and ICertificate2 also hands out an
 * X509Certificate2 for .NET callers.
 */
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;

namespace valvivex.lib.Certificates
{
    /// <summary>
    /// The fixed Guid is the interface ID that COM clients bind to, so it must not change while
    /// registered clients depend on it.
    /// </summary>
    [ComVisible(true)]
    [Guid("FC3AAE2F-8C76-4e85-BF52-E0693F2DA5C9")]
    public interface ICertificate : ICertificateInfo
    {
        string Subject
        {
            get;
        }

        string SubjectCN
        {
            get;
        }

        string IssuerCN
        {
            get;
        }

        string KeyUsage
        {
            get;
        }

        string EnhancedKeyUsage
        {
            get;
        }

        string FriendlyName
        {
            get;
        }

        System.DateTime NotAfter
        {
            get;
        }

        System.DateTime NotBefore
        {
            get;
        }

        bool HasPrivateKey
        {
            get;
        }

        string Thumbprint
        {
            get;
        }

    }

    public interface ICertificate2 : ICertificate, ICertificateInfo
    {
        X509Certificate2 Certificate
        {
            get;
        }

    }

}
