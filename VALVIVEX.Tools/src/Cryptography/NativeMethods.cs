using System;
using System.Runtime.InteropServices;

namespace VALVIVEX.Tools.Cryptography
{
    [Flags]
    internal enum CryptAcquireFlags : uint
    {
        CRYPT_ACQUIRE_CACHE_FLAG = 0x00000001,
        CRYPT_ACQUIRE_SILENT_FLAG = 0x00000040,
        CRYPT_ACQUIRE_ONLY_NCRYPT_KEY_FLAG = 0x00040000
    }

    /// <summary>
    /// The crypt32 and ncrypt (CNG) calls behind the CNG-backed RSA and ECDSA keys of a certificate.
    /// </summary>
    internal static class NativeMethods
    {
        public const int ERROR_SUCCESS = 0;
        public const uint CERT_NCRYPT_KEY_SPEC = 0xFFFFFFFF;
        public const uint NCRYPT_ALLOW_KEY_AGREEMENT_FLAG = 0x00000004;

        [DllImport("crypt32.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool CryptAcquireCertificatePrivateKey(HandleRef pCert, CryptAcquireFlags dwFlags, IntPtr pvParameters,
            out IntPtr phCryptProvOrNCryptKey, out uint pdwKeySpec, [MarshalAs(UnmanagedType.Bool)] out bool pfCallerFreeProvOrNCryptKey);

        [DllImport("ncrypt.dll", CharSet = CharSet.Unicode)]
        public static extern int NCryptGetProperty(HandleRef hObject, string pszProperty, byte[] pbOutput, int cbOutput, out uint pcbResult, int dwFlags);

        [DllImport("ncrypt.dll", CharSet = CharSet.Unicode)]
        public static extern int NCryptSetProperty(HandleRef hObject, string pszProperty, IntPtr pbInput, int cbInput, int dwFlags);

        [DllImport("ncrypt.dll")]
        public static extern int NCryptFreeObject(IntPtr hObject);

        [DllImport("ncrypt.dll")]
        public static extern int NCryptDecrypt(HandleRef hKey, byte[] pbInput, int cbInput, IntPtr pPaddingInfo, byte[] pbOutput, int cbOutput, out int pcbResult, uint dwFlags);

        [DllImport("ncrypt.dll")]
        public static extern int NCryptEncrypt(HandleRef hKey, byte[] pbInput, int cbInput, IntPtr pPaddingInfo, byte[] pbOutput, int cbOutput, out int pcbResult, uint dwFlags);

        [DllImport("ncrypt.dll")]
        public static extern int NCryptSignHash(IntPtr hKey, IntPtr pPaddingInfo, byte[] pbHashValue, int cbHashValue, byte[] pbSignature, int cbSignature, out int pcbResult, uint dwFlags);
    }
}
