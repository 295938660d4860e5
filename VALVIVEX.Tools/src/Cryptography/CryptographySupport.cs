/*
 * Supplies cryptographic pieces for XML signing on Windows: a SHA-224 HashAlgorithm backed by
 * BouncyCastle, an RSA class that drives a CNG private key taken from a certificate, and ECDSA
 * signature descriptions, formatters and a certificate-bound signing key.
 * XmlSignatureAlgorithms.EnsureRegistered must run before XML signature code resolves the SHA-224
 * or ECDSA URIs through CryptoConfig. That registration is what maps each URI to a description
 * class. A description creates a formatter, which signs either through the certificate's CNG key
 * via CryptoHelper or through a plain ECDsa object. It also creates a deformatter, which verifies
 * only with an ECDsa object.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Xml.Serialization;
using Org.BouncyCastle.Crypto.Digests;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.X509;
using VALVIVEX.Tools.Helpers;


namespace VALVIVEX.Tools.Cryptography
{
    #region class SHA224Managed

    /// <summary>
    /// Adapts BouncyCastle's Sha224Digest to the HashAlgorithm pattern so it can be registered in
    /// CryptoConfig and used wherever a HashAlgorithm is expected. The base class's ComputeHash
    /// feeds data through HashCore and takes the result from HashFinal.
    /// </summary>
    public sealed class SHA224Managed : HashAlgorithm
    {
        #region fields

        private readonly Sha224Digest _digest = new Sha224Digest();

        #endregion fields

        #region constructors

        public SHA224Managed()
        {
            // HashSizeValue is in bits: the 28-byte digest gives 28 × 8 = 224.
            this.HashSizeValue = (this._digest.GetDigestSize() * 8);
        }

        #endregion constructors

        #region methods

        /// <summary>
        /// Resetting discards any buffered input so the same instance can start a new hash.
        /// </summary>
        public override void Initialize()
        {
            this._digest.Reset();
        }

        protected override void HashCore(Byte[] array, Int32 ibStart, Int32 cbSize)
        {
            if (array == null)
            {
                throw new ArgumentNullException("array");
            }

            this._digest.BlockUpdate(array, ibStart, cbSize);
        }

        protected override Byte[] HashFinal()
        {
            // The output buffer is sized from the digest itself, so its length always equals
            // HashSizeValue / 8 bytes.
            var output = new Byte[this._digest.GetDigestSize()];
            this._digest.DoFinal(output, 0);

            return output;
        }

        #endregion methods
    }

    #endregion class SHA224Managed

    #region class RSACryptoServiceProviderCNG

    /// <summary>
    /// RSA implementation whose private-key operations run on a CNG key handle obtained from a
    /// certificate. The constructor is private, so instances come from Create, and the handle is
    /// freed in Dispose.
    /// </summary>
    public sealed class RSACryptoServiceProviderCNG : RSA
    {
        #region fields

        /// <summary>
        /// Passed to NCryptEncrypt and NCryptDecrypt so that CNG adds and strips no padding; the
        /// input is processed as a raw RSA block.
        /// </summary>
        private const UInt32 NCRYPT_NO_PADDING_FLAG = 0x00000001;

        /// <summary>
        /// _hNCryptKey is the CNG key handle owned by this instance and freed in Dispose. _keyUsage
        /// holds the key's usage bits, which KeyExchangeAlgorithm tests.
        /// </summary>
        private IntPtr _hNCryptKey;
        private UInt32 _keyUsage = 0;

        #endregion fields


        /// <summary>
        /// Checks that the certificate exists, has a private key, and that its public key OID's
        /// friendly name equals "RSA", ignoring case. An ECDSA certificate is therefore rejected
        /// with its name and OID in the message. The private key is then acquired as a CNG-only
        /// handle, and a failed acquire throws with the last Win32 error.
        /// </summary>
        public static RSACryptoServiceProviderCNG Create(X509Certificate2 certificate)
        {
            if (certificate == null)
            {
                throw new ArgumentNullException("certificate");
            }
            if (!certificate.HasPrivateKey)
            {
                throw new ArgumentException("The certificate has no private key.");
            }
            if (!String.Equals(certificate.PublicKey.Oid.FriendlyName, "RSA", StringComparison.OrdinalIgnoreCase))
            {
                throw new ArgumentException(String.Format("Certificate key is not RSA, it is '{0}', OID: '{1}'.", certificate.PublicKey.Oid.FriendlyName, certificate.PublicKey.Oid.Value));
            }

            IntPtr key = IntPtr.Zero;
            UInt32 keySpec = 0;
            Boolean realseKey = false;

            if (!NativeMethods.CryptAcquireCertificatePrivateKey(new HandleRef(certificate, certificate.Handle), CryptAcquireFlags.CRYPT_ACQUIRE_ONLY_NCRYPT_KEY_FLAG, IntPtr.Zero, out key, out keySpec, out realseKey))
            {
                throw new CryptographicException(Marshal.GetLastWin32Error());
            }

            return new RSACryptoServiceProviderCNG(key);
        }

        private RSACryptoServiceProviderCNG(IntPtr hNCryptKey)
        {
            if (hNCryptKey == IntPtr.Zero)
            {
                throw new ArgumentNullException("hNCryptKey");
            }

            // Legal sizes run from 512 to 16384 bits in steps of 64, so 2048 and 3072 are legal
            // but 2000 is not.
            this.LegalKeySizesValue = new[] { new KeySizes(512, 16384, 64) };

            UInt32 size;
            Byte[] keyLength = new Byte[Marshal.SizeOf(typeof(UInt32))];
            // The Length property is a 4-byte unsigned bit count. The buffer is sized to a UInt32
            // and decoded with BitConverter, so a 2048-bit key sets KeySizeValue to 2048. Key
            // Usage is read the same way just below, and any non-success status throws.
            Int32 res = NativeMethods.NCryptGetProperty(new HandleRef(this, hNCryptKey), "Length", keyLength, keyLength.Length, out size, 0);
            if (res != NativeMethods.ERROR_SUCCESS)
            {
                throw new CryptographicException(res);
            }

            UInt32 keyLen = BitConverter.ToUInt32(keyLength, 0);

            this.KeySizeValue = (Int32)keyLen;

            Byte[] keyUsage = new Byte[Marshal.SizeOf(typeof(UInt32))];
            res = NativeMethods.NCryptGetProperty(new HandleRef(this, hNCryptKey), "Key Usage", keyUsage, keyUsage.Length, out size, 0);

            if (res != NativeMethods.ERROR_SUCCESS)
            {
                throw new CryptographicException(res);
            }

            this._keyUsage = BitConverter.ToUInt32(keyUsage, 0);
            // The handle is stored only after both property reads succeed.
            this._hNCryptKey = hNCryptKey;
        }

        protected override void Dispose(Boolean disposing)
        {
            // The CNG handle is released whatever the value of disposing, before the base class
            // does its own cleanup.
            NativeMethods.NCryptFreeObject(this._hNCryptKey);

            base.Dispose(disposing);
        }

        /// <summary>
        /// Copies the window handle value into unmanaged memory of pointer size (4 or 8 bytes) and
        /// sets the key's "HWND Handle" property to it. Windows raised by the key provider are then
        /// owned by that window. The buffer is freed in finally whether or not the property set
        /// succeeds.
        /// </summary>
        public void SetCryptoDialogsOwner(IntPtr dlgOwnerHandle)
        {
            IntPtr hWnd = IntPtr.Zero;
            try
            {
                // Select a window handle of the window which owns the dialog box
                hWnd = Marshal.AllocHGlobal(Marshal.SizeOf(dlgOwnerHandle));
                Marshal.StructureToPtr(dlgOwnerHandle, hWnd, false);

                Int32 res = NativeMethods.NCryptSetProperty(new HandleRef(this, this._hNCryptKey), "HWND Handle", hWnd, Marshal.SizeOf(dlgOwnerHandle), 0);
                if (res != NativeMethods.ERROR_SUCCESS)
                {
                    throw new CryptographicException(res);
                }
            }
            finally
            {
                if (hWnd != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(hWnd);
                }
            }
        }

        /// <summary>
        /// Signs an already computed hash with PKCS #1 padding, using RSAPKCS1SignatureFormatter
        /// bound to this key. digestAlgorithmName names the hash that produced the bytes, for
        /// example "SHA256". A null hash or a blank name is rejected before the formatter is built.
        /// </summary>
        public Byte[] SignHash(Byte[] hash, String digestAlgorithmName)
        {
            if (hash == null)
            {
                throw new ArgumentNullException("hash");
            }
            if (String.IsNullOrWhiteSpace(digestAlgorithmName))
            {
                throw new ArgumentNullException("digestAlgorithmName");
            }

            var rsaFormatter = new RSAPKCS1SignatureFormatter(this);
            rsaFormatter.SetHashAlgorithm(digestAlgorithmName);

            return rsaFormatter.CreateSignature(hash);
        }


        #region RSA methods and properties


        public override String KeyExchangeAlgorithm
        {
            get
            {
                // Reports a key-exchange algorithm only when the key-agreement bit is set in the
                // usage read at construction; otherwise it returns null.
                if ((_keyUsage & NativeMethods.NCRYPT_ALLOW_KEY_AGREEMENT_FLAG) != 0)
                {
                    return "RSA-PKCS1-KeyEx";
                }
                else
                {
                    return null;
                }
            }
        }

        public override String SignatureAlgorithm
        {
            get
            {
                // Fixed to the RSA-SHA1 XML signature URI, whatever hash is later passed to
                // SignHash.
                return "http://www.w3.org/2000/09/xmldsig#rsa-sha1";
            }
        }

        /// <summary>
        /// Uses the CNG two-call pattern. The first call, with a null output buffer, returns the
        /// needed length; the second fills a buffer of that size. The returned array keeps the
        /// first call's length, and the length reported by the second call does not trim it. Any
        /// non-success status throws CryptographicException with that code.
        /// </summary>
        public override Byte[] DecryptValue(Byte[] rgb)
        {
            if (rgb == null)
            {
                throw new ArgumentNullException("rgb");
            }

            Byte[] ret = null;

            Int32 len;
            // Figure out the size of output memory buffer needed
            Int32 res = NativeMethods.NCryptDecrypt(new HandleRef(this, this._hNCryptKey), rgb, rgb.Length, IntPtr.Zero, null, 0, out len, NCRYPT_NO_PADDING_FLAG);
            if (res != NativeMethods.ERROR_SUCCESS)
            {
                throw new CryptographicException(res);
            }

            // Allocate buffer of required size
            ret = new Byte[len];
            // Do the real decryption operation
            res = NativeMethods.NCryptDecrypt(new HandleRef(this, this._hNCryptKey), rgb, rgb.Length, IntPtr.Zero, ret, ret.Length, out len, NCRYPT_NO_PADDING_FLAG);
            if (res != NativeMethods.ERROR_SUCCESS)
            {
                throw new CryptographicException(res);
            }

            return ret;
        }

        /// <summary>
        /// Mirrors DecryptValue with NCryptEncrypt: a size query, an allocation, then the real
        /// call, all without padding.
        /// </summary>
        public override Byte[] EncryptValue(Byte[] rgb)
        {
            if (rgb == null)
            {
                throw new ArgumentNullException("rgb");
            }

            Byte[] ret = null;

            Int32 len;
            // Figure out the size of output memory buffer needed
            Int32 res = NativeMethods.NCryptEncrypt(new HandleRef(this, this._hNCryptKey), rgb, rgb.Length, IntPtr.Zero, null, 0, out len, NCRYPT_NO_PADDING_FLAG);
            if (res != NativeMethods.ERROR_SUCCESS)
            {
                throw new CryptographicException(res);
            }

            // Allocate buffer of required size
            ret = new Byte[len];
            // Do the real encryption operation
            res = NativeMethods.NCryptEncrypt(new HandleRef(this, this._hNCryptKey), rgb, rgb.Length, IntPtr.Zero, ret, ret.Length, out len, NCRYPT_NO_PADDING_FLAG);
            if (res != NativeMethods.ERROR_SUCCESS)
            {
                throw new CryptographicException(res);
            }

            return ret;
        }

        public override RSAParameters ExportParameters(Boolean includePrivateParameters)
        {
            throw new NotImplementedException();
        }

        public override void ImportParameters(RSAParameters parameters)
        {
            throw new NotImplementedException();
        }

        #endregion RSA methods and properties
    }

    #endregion class RSACryptoServiceProviderCNG

    /// <summary>
    /// Holds the SHA-224 and ECDSA XML signature URIs and registers the matching types in
    /// CryptoConfig, so that lookups by these URIs find them.
    /// </summary>
    public static class XmlSignatureAlgorithms
    {
        #region constants

        /// <summary>
        /// The SHA-224 digest URI and its OID; registration maps both to SHA224Managed.
        /// </summary>
        public const String Sha224DigestMethod = "http://www.w3.org/2001/04/xmldsig-more#sha224";
        public const String Sha224Oid = "2.16.840.1.101.3.4.2.4";

        public const String EcdsaSha1SignatureMethod = "http://www.w3.org/2001/04/xmldsig-more#ecdsa-sha1";
        public const String EcdsaSha224SignatureMethod = "http://www.w3.org/2001/04/xmldsig-more#ecdsa-sha224";
        public const String EcdsaSha256SignatureMethod = "http://www.w3.org/2001/04/xmldsig-more#ecdsa-sha256";
        public const String EcdsaSha384SignatureMethod = "http://www.w3.org/2001/04/xmldsig-more#ecdsa-sha384";
        public const String EcdsaSha512SignatureMethod = "http://www.w3.org/2001/04/xmldsig-more#ecdsa-sha512";

        #endregion constants


        #region fields

        /// <summary>
        /// Set by the first EnsureRegistered call so later calls skip registration.
        /// </summary>
        private static Boolean _algorithmsRegistered;

        #endregion fields

        /// <summary>
        /// Registers the SHA-224 OID and names first, then one signature description per ECDSA URI.
        /// It must run before signature code looks these URIs up; every call after the first does
        /// nothing.
        /// </summary>
        public static void EnsureRegistered()
        {
            if (!_algorithmsRegistered)
            {
                CryptoConfig.AddOID(Sha224Oid, "SHA224", typeof(SHA224Managed).FullName, Sha224DigestMethod);

                CryptoConfig.AddAlgorithm(typeof(SHA224Managed), "SHA224", typeof(SHA224Managed).FullName, Sha224DigestMethod);
                CryptoConfig.AddAlgorithm(typeof(EcdsaSha1SignatureDescription), EcdsaSha1SignatureMethod);
                CryptoConfig.AddAlgorithm(typeof(EcdsaSha224SignatureDescription), EcdsaSha224SignatureMethod);
                CryptoConfig.AddAlgorithm(typeof(EcdsaSha256SignatureDescription), EcdsaSha256SignatureMethod);
                CryptoConfig.AddAlgorithm(typeof(EcdsaSha384SignatureDescription), EcdsaSha384SignatureMethod);
                CryptoConfig.AddAlgorithm(typeof(EcdsaSha512SignatureDescription), EcdsaSha512SignatureMethod);

                _algorithmsRegistered = true;
            }
        }

        /// <summary>
        /// Maps a digest choice to its ECDSA signature URI; for example, DigestAlgorithm.SHA384
        /// gives the ecdsa-sha384 URI. Any other enum value throws.
        /// </summary>
        internal static String GetEcdsaSignatureMethod(DigestAlgorithm digestAlgorithm)
        {
            switch (digestAlgorithm)
            {
                case DigestAlgorithm.SHA1:
                    return EcdsaSha1SignatureMethod;
                case DigestAlgorithm.SHA224:
                    return EcdsaSha224SignatureMethod;
                case DigestAlgorithm.SHA256:
                    return EcdsaSha256SignatureMethod;
                case DigestAlgorithm.SHA384:
                    return EcdsaSha384SignatureMethod;
                case DigestAlgorithm.SHA512:
                    return EcdsaSha512SignatureMethod;
            }

            throw new CryptographicException($"Digest algorithm '{digestAlgorithm}' is not supported for ECDSA XML signatures.");
        }

        /// <summary>
        /// The inverse of GetEcdsaSignatureMethod. An exact, case-sensitive match on the URI sets
        /// the digest and returns true. Any other string, including null, returns false with the
        /// digest set to the enum's default.
        /// </summary>
        internal static Boolean TryGetEcdsaDigestAlgorithm(String signatureMethod, out DigestAlgorithm digestAlgorithm)
        {
            switch (signatureMethod)
            {
                case EcdsaSha1SignatureMethod:
                    digestAlgorithm = DigestAlgorithm.SHA1;
                    return true;
                case EcdsaSha224SignatureMethod:
                    digestAlgorithm = DigestAlgorithm.SHA224;
                    return true;
                case EcdsaSha256SignatureMethod:
                    digestAlgorithm = DigestAlgorithm.SHA256;
                    return true;
                case EcdsaSha384SignatureMethod:
                    digestAlgorithm = DigestAlgorithm.SHA384;
                    return true;
                case EcdsaSha512SignatureMethod:
                    digestAlgorithm = DigestAlgorithm.SHA512;
                    return true;
                default:
                    digestAlgorithm = default(DigestAlgorithm);
                    return false;
            }
        }

    }

    /// <summary>
    /// Base class for the five ECDSA signature descriptions. Each subclass fixes two things: the
    /// digest enum used when signing, and the hash type whose assembly-qualified name is exposed as
    /// DigestAlgorithm.
    /// </summary>
    public abstract class EcdsaSignatureDescription : SignatureDescription
    {

        private readonly DigestAlgorithm _digestAlgorithm;

        protected EcdsaSignatureDescription(DigestAlgorithm digestAlgorithm, Type hashAlgorithmType)
        {
            this._digestAlgorithm = digestAlgorithm;

            this.KeyAlgorithm = typeof(ECDsa).AssemblyQualifiedName;
            this.DigestAlgorithm = hashAlgorithmType.AssemblyQualifiedName;
        }

        /// <summary>
        /// The formatter receives the digest enum because the certificate signing path passes it to
        /// CryptoHelper. The deformatter does not need it, since verification works on the hash
        /// bytes alone.
        /// </summary>
        public override AsymmetricSignatureFormatter CreateFormatter(AsymmetricAlgorithm key)
        {
            var formatter = new EcdsaXmlSignatureFormatter(this._digestAlgorithm);
            formatter.SetKey(key);

            return formatter;
        }

        public override AsymmetricSignatureDeformatter CreateDeformatter(AsymmetricAlgorithm key)
        {
            var deformatter = new EcdsaXmlSignatureDeformatter();
            deformatter.SetKey(key);

            return deformatter;
        }
    }

    public sealed class EcdsaSha1SignatureDescription : EcdsaSignatureDescription
    {
        public EcdsaSha1SignatureDescription() : base(VALVIVEX.Tools.DigestAlgorithm.SHA1, typeof(SHA1CryptoServiceProvider))
        {
        }
    }

    /// <summary>
    /// Uses SHA224Managed from this file as its hash type; the other four subclasses use the
    /// framework's CryptoServiceProvider hash classes.
    /// </summary>
    public sealed class EcdsaSha224SignatureDescription : EcdsaSignatureDescription
    {
        public EcdsaSha224SignatureDescription() : base(VALVIVEX.Tools.DigestAlgorithm.SHA224, typeof(SHA224Managed))
        {
        }
    }

    public sealed class EcdsaSha256SignatureDescription : EcdsaSignatureDescription
    {
        public EcdsaSha256SignatureDescription() : base(VALVIVEX.Tools.DigestAlgorithm.SHA256, typeof(SHA256CryptoServiceProvider))
        {
        }
    }

    public sealed class EcdsaSha384SignatureDescription : EcdsaSignatureDescription
    {
        public EcdsaSha384SignatureDescription() : base(VALVIVEX.Tools.DigestAlgorithm.SHA384, typeof(SHA384CryptoServiceProvider))
        {
        }
    }

    public sealed class EcdsaSha512SignatureDescription : EcdsaSignatureDescription
    {
        public EcdsaSha512SignatureDescription() : base(VALVIVEX.Tools.DigestAlgorithm.SHA512, typeof(SHA512CryptoServiceProvider))
        {
        }
    }

    /// <summary>
    /// Produces ECDSA XML signatures with either a certificate-bound key or any ECDsa object.
    /// CreateSignature picks between them by the key's runtime type.
    /// </summary>
    internal sealed class EcdsaXmlSignatureFormatter : AsymmetricSignatureFormatter
    {

        private readonly DigestAlgorithm _digestAlgorithm;
        private AsymmetricAlgorithm _key;

        internal EcdsaXmlSignatureFormatter(DigestAlgorithm digestAlgorithm)
        {
            this._digestAlgorithm = digestAlgorithm;
        }

        public override void SetKey(AsymmetricAlgorithm key)
        {
            if (key == null)
            {
                throw new ArgumentNullException("key");
            }

            // Only EcdsaCertificateSigningKey or an ECDsa-derived key is accepted. Anything else,
            // such as an RSA key, fails here rather than at signing time.
            if (key is EcdsaCertificateSigningKey == false &&
                (key as ECDsa) == null)
            {
                throw new CryptographicException("Key type '" + key.GetType().FullName + "' cannot be used for an ECDSA XML signature. Use either '" + typeof(EcdsaCertificateSigningKey).FullName + "' or a type derived from '" + typeof(ECDsa).FullName + "'.");
            }

            this._key = key;
        }

        /// <summary>
        /// Ignored: the digest is fixed when the description creates the formatter.
        /// </summary>
        public override void SetHashAlgorithm(String strName)
        {
        }

        public override Byte[] CreateSignature(Byte[] rgbHash)
        {
            if (rgbHash == null)
            {
                throw new ArgumentNullException("rgbHash");
            }

            if (this._key == null)
            {
                throw new CryptographicUnexpectedOperationException("An ECDSA signing key has not been set.");
            }

            var certificateSigningKey = this._key as EcdsaCertificateSigningKey;
            if (certificateSigningKey != null)
            {
                // A certificate key signs through CNG with the digest chosen at construction; a
                // plain ECDsa key signs the hash bytes as given.
                return certificateSigningKey.SignHash(rgbHash, this._digestAlgorithm);
            }

            return ((ECDsa)this._key).SignHash(rgbHash);
        }
    }

    /// <summary>
    /// Verifies ECDSA XML signatures. Only ECDsa keys are accepted, so an
    /// EcdsaCertificateSigningKey, which does not derive from ECDsa, cannot be used here.
    /// </summary>
    internal sealed class EcdsaXmlSignatureDeformatter : AsymmetricSignatureDeformatter
    {
        private ECDsa _key;

        internal EcdsaXmlSignatureDeformatter()
        {
        }

        public override void SetKey(AsymmetricAlgorithm key)
        {
            if (key == null)
            {
                throw new ArgumentNullException("key");
            }

            this._key = key as ECDsa;
            if (this._key == null)
            {
                throw new CryptographicException("Key type '" + key.GetType().FullName + "' cannot verify an ECDSA XML signature.");
            }
        }

        /// <summary>
        /// Ignored for the same reason as in the formatter.
        /// </summary>
        public override void SetHashAlgorithm(String strName)
        {
        }

        public override Boolean VerifySignature(Byte[] rgbHash, Byte[] rgbSignature)
        {
            if (rgbHash == null)
            {
                throw new ArgumentNullException("rgbHash");
            }
            if (rgbSignature == null)
            {
                throw new ArgumentNullException("rgbSignature");
            }

            if (this._key == null)
            {
                throw new CryptographicUnexpectedOperationException("An ECDSA verification key has not been set.");
            }

            return this._key.VerifyHash(rgbHash, rgbSignature);
        }
    }
    /// <summary>
    /// Represents a certificate's ECDSA private key as an AsymmetricAlgorithm so it can be set as a
    /// signing key. The actual CNG handle is acquired from the certificate on each SignHash call
    /// rather than held between calls.
    /// </summary>
    internal sealed class EcdsaCertificateSigningKey : AsymmetricAlgorithm
    {

        private readonly X509Certificate2 _certificate;
        private readonly IntPtr _dialogOwnerHandle;

        internal EcdsaCertificateSigningKey(X509Certificate2 certificate, IntPtr dialogOwnerHandle)
        {
            if (certificate == null)
            {
                throw new ArgumentNullException("certificate");
            }

            this._certificate = certificate;
            this._dialogOwnerHandle = dialogOwnerHandle;
        }

        public override String KeyExchangeAlgorithm
        {
            get { return null; }
        }

        public override String SignatureAlgorithm
        {
            // Always reports the ECDSA-SHA256 URI, independent of the digest later passed to
            // SignHash.
            get { return XmlSignatureAlgorithms.EcdsaSha256SignatureMethod; }
        }

        /// <summary>
        /// Acquires the certificate's private key as a CNG-only handle and rejects a key spec other
        /// than the CNG one. It then signs through CryptoHelper.SignHashCNG with the stored dialog
        /// owner handle. In finally, the handle is freed only when the acquire call reported that
        /// the caller must release it.
        /// </summary>
        internal Byte[] SignHash(Byte[] hash, DigestAlgorithm digestAlgorithm)
        {
            IntPtr key = IntPtr.Zero;
            Boolean realseKey = false;

            try
            {
                UInt32 keySpec;
                if (!NativeMethods.CryptAcquireCertificatePrivateKey(new HandleRef(this._certificate, this._certificate.Handle), CryptAcquireFlags.CRYPT_ACQUIRE_ONLY_NCRYPT_KEY_FLAG, IntPtr.Zero, out key, out keySpec, out realseKey))
                {
                    throw new CryptographicException(Marshal.GetLastWin32Error());
                }
                if (keySpec != NativeMethods.CERT_NCRYPT_KEY_SPEC)
                {
                    throw new CryptographicException("The ECDSA private key is not provided by CNG.");
                }

                return CryptoHelper.SignHashCNG(hash, key, digestAlgorithm, false, this._dialogOwnerHandle);
            }
            finally
            {
                if (realseKey && key != IntPtr.Zero)
                {
                    NativeMethods.NCryptFreeObject(key);
                }
            }
        }

        public override void FromXmlString(String xmlString)
        {
            throw new NotImplementedException();
        }

        public override String ToXmlString(Boolean includePrivateParameters)
        {
            throw new NotImplementedException();
        }
    }
}
