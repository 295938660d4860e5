/*
 * Plain holder for the lookup keys that CertStore reads through ICertificateInfo, plus a Pin
 * string.
 */
using System;
using System.Security.Cryptography.X509Certificates;


namespace valvivex.nia
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class CertificateInfo : ICertificateInfo
    {
        public string Issuer
        {
            get
            {
                return this.issuer;
            }
            set
            {
                issuer = value;
            }
        }
        private string issuer;

        public string SerialNumber
        {
            get
            {
                return this.serialNumber;
            }
            set
            {
                serialNumber = value;
            }
        }
        private string serialNumber;


        public string HashString
        {
            get
            {
                return this.hashString;
            }
            set
            {
                // Removes only space characters, so a thumbprint copied in groups can be compared
                // directly: "A1 B2 C3" is stored as "A1B2C3". Tabs stay, and a null value throws.
                hashString = value.Replace(" ", string.Empty);
            }
        }
        private string hashString;

        public string Pin
        {
            get
            {
                return pin;
            }
            set
            {
                this.pin = value;
            }
        }
        private string pin;
    }
}
