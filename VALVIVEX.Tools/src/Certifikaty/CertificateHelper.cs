/*
 * Exposes certificate-info creation to COM by forwarding each call to a single CertificateTools
 * instance that the helper creates along with itself and keeps for its whole lifetime.
 */
using System;
using System.Runtime.InteropServices;

namespace VALVIVEX.Tools.Certifikaty
{
    #region Class

    /// <summary>
    /// COM exposer for Certificates.CertificateTools class.
    /// </summary>
    [Guid("1EA92F5E-7630-4198-AACE-44197394AD2E"), 
     ClassInterface(ClassInterfaceType.None),                            
     ComVisible(true)] 
    public class CertificateHelper
    {
        public Certificates.CertificateInfo CreateCertificateInfo(string issuer, string serialNumber)
        {
            return this.inner.CreateCertificateInfo(issuer, serialNumber);
        }

        private Certificates.CertificateTools inner = new Certificates.CertificateTools();
    }


    #endregion
}
