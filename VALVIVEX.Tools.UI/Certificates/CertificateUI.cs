using System;
using System.Security.Cryptography.X509Certificates;
using valvivex.lib.Certificates;
using VALVIVEX.Tools.Certificates;
using ICertificateInfo = valvivex.lib.Certificates.ICertificateInfo;

namespace VALVIVEX.Tools.UI.Certificates
{
    /// <summary>
    /// Choice of a certificate with a private key from the personal store, the preferred one (by issuer
    /// and serial number) taken without asking when it is there.
    /// </summary>
    public class CertificateUI : ICertificateUI
    {
        public X509Certificate2 SelectCertificate4PersonalStore(ICertificateInfo preferredCertificate, IntPtr dlgOwnerHandle)
        {
            return SelectCertificateFromPersonalStore(preferredCertificate, dlgOwnerHandle);
        }

        public X509Certificate2 SelectCertificate4PersonalStore(X509Certificate2 preferredCertificate, IntPtr dlgOwnerHandle)
        {
            return SelectCertificateFromPersonalStore(
                preferredCertificate == null ? null : new CertificateInfo(preferredCertificate.Issuer, preferredCertificate.SerialNumber), dlgOwnerHandle);
        }

        public static X509Certificate2 SelectCertificateFromPersonalStore(ICertificateInfo preferredCertificate, IntPtr dlgOwnerHandle)
        {
            var selector = preferredCertificate == null ? null
                : new CertificateSelector { Issuer = preferredCertificate.Issuer, SerialNumber = preferredCertificate.SerialNumber };
            return new ValvivexCertificateUI().SelectCertificateFromPersonalStore(dlgOwnerHandle, selector)?.Certificate;
        }
    }
}
