/*
 * COM-visible certificate helper that builds Certificate objects from a file, a .NET stream, a COM
 * stream, a byte array or an X509Certificate. It also adds, removes and looks up certificates in
 * the personal store.
 */
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;

namespace VALVIVEX.Tools.Certificates
{
    [ComVisible(true)]
    [Guid("20B1D418-A2A9-485A-8090-997EB0F67EC2")]
    public interface ICertificateTools
    {
        Certificate LoadCertificateFromFile(string filePath);

        Certificate LoadCertificateFromStream(Stream stream);

        Certificate LoadCertificateFromComStream(VALVIVEX.Tools.ComTypes.IStream stream);

        Certificate CertificateFromByteArray(byte[] buffer);

        void AddCertificateToPersonalStore(Certificate certificate);

        void RemoveCertificateFromPersonalStore(valvivex.lib.Certificates.ICertificateInfo certificateInfo);

        /// <summary>
        /// Hidden from COM, so only .NET callers can enumerate the personal store through this
        /// member.
        /// </summary>
        [ComVisible(false)]
        CertificateCollection LoadCertificatesFromPersonalStore();

        CertificateInfo CreateCertificateInfo(string issuer, string serialNumber);

        Certificate CertificateFromX509Certificate(X509Certificate certificate);

        Certificate FindCertificateInPersonalStoreByDigest(string digest);
    }
}
