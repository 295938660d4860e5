using System.Collections;

namespace valvivex.clickbox.Tools.Certifikaty
{
    /// <summary>A list of certificates that can be searched by issuer and serial number.</summary>
    public interface ICertificateCollection : ICollection
    {
        bool Contains(ICertificateInfo certificate);

        int IndexOf(ICertificateInfo certificate);

        Certificate this[int index] { get; }
    }
}
