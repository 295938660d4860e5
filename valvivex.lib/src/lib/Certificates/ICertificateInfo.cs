/*
 * Declares the COM-visible issuer and serial-number identity that ICertificate extends.
 */
using System;
using System.Runtime.InteropServices;

namespace valvivex.lib.Certificates
{
    [ComVisible(true)]
    [Guid("8976849D-42A8-4d6f-90F5-0D84F2EFD251")]
    public interface ICertificateInfo
    {
        string Issuer
        {
            get;
        }

        string SerialNumber
        {
            get;
        }
    }
}
