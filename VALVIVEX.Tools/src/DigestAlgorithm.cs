using System;

namespace VALVIVEX.Tools
{
    /// <summary>
    /// Seznam podporovanych algoritmu pro vypocet hashe certifikatu.
    /// </summary>
    public enum DigestAlgorithm
    {
        /// <summary>
        /// This keeps its numeric value 5, so stored or marshalled numbers stay valid; the other
        /// members use the digest bit length, except SHA1.
        /// </summary>
        [Obsolete("MD5 is cryptographically insecure. Use SHA-256 or a stronger algorithm.")]
        MD5 = 5,
        /// <summary>
        /// Hash SHA1.
        /// </summary>
        SHA1 = 1,
        /// <summary>
        /// Hash SHA224.
        /// </summary>
        SHA224 = 224,
        /// <summary>
        /// Hash SHA256.
        /// </summary>
        SHA256 = 256,
        /// <summary>
        /// Hash SHA384.
        /// </summary>
        SHA384 = 384,
        /// <summary>
        /// Hash SHA512.
        /// </summary>
        SHA512 = 512,
    }
}
