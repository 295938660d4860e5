using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.Cms;
using Org.BouncyCastle.Asn1.Pkcs;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto.Encodings;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Cms;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.OpenSsl;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Utilities.IO.Pem;
using Org.BouncyCastle.X509;

namespace VALVIVEX.Tools.Alcatraz
{
    /// <summary>
    /// The cryptography behind SecretManager and AlcatrazTools (BouncyCastle): RSA key pairs, public keys
    /// and password-encrypted private keys in PEM, data encrypted as CMS enveloped data in PEM for public-key
    /// and password recipients, OpenBSD bcrypt, PBKDF2 and random bytes.
    /// </summary>
    internal static class Helper
    {
        private const string CmsPemType = "CMS";
        private const int KeySize = 2048;
        private const int StrongKeySize = 4096;
        private const int DefaultBcryptCost = 10;
        private const int PbeIterationCount = 10000;

        private static readonly SecureRandom Random = new SecureRandom();

        #region random, PBKDF2, bcrypt

        public static byte[] GenerateRandom(int byteLength)
        {
            var data = new byte[byteLength];
            Random.NextBytes(data);
            return data;
        }

        public static byte[] HashPasswordPBKDF2(string password, byte[] salt, int iterationCount, int cbOutput)
        {
            using (var pbkdf2 = new Rfc2898DeriveBytes(password, salt, iterationCount))
                return pbkdf2.GetBytes(cbOutput);
        }

        /// <summary>
        /// An OpenBSD bcrypt string ($2y$cost$salt+hash) of the password with a 16-byte salt; cost 0 takes
        /// the default cost.
        /// </summary>
        public static string HashPasswordBcryptOpenBSD(string password, byte[] salt, int cost)
        {
            return OpenBsdBCrypt.Generate(password.ToCharArray(), salt, cost > 0 ? cost : DefaultBcryptCost);
        }

        public static bool VerifyPasswordBcryptOpenBSD(string bcryptString, string password)
        {
            return OpenBsdBCrypt.CheckPassword(bcryptString, password.ToCharArray());
        }

        /// <summary>
        /// Whether a bcrypt string is of a current version ($2a$, $2b$, $2y$) and at least the default cost.
        /// </summary>
        public static bool VerifySecurityBcryptOpenBSD(string bcryptString)
        {
            var parts = bcryptString.Split('$');
            if (parts.Length != 4 || parts[0].Length != 0 || !new[] { "2a", "2b", "2y" }.Contains(parts[1]))
                return false;
            return int.TryParse(parts[2], out int cost) && cost >= DefaultBcryptCost;
        }

        #endregion

        #region keys

        public static AsymmetricCipherKeyPair GenerateKeyPair(bool strong)
        {
            var generator = new RsaKeyPairGenerator();
            generator.Init(new KeyGenerationParameters(Random, strong ? StrongKeySize : KeySize));
            return generator.GenerateKeyPair();
        }

        public static AsymmetricCipherKeyPair MakeKeyPair(AsymmetricKeyParameter publicKey, AsymmetricKeyParameter privateKey)
        {
            return new AsymmetricCipherKeyPair(publicKey, privateKey);
        }

        public static string PemEncodePublicKey(AsymmetricKeyParameter publicKey)
        {
            var info = SubjectPublicKeyInfoFactory.CreateSubjectPublicKeyInfo(publicKey);
            return WritePem(new PemObject("PUBLIC KEY", info.GetDerEncoded()));
        }

        /// <summary>
        /// Every public key (and certificate's key) in the PEM text, in order.
        /// </summary>
        public static AsymmetricKeyParameter[] PemDecodePublicKey(string pem)
        {
            var keys = new List<AsymmetricKeyParameter>();
            using (var reader = new StringReader(pem))
            {
                var pemReader = new Org.BouncyCastle.OpenSsl.PemReader(reader);
                object o;
                while ((o = pemReader.ReadObject()) != null)
                {
                    if (o is AsymmetricKeyParameter key && !key.IsPrivate)
                        keys.Add(key);
                    else if (o is X509Certificate certificate)
                        keys.Add(certificate.GetPublicKey());
                    else if (o is AsymmetricCipherKeyPair pair)
                        keys.Add(pair.Public);
                }
            }
            if (keys.Count == 0)
                throw new ArgumentException("The text holds no public key.", nameof(pem));
            return keys.ToArray();
        }

        /// <summary>
        /// The private key as PKCS#8 encrypted with the password (PEM "ENCRYPTED PRIVATE KEY").
        /// </summary>
        public static string PemEncryptPrivateKey(AsymmetricKeyParameter privateKey, string password, string pbeAlgorithm, int? iterationCount)
        {
            var generator = new Pkcs8Generator(privateKey, pbeAlgorithm ?? Pkcs8Generator.PbeSha1_3DES)
            {
                Password = password.ToCharArray(),
                IterationCount = iterationCount ?? PbeIterationCount,
                SecureRandom = Random
            };
            return WritePem(generator.Generate());
        }

        public static AsymmetricKeyParameter PemDecryptPrivateKey(string pem, string password)
        {
            using (var reader = new StringReader(pem))
            {
                var pemObject = new Org.BouncyCastle.Utilities.IO.Pem.PemReader(reader).ReadPemObject()
                    ?? throw new ArgumentException("The text holds no private key.", nameof(pem));
                var info = Org.BouncyCastle.Asn1.Pkcs.EncryptedPrivateKeyInfo.GetInstance(Asn1Object.FromByteArray(pemObject.Content));
                return PrivateKeyFactory.DecryptKey(password.ToCharArray(), info);
            }
        }

        #endregion

        #region CMS

        /// <summary>
        /// The data as CMS enveloped data (AES-256-CBC) in PEM, readable by each public key's private key and,
        /// when a password is given, by the password (PBKDF2 and the RFC 3211 AES-CBC key wrap).
        /// </summary>
        public static string PemEncryptData(AsymmetricKeyParameter[] publicKeys, string password, byte[] data,
            string contentEncryptionOid, string keyWrapOid, byte[] salt, int? iterationCount)
        {
            if ((publicKeys == null || publicKeys.Length == 0) && string.IsNullOrEmpty(password))
                throw new ArgumentException("Either public keys or a password must be given.");

            var generator = new CmsEnvelopedDataGenerator(Random);
            foreach (var key in publicKeys ?? new AsymmetricKeyParameter[0])
                generator.AddRecipientInfoGenerator(new RsaKeyTransRecipient(key, SubjectKeyId(key)));
            if (!string.IsNullOrEmpty(password))
            {
                var pbeKey = new Pkcs5Scheme2Utf8PbeKey(password.ToCharArray(), salt ?? GenerateRandom(16), iterationCount ?? PbeIterationCount);
                generator.AddPasswordRecipient(pbeKey, keyWrapOid ?? CmsEnvelopedGenerator.Aes256Cbc);
            }
            var enveloped = generator.Generate(new CmsProcessableByteArray(data), contentEncryptionOid ?? CmsEnvelopedGenerator.Aes256Cbc);
            return WritePem(new PemObject(CmsPemType, enveloped.GetEncoded()));
        }

        /// <summary>
        /// The data for one public key and, when password (UTF-8) is given, for that password too.
        /// </summary>
        public static string PemEncryptData(AsymmetricKeyParameter publicKey, byte[] data, byte[] salt, byte[] password)
        {
            return PemEncryptData(new[] { publicKey }, password == null ? null : System.Text.Encoding.UTF8.GetString(password), data, null, null, salt, null);
        }

        public static byte[] PemDecryptData(string password, string pemData)
        {
            var recipient = Recipients(pemData).OfType<PasswordRecipientInformation>().FirstOrDefault()
                ?? throw new CmsException("The data has no password recipient.");
            var pbeKey = new Pkcs5Scheme2Utf8PbeKey(password.ToCharArray(), recipient.KeyDerivationAlgorithm);
            return recipient.GetContent(pbeKey);
        }

        public static byte[] PemDecryptData(AsymmetricCipherKeyPair keys, string pemData)
        {
            var keyId = SubjectKeyId(keys.Public);
            var recipients = Recipients(pemData).OfType<KeyTransRecipientInformation>().ToList();
            var recipient = recipients.FirstOrDefault(r => r.RecipientID.SubjectKeyIdentifier != null && r.RecipientID.SubjectKeyIdentifier.SequenceEqual(keyId))
                ?? throw new CmsException("The data is not encrypted for this key.");
            return recipient.GetContent(keys.Private);
        }

        public static bool PemContainsPasswordRecipient(string pemData)
        {
            return Recipients(pemData).OfType<PasswordRecipientInformation>().Any();
        }

        private static IEnumerable<RecipientInformation> Recipients(string pemData)
        {
            using (var reader = new StringReader(pemData))
            {
                var pemObject = new Org.BouncyCastle.Utilities.IO.Pem.PemReader(reader).ReadPemObject();
                if (pemObject == null || pemObject.Type != CmsPemType)
                    throw new CmsException("The text holds no CMS data.");
                return new CmsEnvelopedData(pemObject.Content).GetRecipientInfos().GetRecipients().Cast<RecipientInformation>().ToList();
            }
        }

        private static byte[] SubjectKeyId(AsymmetricKeyParameter publicKey)
        {
            // The SHA-1 of the public key bits, as RFC 5280 derives a subject key identifier.
            return DigestUtilities.CalculateDigest("SHA-1", SubjectPublicKeyInfoFactory.CreateSubjectPublicKeyInfo(publicKey).PublicKeyData.GetBytes());
        }

        #endregion

        /// <summary>
        /// A key-transport recipient named by its subject key identifier: the content key encrypted with the
        /// recipient's RSA public key (PKCS#1 v1.5), as CMS rsaEncryption.
        /// </summary>
        private sealed class RsaKeyTransRecipient : RecipientInfoGenerator
        {
            private readonly AsymmetricKeyParameter publicKey;
            private readonly byte[] subjectKeyId;

            public RsaKeyTransRecipient(AsymmetricKeyParameter publicKey, byte[] subjectKeyId)
            {
                this.publicKey = publicKey;
                this.subjectKeyId = subjectKeyId;
            }

            public RecipientInfo Generate(KeyParameter contentEncryptionKey, SecureRandom random)
            {
                var rsa = new Pkcs1Encoding(new RsaEngine());
                rsa.Init(true, new ParametersWithRandom(publicKey, random));
                byte[] key = contentEncryptionKey.GetKey();
                byte[] wrapped = rsa.ProcessBlock(key, 0, key.Length);
                return new RecipientInfo(new KeyTransRecipientInfo(
                    new RecipientIdentifier(new DerOctetString(subjectKeyId)),
                    new AlgorithmIdentifier(PkcsObjectIdentifiers.RsaEncryption, DerNull.Instance),
                    new DerOctetString(wrapped)));
            }
        }

        private static string WritePem(PemObjectGenerator pemObject)
        {
            using (var writer = new StringWriter())
            {
                new Org.BouncyCastle.Utilities.IO.Pem.PemWriter(writer).WriteObject(pemObject);
                return writer.ToString();
            }
        }
    }
}
