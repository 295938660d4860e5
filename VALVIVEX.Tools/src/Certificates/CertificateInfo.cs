using System;
using valvivex.lib.Certificates;
using System.Runtime.InteropServices;

namespace VALVIVEX.Tools.Certificates
{
    /// <summary>
    /// Popisovac certifikátu.
    /// </summary>
    /// <remarks>
    /// Certifikát je potřeba identifikovat i když nejsou přítomny jeho data. V takovýchto případech je možné ho identifikovat však pomocí dvojice
    /// issuera a sériového čísla. To je tato třída.</remarks>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("AE2BCDE3-5237-4512-AD65-BAC78B25FB30")]
    [Serializable]
    public class CertificateInfo : ICertificateInfo, valvivex.lib.Certificates.ICertificateInfo
    {
        private string _issuer;
        private string _serialNumber;

        /// <summary>
        /// Inicializuje instanci třídy
        /// </summary>
        /// <param name="issuer">Vydavatel</param>
        /// <param name="serialNumber">Sériové číslo</param>
        /// <exception cref="ArgumentNullException"><paramref name="issuer"/> or <paramref name="serialNumber"/> is <c>null</c>.</exception>
        public CertificateInfo(string issuer, string serialNumber)
        {
            // Both values are trimmed before storing, and a blank value is rejected with
            // ArgumentNullException just as null is.
            if (issuer == null || (issuer = issuer.Trim()) == String.Empty)
                throw new ArgumentNullException("issuer");
            if (serialNumber == null || (serialNumber = serialNumber.Trim()) == String.Empty)
                throw new ArgumentNullException("serialNumber");

            this._issuer = issuer;
            this._serialNumber = serialNumber;
        }

        /// <summary>
        /// Vydavatel.
        /// </summary>
        public string Issuer
        {
            get { return this._issuer; }
        }

        /// <summary>
        /// Sériové číslo.
        /// </summary>
        public string SerialNumber
        {
            get { return this._serialNumber; }
        }
        
        public override bool Equals(object obj)
        {
            // Equality holds against any lib ICertificateInfo, including Certificate, not only
            // another CertificateInfo.
            valvivex.lib.Certificates.ICertificateInfo ci = obj as valvivex.lib.Certificates.ICertificateInfo;
            // The issuer is compared case-sensitively but the serial ignores case, so "0a1B" and
            // "0A1b" count as the same serial.
            return ci != null && StringComparer.Ordinal.Equals(ci.Issuer, Issuer) && StringComparer.OrdinalIgnoreCase.Equals(ci.SerialNumber, SerialNumber);
        }

        /// <summary>
        /// The hash uses the same comparers as Equals, so values that are equal ignoring serial
        /// case hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            // The null checks only matter for subclasses or deserialized instances; the
            // constructor never stores null.
            int hc = (Issuer == null) ? 0 : StringComparer.Ordinal.GetHashCode(Issuer);
            hc ^= (SerialNumber == null) ? 0 : StringComparer.OrdinalIgnoreCase.GetHashCode(SerialNumber);
            return hc;
        }
    }
}
