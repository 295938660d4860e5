/*
 * Wraps one X509Certificate2 as a Certificate and exposes its names, validity, key usages and CRL
 * file name as strings for display and lookup. Subject and issuer common names and the subject
 * serial number are pulled out of the distinguished-name text by regex. Equality and the ==
 * operator compare issuer and serial number, so a Certificate can be matched against a bare
 * CertificateInfo or a raw X509Certificate.
 */
using System;
using System.Linq;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Text.RegularExpressions;
using System.Text;
using valvivex.clickbox.Properties;
using System.Security.Cryptography;

namespace valvivex.clickbox.Tools.Certifikaty
{
    /// <summary>
    /// Pin always returns an empty string here. The constructor is internal, so instances come from
    /// the helper classes in this assembly.
    /// </summary>
    public class Certificate : ICertificate, ICertificateInfo
    {
        private X509Certificate2 _innerCertificate;

        #region ICertificateInfo Members

        public X509Certificate2 InnerCertificate { get { return _innerCertificate; } }

        public string Subject { get { return InnerCertificate.Subject; } }
        /// <summary>
        /// The CN is parsed out of the distinguished-name string by GetCN. The result is null when
        /// the name has no CN part.
        /// </summary>
        public string SubjectCN { get { return GetCN(InnerCertificate.SubjectName.Name); } }
        public string SubjectSerialNumber { get { return GetSerialNumber(InnerCertificate.SubjectName.Name); } }

        public string GetNameInfoSubjectCN { get { return InnerCertificate.GetNameInfo(X509NameType.SimpleName, false); } }
        public string GetNameInfoSubjectEmail { get { return InnerCertificate.GetNameInfo(X509NameType.EmailName, false); } }

        public string Issuer { get { return InnerCertificate.Issuer; } }
        public string IssuerCN { get { return GetCN(InnerCertificate.IssuerName.Name); } }
        public string GetNameInfoIssuerCN { get { return InnerCertificate.GetNameInfo(X509NameType.DnsName, true); } }

        public string CRLFileName
        {
            get
            {
                string result = "";
                var ext = InnerCertificate.Extensions["2.5.29.31"]; // CRL Distribution Points - CdoNTAuth.CDO_OID_X509V3_CRL_DISTRIBUTION_POINT
                if (ext != null)
                {
                   var crlDistributionPoints = new System.Security.Cryptography.AsnEncodedData(ext.Oid, ext.RawData).Format(false);
                    var urlPattern = new Regex(@"http://[^ \s,]+");
                    result = Path.GetFileName(urlPattern.Match(crlDistributionPoints).Value);
                }
                return result;
            }
        }

        public string KeyUsage
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                X509KeyUsageExtension ext = (X509KeyUsageExtension)InnerCertificate.Extensions["2.5.29.15"]; // Key Usages - CdoNTAuth.CDO_OID_X509V3_KEY_USAGES
                if (ext != null)
                {
                    // Every X509KeyUsageFlags value is tested against the extension. Each set flag
                    // is shown by its resource text when one exists, and otherwise by its enum
                    // name.
                    foreach (X509KeyUsageFlags flag in Enum.GetValues(typeof(X509KeyUsageFlags)))
                    {
                        // None has the value 0, so it never passes this test.
                        if ((flag & ext.KeyUsages) != 0)
                        {
                            if (sb.Length > 0)
                                sb.Append(", ");
                            string s = Resources.ResourceManager.GetString(flag.ToString(), Resources.Culture);
                            if (string.IsNullOrEmpty(s))
                                sb.Append(flag.ToString());
                            else
                                sb.Append(s);
                        }
                    }
                }
                // Null is returned, not an empty string, when the extension is missing or no flag
                // is set.
                if (sb.Length > 0)
                    return sb.ToString();
                else
                    return null;
            }
        }

        public string EnhancedKeyUsage
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                X509EnhancedKeyUsageExtension ext = (X509EnhancedKeyUsageExtension)InnerCertificate.Extensions["2.5.29.37"]; // Extended Key Usage (EKU) - new Oid("2.5.29.37", "2.5.29.37")
                if (ext != null)
                {
                    foreach (Oid oid in ext.EnhancedKeyUsages)
                    {
                        if (sb.Length > 0)
                            sb.Append(", ");
                        // Each usage OID is shown by its friendly name, for example "Client
                        // Authentication".
                        sb.Append(oid.FriendlyName);
                    }
                }
                if (sb.Length > 0)
                    return sb.ToString();
                else
                    return null;
            }
        }

        public string FriendlyName { get { return InnerCertificate.FriendlyName; } }

        public DateTime NotAfter { get { return InnerCertificate.NotAfter; } }
        public DateTime NotBefore { get { return InnerCertificate.NotBefore; } }
        public bool HasPrivateKey { get { return InnerCertificate.HasPrivateKey; } }

        public bool HardwareDevice
        {
            get
            {
                // The private key is cast to RSACryptoServiceProvider. A certificate with no
                // private key, or with a key of another type, throws here instead of returning
                // false.
                return ((RSACryptoServiceProvider)this.InnerCertificate.PrivateKey).CspKeyContainerInfo.HardwareDevice;
            }
        }
        public string SerialNumber { get { return InnerCertificate.SerialNumber; } }
        public string Thumbprint { get { return InnerCertificate.Thumbprint; } }
        public string Pin { get { return ""; } }

        #endregion

        private string GetCN(string value)
        {
            if (!String.IsNullOrEmpty(value))
            {
                // Splits the name into comma-separated parts while keeping commas inside double
                // quotes, so O="A, B" stays one part.
                string multirowPattern = @"(?-m)(?<stmt>([^"",]*""[^""]*"")*[^"",]*)(,|$)";
                // Matches a part that starts with CN=, in any case and with optional spaces. A
                // quoted value is captured without its quotes; an unquoted value is captured with
                // trailing spaces trimmed.
                string cnPattern = @"(?i)(?s)(?-m)^\s*CN\s*=\s*(""(?<value>.*)""\s*$|(?<value>.*?)\s*$)";

                // Parts are tried left to right and the first CN part wins, so "CN=Alice, O=X"
                // yields "Alice".
                for (Match multirowMatch = Regex.Match(value, multirowPattern);
                    multirowMatch.Success;
                    multirowMatch = multirowMatch.NextMatch())
                {
                    Match cnMatch = Regex.Match(multirowMatch.Result("${stmt}"), cnPattern);
                    if (cnMatch.Success)
                        return cnMatch.Result("${value}");
                }
            }
            return null;
        }

        /// <summary>
        /// Uses the same splitting as GetCN but looks for a SERIALNUMBER= part. For example,
        /// "SERIALNUMBER=123, CN=Alice" yields "123", and a name without that part yields null.
        /// </summary>
        private string GetSerialNumber(string value)
        {
            if (!String.IsNullOrEmpty(value))
            {
                string multirowPattern = @"(?-m)(?<stmt>([^"",]*""[^""]*"")*[^"",]*)(,|$)";
                string snPattern = @"(?i)(?s)(?-m)^\s*SERIALNUMBER\s*=\s*(""(?<value>.*)""\s*$|(?<value>.*?)\s*$)";

                for (Match multirowMatch = Regex.Match(value, multirowPattern);
                    multirowMatch.Success;
                    multirowMatch = multirowMatch.NextMatch())
                {
                    Match snMatch = Regex.Match(multirowMatch.Result("${stmt}"), snPattern);
                    if (snMatch.Success)
                        return snMatch.Result("${value}");
                }
            }
            return null;
        }

        internal Certificate(X509Certificate2 innerCertificate)
        {
            // Rejecting null here lets every property dereference the wrapped certificate without
            // a check.
            if (innerCertificate == null)
                throw new ArgumentNullException("innerCertificate");
            _innerCertificate = innerCertificate;
        }

        /// <summary>
        /// Two certificates are equal when issuer and serial number match, ignoring case under the
        /// current culture. The other object may be any ICertificateInfo, including another
        /// Certificate, or an X509Certificate whose serial number comes from GetSerialNumberString.
        /// Any other object is unequal.
        /// </summary>
        public override bool Equals(object obj)
        {
            ICertificateInfo ci = obj as ICertificateInfo;
            if (ci != null)
            {
                return Issuer.Equals(ci.Issuer, StringComparison.CurrentCultureIgnoreCase) &&
                    SerialNumber.Equals(ci.SerialNumber, StringComparison.CurrentCultureIgnoreCase);
            }
            else
            {
                X509Certificate c = obj as X509Certificate;
                return c != null && (
                    Issuer.Equals(c.Issuer, StringComparison.CurrentCultureIgnoreCase) &&
                    SerialNumber.Equals(c.GetSerialNumberString(), StringComparison.CurrentCultureIgnoreCase));
            }
        }

        public override int GetHashCode()
        {
            return _innerCertificate.GetHashCode();
        }

        public override string ToString()
        {
            return _innerCertificate.ToString();
        }

        public static bool operator ==(Certificate certificate, ICertificateInfo ci)
        {
            // ReferenceEquals avoids calling this operator recursively. Two nulls are equal,
            // exactly one null is unequal, and otherwise Equals decides.
            if (object.ReferenceEquals(certificate, null))
                return ci == null;
            else if (ci == null)
                return false;
            else
                return certificate.Equals(ci);
        }

        public static bool operator !=(Certificate certificate, ICertificateInfo ci)
        {
            return !(certificate == ci);
        }
    }
}
