/*
 * Declares a COM-visible dialog that picks an X509Certificate2 from the personal store, given an
 * owner window handle and a preferred certificate as either ICertificateInfo or X509Certificate2.
 */
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;

namespace valvivex.lib.Certificates
{
    [ComVisible(true)]
    [Guid("0B123D4D-7FF9-4EEE-8A71-7C3AEA34B683")]
    public interface ICertificateUI
    {
        X509Certificate2 SelectCertificate4PersonalStore(ICertificateInfo preferredCertificate, System.IntPtr dlgOwnerHandle);
        X509Certificate2 SelectCertificate4PersonalStore(X509Certificate2 preferredCertificate, System.IntPtr dlgOwnerHandle);
    }

}
