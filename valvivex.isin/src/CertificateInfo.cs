/*
 * Holds the identity of a certificate (issuer, serial number, thumbprint hash) plus a PIN. The
 * hash setter removes spaces, so "AB CD 12" is stored as "ABCD12", the form CertStore compares
 * against GetCertHashString.
 */
using System;
using System.Runtime.InteropServices;

namespace valvivex.isin
{
    [ComVisible(false), Guid("0C3EBF97-C459-4FE7-93CD-EF36BAD0D81D"), ClassInterface(ClassInterfaceType.None)]
    public class CertificateInfo : ICertificateInfo
    {
        private string issuer, serialNumber, hashString, pin;


        public string Issuer
        {
            get => issuer;
            set => issuer = value;
        }

        public string SerialNumber
        {
            get => serialNumber;
            set => serialNumber = value;
        }

        public string HashString
        {
            get => hashString;
            set
            {
                // Assigning null throws here because Replace is called on the value.
                hashString = value.Replace(" ", string.Empty);
            }
        }

        public string Pin { get => pin; set => pin = value; }
    }

}
