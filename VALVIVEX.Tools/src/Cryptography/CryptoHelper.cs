using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography;

namespace VALVIVEX.Tools.Cryptography
{
    /// <summary>
    /// Signs a hash with a CNG key handle (NCryptSignHash): PKCS#1 v1.5 padding for RSA keys, none for ECDSA.
    /// </summary>
    internal static class CryptoHelper
    {
        private const uint BCRYPT_PAD_PKCS1 = 0x00000002;

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct BCRYPT_PKCS1_PADDING_INFO
        {
            public string pszAlgId;
        }

        private static string AlgorithmId(DigestAlgorithm digestAlgorithm)
        {
            switch (digestAlgorithm)
            {
                case DigestAlgorithm.SHA1: return "SHA1";
                case DigestAlgorithm.SHA256: return "SHA256";
                case DigestAlgorithm.SHA384: return "SHA384";
                case DigestAlgorithm.SHA512: return "SHA512";
                default: throw new CryptographicException("The digest " + digestAlgorithm + " cannot be signed with PKCS#1 padding.");
            }
        }

        internal static byte[] SignHashCNG(byte[] hash, IntPtr key, DigestAlgorithm digestAlgorithm, bool pkcs1Padding, IntPtr dialogOwnerHandle)
        {
            if (hash == null) throw new ArgumentNullException(nameof(hash));
            if (key == IntPtr.Zero) throw new ArgumentNullException(nameof(key));

            if (dialogOwnerHandle != IntPtr.Zero)
            {
                IntPtr hWnd = Marshal.AllocHGlobal(IntPtr.Size);
                try
                {
                    Marshal.WriteIntPtr(hWnd, dialogOwnerHandle);
                    NativeMethods.NCryptSetProperty(new HandleRef(null, key), "HWND Handle", hWnd, IntPtr.Size, 0);
                }
                finally
                {
                    Marshal.FreeHGlobal(hWnd);
                }
            }

            IntPtr padding = IntPtr.Zero;
            uint flags = 0;
            try
            {
                if (pkcs1Padding)
                {
                    padding = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(BCRYPT_PKCS1_PADDING_INFO)));
                    Marshal.StructureToPtr(new BCRYPT_PKCS1_PADDING_INFO { pszAlgId = AlgorithmId(digestAlgorithm) }, padding, false);
                    flags = BCRYPT_PAD_PKCS1;
                }

                int res = NativeMethods.NCryptSignHash(key, padding, hash, hash.Length, null, 0, out int len, flags);
                if (res != NativeMethods.ERROR_SUCCESS)
                    throw new CryptographicException(res);
                var signature = new byte[len];
                res = NativeMethods.NCryptSignHash(key, padding, hash, hash.Length, signature, signature.Length, out len, flags);
                if (res != NativeMethods.ERROR_SUCCESS)
                    throw new CryptographicException(res);
                if (len != signature.Length)
                    Array.Resize(ref signature, len);
                return signature;
            }
            finally
            {
                if (padding != IntPtr.Zero)
                {
                    Marshal.DestroyStructure(padding, typeof(BCRYPT_PKCS1_PADDING_INFO));
                    Marshal.FreeHGlobal(padding);
                }
            }
        }
    }
}
