/*
 * Adds a selection from a certificate repository that takes the same form settings, initial
 * selector and repository as SelectCertificateFromServerStore, plus a caption.
 */
using System;
using System.Security.Cryptography.X509Certificates;

namespace valvivex.lib.Certificates
{
    public interface IValvivexCertificateUI2 : IValvivexCertificateUI
    {
        ICertificateDescriptor SelectCertificateFromRepository(System.IntPtr dlgOwner, ICertificateFormSettings certificateFormSettings, ICertificateSelector initCertificate, ICertificateRepository catalog, string caption);
    }
}
