using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using System.Text.RegularExpressions;
using valvivex.bradelix.Helpers;
using valvivex.bradelix.Interfaces;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.X509;
using RSAParameters = System.Security.Cryptography.RSAParameters;

namespace valvivex.bradelix.certificate
{
    [ComVisible(false)]
    public class CertStore
    {
        /// <summary>
        /// The list is static, so every CertStore instance and thread shares it. When it is set, it
        /// is searched before any Windows store, and a hit is returned as the list's own object,
        /// while store hits are wrapped in a new X509Certificate2.
        /// </summary>
        public static System.Collections.Generic.List<X509Certificate2> ExternalStore { get; set; }
        /// <summary>
        /// Searches the current user's personal (My) store after ExternalStore. It returns null
        /// when nothing matches. Any exception from opening or scanning the store is rethrown as
        /// ApplicationException, with the inner message appended to the Czech text.
        /// </summary>
        public X509Certificate2 GetCertificateFromStore(valvivex.bradelix.Interfaces.ICertificateInfo certificateInfo)
        {
            X509Certificate2 cert = null;
            if (ExternalStore != null)
            {
                // The condition is evaluated for each certificate. With an empty HashString it
                // compares Issuer and SerialNumber ignoring case; otherwise it compares HashString
                // with the hex SHA-1 thumbprint from GetCertHashString, also ignoring case.
                cert = ExternalStore.Find(X => (!certificateInfo.HashString.IsNotNullOrEmpty()) ?
                        string.Equals(X.Issuer, certificateInfo.Issuer, StringComparison.OrdinalIgnoreCase) &&
                        string.Equals(X.SerialNumber, certificateInfo.SerialNumber, StringComparison.OrdinalIgnoreCase) :
                        certificateInfo.HashString.Equals(X.GetCertHashString(), StringComparison.OrdinalIgnoreCase));
                if (cert != null)
                {
                    return cert;
                }
            }

            X509Store store = null;
            try
            {
                store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
                // OpenExistingOnly makes Open throw, rather than create the store, when the store
                // does not exist; that exception is caught and wrapped below.
                store.Open(OpenFlags.OpenExistingOnly);

                // The same rule as the ExternalStore search applies here: an empty hash falls back
                // to issuer and serial number, and the first match in store order wins.
                if (certificateInfo.HashString.IsNullOrEmpty())
                {
                    foreach (X509Certificate2 CertificateItem in store.Certificates)
                    {
                        if (CertificateItem.Issuer.Equals(certificateInfo.Issuer, StringComparison.OrdinalIgnoreCase)
                            && CertificateItem.SerialNumber.Equals(certificateInfo.SerialNumber, StringComparison.OrdinalIgnoreCase))
                        {
                            // The returned certificate is a new X509Certificate2 built from the
                            // store item before the store is closed in finally.
                            cert = new X509Certificate2(CertificateItem);
                            break;
                        }
                    }
                }
                else
                {
                    foreach (X509Certificate2 CertificateItem in store.Certificates)
                    {
                        if (CertificateItem.GetCertHashString().Equals(certificateInfo.HashString, StringComparison.OrdinalIgnoreCase))
                        {
                            cert = new X509Certificate2(CertificateItem);
                            break;
                        }
                    }
                }

                return cert;
            }
            catch (Exception e)
            {
                throw new ApplicationException($"Vyhledání certifikátu v úložišti podle ICertificateInfo skončilo chybou.{e.Message}");
            }
            finally
            {
                // Close runs on success and on failure. store is still null if the X509Store
                // constructor threw, which is why it is checked.
                if (store != null)
                    store.Close();
            }
        }

        /// <summary>
        /// Vrati certifikat podle issuer a serial numberu.
        /// Hleda v Cert stores - Current User: CertificateAuthority a Root
        /// </summary>
        /// <returns></returns>
        public X509Certificate2 GetNonPersonalCertificateFromStore(ICertificateInfo certificateInfo)
        {
            // ExternalStore is tried first here too, with the same matching rule as
            // GetCertificateFromStore, before the CertificateAuthority and Root stores are
            // searched.
            X509Certificate2 cert = null;
            if (ExternalStore != null)
            {
                cert = ExternalStore.Find(X => (!certificateInfo.HashString.IsNotNullOrEmpty()) ?
                        string.Equals(X.Issuer, certificateInfo.Issuer, StringComparison.OrdinalIgnoreCase) &&
                        string.Equals(X.SerialNumber, certificateInfo.SerialNumber, StringComparison.OrdinalIgnoreCase) :
                        certificateInfo.HashString.Equals(X.GetCertHashString(), StringComparison.OrdinalIgnoreCase));
                if (cert != null)
                {
                    return cert;
                }
            }

            X509Store store = null;
            X509Store rootStore = null;
            try
            {
                store = new X509Store(StoreName.CertificateAuthority, StoreLocation.CurrentUser);
                store.Open(OpenFlags.OpenExistingOnly);

                if (string.IsNullOrEmpty(certificateInfo.HashString))
                {
                    foreach (X509Certificate2 CertificateItem in store.Certificates)
                    {
                        // Unlike the personal-store search, Issuer is compared case-sensitively
                        // here, while SerialNumber and the hash are upper-cased on both sides. For
                        // example, serial "0a1b" matches "0A1B", but issuer "cn=x" does not match
                        // "CN=x". A null SerialNumber throws only once an issuer matches, and that
                        // exception is wrapped as ApplicationException.
                        if (CertificateItem.Issuer == certificateInfo.Issuer && CertificateItem.SerialNumber.ToUpper() == certificateInfo.SerialNumber.ToUpper())
                        {
                            cert = new X509Certificate2(CertificateItem);
                            break;
                        }
                    }
                }
                else
                {
                    foreach (X509Certificate2 CertificateItem in store.Certificates)
                    {
                        if (CertificateItem.GetCertHashString().ToUpper() == certificateInfo.HashString.ToUpper())
                        {
                            cert = new X509Certificate2(CertificateItem);
                            break;
                        }
                    }
                }

                // The Root store is opened only when CertificateAuthority gave no match, so a
                // certificate present in both stores is taken from CertificateAuthority.
                if (cert == null)
                {
                    rootStore = new X509Store(StoreName.Root, StoreLocation.CurrentUser);
                    rootStore.Open(OpenFlags.OpenExistingOnly);

                    if (string.IsNullOrEmpty(certificateInfo.HashString))
                    {
                        foreach (X509Certificate2 CertificateItem in rootStore.Certificates)
                        {
                            if (CertificateItem.Issuer == certificateInfo.Issuer && CertificateItem.SerialNumber.ToUpper() == certificateInfo.SerialNumber.ToUpper())
                            {
                                cert = new X509Certificate2(CertificateItem);
                                break;
                            }
                        }
                    }
                    else
                    {
                        foreach (X509Certificate2 CertificateItem in rootStore.Certificates)
                        {
                            if (CertificateItem.GetCertHashString().ToUpper() == certificateInfo.HashString.ToUpper())
                            {
                                cert = new X509Certificate2(CertificateItem);
                                break;
                            }
                        }
                    }
                }

                return cert;
            }
            catch (Exception e)
            {
                throw new ApplicationException($"Vyhledání certifikátu v úložišti podle ICertificateInfo skončilo chybou.{e.Message}");
            }
            finally
            {
                if (store != null)
                    store.Close();
                // rootStore stays null when the first store already matched, so only the stores
                // that were actually created get closed.
                if (rootStore != null)
                    rootStore.Close();
            }
        }


    }

    /// <summary>
    /// Holds one certificate for the conversions below. Dispose does nothing and never disposes
    /// Cert, so the caller keeps ownership of the certificate.
    /// </summary>
    [ComVisible(false)]
    internal class CertHelper : IDisposable
    {
        public X509Certificate2 Cert { get; set; }

        public CertHelper()
        {
        }

        public CertHelper(X509Certificate2 cert)
        {
            this.Cert = cert;
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// Returns null when there is no certificate. When the issuer CN contains "EZCA 3", "EZCA
        /// 4", "EZCA Test 3" or "EZCA Test 4" (the regex is unanchored), it returns the subject CN
        /// passed through ToPascalCase(true), or the whole Subject if the subject has no CN. Any
        /// other certificate yields the SHA-256 of its DER bytes.
        /// </summary>
        public string ToSsh256()
        {
            if (Cert == null)
            {
                return null;
            }

            var DER = Cert.RawData;

            // pokud issuer je EZCA certifikačka, výsledek je CN
            var issuer = Match(Cert.Issuer, "CN=([^,]+)");
            // The CN pattern takes the first "CN=" up to the next comma, so for an issuer of
            // "CN=EZCA 3 Issuing, O=X" the value "EZCA 3 Issuing" passes the EZCA test.
            if (issuer.IsNotNullOrEmpty() && Regex.IsMatch(issuer, @"EZCA (Test )?[34]"))
            {
                var subjectCN = Match(Cert.Subject, "CN=([^,]+)");
                if (!subjectCN.IsNotNullOrEmpty())
                {
                    return Cert.Subject;
                }
                return subjectCN.ToPascalCase(true);
            }

            //vypocitej sha256
            string hashvalue; //the HASH value
            using (var sha256 = System.Security.Cryptography.SHA256.Create())
            {
                // BitConverter produces text like "AB-CD-…"; removing the dashes leaves 64 hex
                // characters for the 32-byte hash.
                hashvalue = BitConverter.ToString(sha256.ComputeHash(DER)).Replace("-", "").ToUpper();
            }

            return hashvalue;
        }

        /// <summary>
        /// Returns defaultIco when there is no certificate or when the issuer CN does not contain
        /// "EZCA" (a case-sensitive test). For an EZCA issuer it returns the text after
        /// "OID.2.5.4.97=" in the subject up to the next comma, so "OID.2.5.4.97=ABC, CN=X" yields
        /// "ABC". If the subject has no such attribute it returns null, not defaultIco.
        /// </summary>
        public string ToIco(string defaultIco)
        {
            if (Cert == null)
            {
                return defaultIco;
            }

            var issuer = Match(Cert.Issuer, "CN=([^,]+)");
            if (issuer.IsNotNullOrEmpty() && issuer.Contains("EZCA"))
            {
                return Match(Cert.Subject, @"OID.2.5.4.97=([^,]+)");
            }



            return defaultIco;
        }

        /// <summary>
        /// A static shortcut that wraps cert in a temporary CertHelper; a null cert gives null.
        /// </summary>
        public static string DER2Ssh256(X509Certificate2 cert)
        {
            using (var certHelper = new CertHelper())
            {
                certHelper.Cert = cert;
                return certHelper.ToSsh256();
            }
        }

        /// <summary>
        /// A static shortcut that wraps cert in a temporary CertHelper; a null cert gives
        /// defaultIco back.
        /// </summary>
        public static string GetIcoFromCert(X509Certificate2 cert, string defaultIco)
        {
            using (var certHelper = new CertHelper())
            {
                certHelper.Cert = cert;
                return certHelper.ToIco(defaultIco);
            }
        }


        /// <summary>
        /// Returns the first capture group of the first match, or null when the pattern does not
        /// match. A new Regex is built on every call, and each pattern passed here has exactly one
        /// group.
        /// </summary>
        static string Match(string value, string expresion)
        {
            var regex = new Regex(expresion);
            var match = regex.Match(value);
            if (!match.Success)
            {
                return null;
            }

            return match.Groups[1].Value;
        }

        /// <summary>
        /// Hashes only the certificate's RSA public key, not the whole certificate. It exports the
        /// modulus and exponent, re-encodes them as DER SubjectPublicKeyInfo, and takes the SHA-256
        /// of those bytes. The 32-byte hash is encoded with ToBase64Url. GetRSAPublicKey returns
        /// null for a non-RSA key, so such a certificate makes this line throw.
        /// </summary>
        internal string BouncyCalc(X509Certificate2 cert)
        {
            var certPublicKeyAsRsaParams = cert.GetRSAPublicKey().ExportParameters(false);
            byte[] der = GetSubjectPublicKeyInfo(certPublicKeyAsRsaParams);

            string strHashOfpublicSigningKey;
            if (der.Length != 0)
            {
                using (var sHA256Managed = new System.Security.Cryptography.SHA256Managed())
                {
                    byte[] hashOfpublicSigningKey = sHA256Managed.ComputeHash(der);
                    strHashOfpublicSigningKey = hashOfpublicSigningKey.ToBase64Url();
                }
            }
            else
            {
                return null;
            }
            return strHashOfpublicSigningKey;
        }

        /// <summary>
        /// Both BigIntegers use sign 1, so the big-endian .NET byte arrays are read as positive
        /// numbers even when the top bit is set. RsaKeyParameters(false, …) marks a public key, and
        /// the factory adds the RSA algorithm identifier before DER encoding.
        /// </summary>
        public byte[] GetSubjectPublicKeyInfo(RSAParameters rsaParams)
        {
            var modules = new Org.BouncyCastle.Math.BigInteger(1, rsaParams.Modulus);
            var exp = new Org.BouncyCastle.Math.BigInteger(1, rsaParams.Exponent);

            var pubKey = new RsaKeyParameters(false, modules, exp);
            var spki = SubjectPublicKeyInfoFactory.CreateSubjectPublicKeyInfo(pubKey);
            return spki.ToAsn1Object().GetDerEncoded();
        }
    }
}
