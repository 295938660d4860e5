/*
 * Holds the lookup data that CertStore reads through ICertificateInfo: issuer, serial number, hash
 * string and PIN, each a settable field.
 */
using valvivex.bradelix.Interfaces;
using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using valvivex.bradelix.Helpers;

namespace valvivex.bradelix.certificate
{
    [ComVisible(false)]
    public class CertificateInfo : ICertificateInfo
    {
        private string issuer;
        private string serialNumber;
        private string hashString;
        private string pin;
        public string Issuer { get => issuer; set => issuer = value; }
        public string SerialNumber { get => serialNumber; set => serialNumber = value; }
        /// <summary>
        /// Spaces are removed on set, so a thumbprint pasted as "AB CD EF" is stored as "ABCDEF"
        /// and can match GetCertHashString. Assigning null throws NullReferenceException. An unset
        /// HashString stays null, which CertStore treats as a lookup by issuer and serial number.
        /// </summary>
        public string HashString { get => hashString; set => hashString = value.Replace(" ", String.Empty); }
        public string Pin { get => pin; set => pin = value; }
    }
}
