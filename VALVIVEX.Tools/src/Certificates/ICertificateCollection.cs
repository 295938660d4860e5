/*
 * Internal certificate collection that adds lookup by certificate info and indexed access
 * returning Certificate objects.
 */
using System.Collections;

namespace VALVIVEX.Tools.Certificates
{
    internal interface ICertificateCollection : ICollection
    {
        bool Contains(valvivex.lib.Certificates.ICertificateInfo certificate);

        int IndexOf(valvivex.lib.Certificates.ICertificateInfo certificate);

        Certificate this[int index] { get; }
    }
}
