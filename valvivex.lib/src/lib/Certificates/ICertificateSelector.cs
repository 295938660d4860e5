/*
 * Holds a settable issuer, serial number and thumbprint, the form in which IValvivexCertificateUI
 * takes its initCertificate.
 */
namespace valvivex.lib.Certificates
{
    public interface ICertificateSelector
    {
        //Issuer
        string Issuer { get; set; }

        //Serial Number
        string SerialNumber { get; set; }

        //Thumbprint certifikátu
        string Thumbprint { get; set; }
    }
}
