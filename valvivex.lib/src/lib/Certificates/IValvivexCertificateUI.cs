using System;
using System.Security.Cryptography.X509Certificates;

namespace valvivex.lib.Certificates
{
    /// <summary>
    /// Selection settings can be saved as text and loaded again, so the chosen certificate can be
    /// stored in a configuration and offered next time.
    /// </summary>
    public interface IValvivexCertificateUI
    {
        //Tvorba dialogových parametrů
        ICertificateFormSettings CreateCertificateFormSettings();

        //Tvorba parametrů pro výběr certifikátu
        ICertificateSelector CreateCertificateSelector();

        //Tvorba parametrů pro výběr certifikátu - načtení z XML
        ICertificateSelector LoadCertificateSelector(string serializedCertificateSelector);

        //Tvorba parametrů pro výběr certifikátu - uložení do XML
        string SaveCertificateSelector(ICertificateSelector certificateSelector);

        //Výběr certifikátu z lokálního úložiště
        ICertificateDescriptor2 SelectCertificateFromPersonalStore(System.IntPtr dlgOwner, ICertificateSelector initCertificate);

        //Výběr certifikátu ze serverového úložiště
        ICertificateDescriptor SelectCertificateFromServerStore(System.IntPtr dlgOwner, ICertificateFormSettings certificateFormSettings, ICertificateSelector initCertificate, ICertificateRepository catalog);
    }
}
