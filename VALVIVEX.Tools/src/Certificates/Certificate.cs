/*
 * Wraps an X509Certificate2 for COM and .NET callers, exposing its names, dates, key usages and
 * identifiers as properties that read straight through to the wrapped certificate. The constructor
 * stores the certificate through a private setter that also builds an issuer-plus-serial
 * CertificateInfo, so each instance carries that identity from the start. Equality ignores the
 * certificate bytes and compares only issuer and serial number, against either an issuer/serial
 * descriptor or a raw X509Certificate. The == and != overloads route through that same comparison.
 */
using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography.X509Certificates;
using System.Runtime.InteropServices;

namespace VALVIVEX.Tools.Certificates
{
    /// <summary>
    /// Certifikát.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("6C6A8D67-A3DF-4c23-9F10-75207966BE90")]
    public class Certificate :  ICertificate, valvivex.lib.Certificates.ICertificate2, valvivex.lib.Certificates.ICertificateInfo, valvivex.lib.Certificates.ICertificateDescriptor2
    {
        private X509Certificate2 _innerCertificate;

        /// <summary>
        /// The backing field is assigned first because Issuer and SerialNumber read through
        /// InnerCertificate and must already see the new value when CertificateInfo is built.
        /// CertificateInfo trims both strings and throws ArgumentNullException when either is
        /// blank, so a certificate without an issuer or serial cannot be wrapped.
        /// </summary>
        private X509Certificate2 innerCertificate
        {
            get { return _innerCertificate; }
            set
            {
                _innerCertificate = value;
                CertificateInfo = (value != null) ? new CertificateInfo(this.Issuer, this.SerialNumber) : null;
            }
        }

        public ICertificateInfo CertificateInfo { get; set; }

        /// <summary>
        /// Vnitřní, vystavovaný certifikát
        /// </summary>
        public X509Certificate2 InnerCertificate
        {
            get { return this.innerCertificate; }
        }

        /// <summary>
        /// Název certifikovaného subjektu.
        /// </summary>
        public string Subject
        {
            get { return this.InnerCertificate.Subject; }
        }

        /// <summary>
        /// Přítomné jméno certifikovaného subjektu.
        /// </summary>
        public string SubjectCN
        {
            // Returns only the CN part of the subject distinguished name, found by GetCN, or null
            // when the name has no CN.
            get { return GetCN(this.InnerCertificate.SubjectName.Name); }
        }

        /// <summary>
        /// Název vydavatele certifikátu.
        /// </summary>
        public string Issuer
        {
            get { return this.InnerCertificate.Issuer; }
        }

        /// <summary>
        /// Přítomné jméno vydavatele certifikátu.
        /// </summary>
        public string IssuerCN
        {
            get { return GetCN(this.InnerCertificate.IssuerName.Name); }
        }

        /// <summary>
        /// Definice způsobu použití klíče.
        /// </summary>
        public string KeyUsage
        {
            get
            {
                StringBuilder 
                    sb = new StringBuilder();
                X509KeyUsageExtension 
                    ext = (X509KeyUsageExtension)this.InnerCertificate.Extensions["2.5.29.15"];
                if (ext != null)
                {
                    // Enum.GetValues lists the flags in ascending numeric order, and None (0)
                    // never passes the bit test. For usages 192 (DigitalSignature 128 |
                    // NonRepudiation 64), NonRepudiation is appended first and DigitalSignature
                    // second, separated by a comma and a space.
                    foreach (X509KeyUsageFlags kuf in Enum.GetValues(typeof(X509KeyUsageFlags)))
                    {
                        if ((kuf & ext.KeyUsages) != 0)
                        {
                            if (sb.Length > 0)
                                sb.Append(", ");
                            // Each flag name is looked up as a resource key in the resource
                            // culture, so a localized label replaces the enum name where one
                            // exists. A missing or empty entry falls back to the plain name.
                            string v = Properties.Resources.ResourceManager.GetString(kuf.ToString(), Properties.Resources.Culture);
                            if (String.IsNullOrEmpty(v))
                                sb.Append(kuf.ToString());
                            else
                                sb.Append(v);
                        }
                    }
                }
                if (sb.Length > 0)
                    return sb.ToString();
                return null;
            }
        }

        public string EnhancedKeyUsage
        {
            get
            {
                StringBuilder
                    sb = new StringBuilder();
                X509EnhancedKeyUsageExtension
                    ext = (X509EnhancedKeyUsageExtension)this.InnerCertificate.Extensions["2.5.29.37"];
                if (ext != null)
                {
                    foreach (System.Security.Cryptography.Oid eku in ext.EnhancedKeyUsages)
                    {
                        if (sb.Length > 0)
                            sb.Append(", ");
                        sb.Append(eku.FriendlyName);
                    }
                }
                if (sb.Length > 0)
                    return sb.ToString();
                return null;
            }
        }

        /// <summary>
        /// Zobrazovací název certifikátu.
        /// </summary>
        public string FriendlyName
        {
            get { return this.InnerCertificate.FriendlyName; }
        }

        /// <summary>
        /// Datum ukončení platnosti certifikátu.
        /// </summary>
        public DateTime NotAfter
        {
            get { return this.InnerCertificate.NotAfter; }
        }

        /// <summary>
        /// Datum zahájení platnosti certifikátu.
        /// </summary>
        public DateTime NotBefore
        {
            get { return this.InnerCertificate.NotBefore; }
        }

        /// <summary>
        /// Dává informaci o tom jestli je přiložen klíč ke certifikátu true a false v opačném případě.
        /// </summary>
        public bool HasPrivateKey
        {
            get { return this.InnerCertificate.HasPrivateKey; }
        }

        /// <summary>
        /// Sériové číslo.
        /// </summary>
        public string SerialNumber
        {
            get { return InnerCertificate.SerialNumber; }
        }

        /// <summary>
        /// Hash
        /// </summary>
        public string Thumbprint
        {
            get { return InnerCertificate.Thumbprint; }
        }

        X509Certificate2 valvivex.lib.Certificates.ICertificateDescriptor2.Certificate => InnerCertificate;

        X509Certificate2 valvivex.lib.Certificates.ICertificate2.Certificate => InnerCertificate;

        /// <summary>
        /// Vytvoří novou instanci certifikátu z inicializovaného X509Certificate2. Nepodařilo se mi nijak zrušit privátní
        /// konstruktor X509Certificate2, tak tady máme chatrný objekt.
        /// </summary>
        public Certificate(X509Certificate2 innerCertificate)
        {
            // Assigning through the private setter rather than the field is what creates
            // CertificateInfo. A null argument throws before anything is stored.
            this.innerCertificate = innerCertificate ?? throw new ArgumentNullException("innerCertificate");
        }

        /// <summary>
        /// Získá z CN informaci o uživateli certifikátu.
        /// </summary>
        private static string GetCN(string value)
        {
            if (!String.IsNullOrEmpty(value))
            {
                // pattern1 splits a distinguished name at commas that lie outside double-quoted
                // runs. pattern2 accepts a piece of the form CN = value, case-insensitive, and
                // returns the value without surrounding quotes or trailing whitespace. For O="A,
                // B", CN=Server 1 the first piece fails pattern2, the second yields Server 1, and
                // later CN pieces are never reached.
                string
                    pattern1 = @"(?-m)(?<stmt>([^"",]*""[^""]*"")*[^"",]*)(,|$)",
                    pattern2 = @"(?i)(?s)(?-m)^\s*CN\s*=\s*(""(?<value>.*)""\s*$|(?<value>.*?)\s*$)";
                for (var m = System.Text.RegularExpressions.Regex.Match(value, pattern1); m.Success; m = m.NextMatch())
                {
                    var m2 = System.Text.RegularExpressions.Regex.Match(m.Result("${stmt}"), pattern2);
                    if (m2.Success)
                        return m2.Result("${value}");
                }
            }
            return null;
        }


        /// <summary>
        /// Because Certificate itself implements the library ICertificateInfo, comparing two
        /// Certificate instances takes this first branch. Issuer strings are compared as given,
        /// with current-culture case-insensitive rules, without the distinguished-name
        /// normalization used by CertificateTools.Equals.
        /// </summary>
        public override bool Equals(object obj)
        {
            if(obj is valvivex.lib.Certificates.ICertificateInfo oICI)
                return this.Issuer.Equals(oICI.Issuer, StringComparison.CurrentCultureIgnoreCase) && 
                this.SerialNumber.Equals(oICI.SerialNumber, StringComparison.CurrentCultureIgnoreCase);
            // A raw X509Certificate is matched by its issuer and the hex serial from
            // GetSerialNumberString. Any other type, including null, is unequal.
            if(obj is X509Certificate oX509C)
                return this.Issuer.Equals(oX509C.Issuer, StringComparison.CurrentCultureIgnoreCase) &&
                this.SerialNumber.Equals(oX509C.GetSerialNumberString(), StringComparison.CurrentCultureIgnoreCase);
            return false;
        }

        public override int GetHashCode()
        {
            return innerCertificate.GetHashCode();
        }

        public override string ToString()
        {
            return innerCertificate.ToString();
        }

        /// <summary>
        /// Casts the argument to the library interface so the null-aware operator below does the
        /// work. The cast succeeds for null and for objects implementing both interfaces, such as
        /// CertificateInfo; any other object makes it throw InvalidCastException.
        /// </summary>
        public  static bool operator !=(Certificate certificate, ICertificateInfo ci)
        {
            return !(certificate == (valvivex.lib.Certificates.ICertificateInfo)ci);
        }

        public static bool operator ==(Certificate certificate, ICertificateInfo ci)
        {
            return certificate == (valvivex.lib.Certificates.ICertificateInfo)ci;
        }

        #region polymorfní přetížení pro interface
        /// <summary>
        /// Uses is null so the checks do not recurse into this operator. Two nulls are equal, a
        /// single null is unequal, and otherwise Equals decides.
        /// </summary>
        public static bool operator ==(Certificate certificate, valvivex.lib.Certificates.ICertificateInfo ci)
        {
            if (certificate is null)
                return (ci is null);
            if (ci is null)
                return false;
            return certificate.Equals(ci);
        }
        public static bool operator !=(Certificate certificate, valvivex.lib.Certificates.ICertificateInfo ci)
        {
            return !(certificate == ci);
        }
        #endregion
    }
}
