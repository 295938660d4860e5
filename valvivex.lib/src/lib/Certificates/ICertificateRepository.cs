/*
 * Imports raw certificate bytes with a password, returning a report, and loads server certificates
 * filtered by an ICertificateFilter.
 */
using System.Security.Cryptography.X509Certificates;

namespace valvivex.lib.Certificates
{
    public interface ICertificateRepository
    {
        //Import certifikátu
        ICertificateImportReport ImportCertificate(byte[] rawCertificate, string password);

        //Načtení certifikátu
        ICertificateDescriptor[] LoadServerCertificates(ICertificateFilter filter);
    }
}
