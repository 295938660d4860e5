/*
 * Describes a certificate by issuer, serial number, thumbprint and PIN, without holding the
 * certificate itself. GetCertificate resolves that description through CertStoreHelper and keeps
 * only a certificate with a private key that has not yet expired. fromXml fills the description
 * from an XML user document and resolves it in one step.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using System.Xml;
using System.Runtime.InteropServices;
using valvivex.clickbox.logger;

namespace valvivex.clickbox.Tools.Certifikaty
{
    [ComVisible(false)]
    public class CertificateInfo : ICertificateInfo
    {
        public String Issuer { get; set; }
        public String SerialNumber { get; set; }
        public String Thumbprint { get; set; }
        public String Pin { get; set; }

        public CertificateInfo()
        {
        }

        /// <summary>
        /// When a thumbprint is given, issuer and serial number are optional. Without one, both
        /// must be non-empty. Nothing is trimmed here, unlike in
        /// CertificateHelpe.CreateCertificateInfo.
        /// </summary>
        public CertificateInfo(string issuer, string serialNumber, string thumbprint, string pin)
            : this()
        {
            if (string.IsNullOrEmpty(thumbprint))
            {
                if (string.IsNullOrEmpty(issuer))
                {
                    throw new ArgumentNullException("issuer");
                }

                if (string.IsNullOrEmpty(serialNumber))
                {
                    throw new ArgumentNullException("serialNumber");
                }
            }

            this.Issuer = issuer;
            this.SerialNumber = serialNumber;
            this.Thumbprint = thumbprint;
            this.Pin = pin;
        }

        /// <summary>
        /// Looks in the external list first and then the personal store. Returns null when no
        /// certificate is found, when it has no private key, or when its NotAfter is already past.
        /// </summary>
        public X509Certificate2 GetCertificate()
        {
            CertStoreHelper helper = new CertStoreHelper();
            X509Certificate2 ret = helper.GetCertificateFromStore(this);

            if (ret == null) return null;
            if (ret.PrivateKey == null) return null;

            if (ret.NotAfter < DateTime.Now)
            {
                return null;
            }

            return ret;
        }
        
        /// <summary>
        /// Reads the osobniCertifikat children of the root. The hash becomes the Thumbprint with
        /// spaces removed and uppercased, so "ab 12" gives "AB12". Issuer, serialnumber and pin are
        /// copied. The object is created by the parameterless constructor, so the issuer and
        /// serial-number checks are skipped.
        /// </summary>
        public static X509Certificate2 fromXml(XmlDocument xmlUser)
        {
            CertificateInfo ci = null;
            if (xmlUser.DocumentElement.SelectNodes("osobniCertifikat") != null)
            {
                if (xmlUser.DocumentElement.SelectSingleNode("osobniCertifikat/hash") != null)
                {
                    if (ci == null) ci = new CertificateInfo();
                    ci.Thumbprint = xmlUser.DocumentElement.SelectSingleNode("osobniCertifikat/hash").InnerText.Replace(" ", string.Empty).ToUpper();
                }
                if (xmlUser.DocumentElement.SelectSingleNode("osobniCertifikat/issuer") != null)
                {
                    if (ci == null) ci = new CertificateInfo();
                    // A literal &quot; in the text becomes a quote, so that it matches the store's
                    // issuer string.
                    ci.Issuer = xmlUser.DocumentElement.SelectSingleNode("osobniCertifikat/issuer").InnerText.Replace("&quot;", "\"");
                }
                if (xmlUser.DocumentElement.SelectSingleNode("osobniCertifikat/serialnumber") != null)
                {
                    if (ci == null) ci = new CertificateInfo();
                    ci.SerialNumber = xmlUser.DocumentElement.SelectSingleNode("osobniCertifikat/serialnumber").InnerText;
                }
                if (xmlUser.DocumentElement.SelectSingleNode("osobniCertifikat/pin") != null)
                {
                    if (ci == null) ci = new CertificateInfo();
                    ci.Pin = xmlUser.DocumentElement.SelectSingleNode("osobniCertifikat/pin").InnerText;
                }
            }

            // With none of the four children present, ci stays null and the lookup is skipped, so
            // the result is null.
            return ci?.GetCertificate();
        }
    }
}
