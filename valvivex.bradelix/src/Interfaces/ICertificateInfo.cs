/*
 * Describes a certificate for CertStore lookups, by hash string or by issuer and serial number,
 * plus a PIN.
 */
using System.Runtime.InteropServices;

namespace valvivex.bradelix.Interfaces
{
    [ComVisible(false)]
    public interface ICertificateInfo
    {
        string HashString { get; }
        string Issuer { get; }
        string SerialNumber { get; }
        string Pin { get; }
    }
}
