using System.Xml.Serialization;
using valvivex.lib.Certificates;

namespace VALVIVEX.Tools.UI.Certificates
{
    /// <summary>
    /// Names the certificate a dialog should take: by thumbprint, or by issuer and serial number.
    /// </summary>
    [XmlRoot("CertificateSelector")]
    public class CertificateSelector : ICertificateSelector
    {
        public string Issuer { get; set; }
        public string SerialNumber { get; set; }
        public string Thumbprint { get; set; }

        /// <summary>
        /// Whether the certificate is the one named (thumbprint first, else issuer and serial number).
        /// </summary>
        public static bool Names(ICertificateSelector selector, ICertificateDescriptor certificate)
        {
            if (selector == null || certificate == null)
                return false;
            if (!string.IsNullOrWhiteSpace(selector.Thumbprint))
                return string.Equals(Normalize(selector.Thumbprint), Normalize(certificate.Thumbprint), System.StringComparison.OrdinalIgnoreCase);
            return !string.IsNullOrWhiteSpace(selector.SerialNumber)
                && string.Equals(Normalize(selector.SerialNumber), Normalize(certificate.SerialNumber), System.StringComparison.OrdinalIgnoreCase)
                && (string.IsNullOrWhiteSpace(selector.Issuer) || string.Equals(selector.Issuer, certificate.Issuer, System.StringComparison.OrdinalIgnoreCase));
        }

        private static string Normalize(string hex) => hex?.Replace(" ", string.Empty).TrimStart('0');
    }
}
