/*
 * Loads, converts, looks up and stores X.509 certificates for the current user and hands them out
 * as Certificate wrappers. Loading from a file, a COM stream or a stream ends in
 * CertificateFromByteArray, which parses the raw bytes. Store operations open a current-user
 * store, scan it and close it in a finally block. They match certificates either by issuer plus
 * serial number, with issuers first passed through NormalizeIssuerName, or by hash string.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Runtime.InteropServices;

namespace VALVIVEX.Tools.Certificates
{
    public class CertificateTools : ICertificateTools
    {
        public Certificate LoadCertificateFromFile(string filePath)
        {
            // Blank paths are rejected after trimming. %NAME% variables are expanded, and a
            // relative path is resolved against the process's current directory.
            if (filePath == null || (filePath = filePath.Trim()) == string.Empty)
                throw new ArgumentNullException("filePath");

            // rozhozením proměnných prostředí
            filePath = Environment.ExpandEnvironmentVariables(filePath);
            //zajistí nalezení celé cesty i v případě že není zadana
            filePath = Path.GetFullPath(filePath);


            // Opens the file read-only with read sharing and closes it once the certificate has
            // been parsed.
            using (FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                return LoadCertificateFromStream(fs);
            }
        }

        public Certificate LoadCertificateFromStream(Stream stream)
        {
            if (stream == null)
                throw new ArgumentNullException("stream");

            // The buffer is sized to the whole Length, so the stream must support Length and
            // should be at its start. Any bytes not read stay zero.
            byte[] buffer = new byte[stream.Length];
            // A single Read call may return fewer bytes than asked for, so reading repeats until
            // the buffer is full or the stream ends.
            int offset = 0, read;
            while (offset < buffer.Length && (read = stream.Read(buffer, offset, buffer.Length - offset)) > 0)
                offset += read;
            return this.CertificateFromByteArray(buffer);
        }

        public Certificate LoadCertificateFromComStream(VALVIVEX.Tools.ComTypes.IStream stream)
        {
            if (stream == null)
                throw new ArgumentNullException("stream");

            // Wraps the COM stream in a .NET stream that is disposed as soon as loading finishes.
            using(Helpers.DataStreamFromComStream dsfcs = new Helpers.DataStreamFromComStream(stream))
                return this.LoadCertificateFromStream(dsfcs);
        }

        public Certificate CertificateFromByteArray(byte[] buffer)
        {
            if(buffer == null)
                throw new ArgumentNullException("buffer");
            // X509Certificate2 throws CryptographicException when the bytes are not a certificate.
            // The Certificate constructor may also throw when the issuer or serial is blank.
            return new Certificate(new X509Certificate2(buffer));
        }

        public byte[] CertificateToByteArray(Certificate certificate)
        {
            // Casting null to ICertificateInfo picks one of the two == overloads; a bare null
            // literal would be ambiguous between them.
            if(certificate == (ICertificateInfo)null)
                throw new ArgumentNullException("certificate");
            // X509ContentType.Cert exports only the public certificate, never the private key.
            return certificate.InnerCertificate.Export(X509ContentType.Cert);
        }

        public void AddCertificateToPersonalStore(Certificate certificate)
        {
            if (certificate == (ICertificateInfo)null)
                throw new ArgumentNullException("certificate");
            // Closing in finally releases the store even when opening or adding fails.
            X509Store store = null;
            try
            {
                store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
                store.Open(OpenFlags.ReadWrite);

                store.Add(certificate.InnerCertificate);
            }
            finally
            {
                if (store != null)
                    store.Close();
            }
        }

        public void RemoveCertificateFromPersonalStore(ICertificateInfo certificateInfo)
            => RemoveCertificateFromPersonalStore((valvivex.lib.Certificates.ICertificateInfo)certificateInfo);
        public void RemoveCertificateFromPersonalStore(valvivex.lib.Certificates.ICertificateInfo certificateInfo)
        {
            if (certificateInfo is null)
                throw new ArgumentNullException("certificateInfo");

            string issuer = NormalizeIssuerName(certificateInfo.Issuer);
            X509Store store = null;
            try
            {
                store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
                store.Open(OpenFlags.ReadWrite);

                // Only the first certificate whose normalized issuer and serial both match is
                // removed, and the break ends the scan right after that removal. When nothing
                // matches, the store is left unchanged.
                for (int i = 0; i < store.Certificates.Count; i++)
                {
                    X509Certificate2 x = store.Certificates[i];
                    if (String.Equals(x.IssuerName.Format(false), issuer, StringComparison.OrdinalIgnoreCase) &&
                        String.Equals(x.SerialNumber, certificateInfo.SerialNumber, StringComparison.OrdinalIgnoreCase))
                    {
                        store.Remove(x);
                        break;
                    }
                }
            }
            finally
            {
                if (store != null)
                    store.Close();
            }
        }

        public CertificateCollection LoadCertificatesFromPersonalStore()
        {
            var collection = new CertificateCollection();
            X509Store store = null;
            try
            {
                store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
                store.Open(OpenFlags.ReadOnly);

                // Every certificate in the store is wrapped. One with a blank issuer or serial
                // makes the Certificate constructor throw and aborts the whole load.
                foreach (var certificate in store.Certificates)
                {
                    collection.Add(new Certificate(certificate));
                }
            }
            finally
            {
                if (store != null)
                    store.Close();
            }
            return collection;
        }

        public Certificate FindCertificateInPersonalStore(ICertificateInfo certInfo)
            => FindCertificateInPersonalStore((valvivex.lib.Certificates.ICertificateInfo)certInfo);
        public Certificate FindCertificateInPersonalStore(valvivex.lib.Certificates.ICertificateInfo certInfo)
        {
            if (certInfo is null)
                throw new ArgumentNullException("certInfo");

            X509Certificate2 x = FindCertificateByIssuerSerial(StoreName.My, certInfo.Issuer, certInfo.SerialNumber);
            if (x == null)
                return null;
            return new Certificate(x);
        }

        /// <summary>
        /// Always searches the current-user location, in whichever store name is given. The issuer
        /// argument and each store certificate's issuer are both rendered by
        /// X500DistinguishedName.Format(false) before an ordinal case-insensitive comparison, so
        /// spacing differences in the given issuer do not prevent a match. Returns the first match,
        /// or null.
        /// </summary>
        public X509Certificate2 FindCertificateByIssuerSerial(StoreName storeName, string issuer, string serial)
        {
            if (String.IsNullOrEmpty(issuer))
                throw new ArgumentNullException("issuer");
            if (String.IsNullOrEmpty(serial))
                throw new ArgumentNullException("serial");
            var issuerName = NormalizeIssuerName(issuer);
            X509Certificate2 result = null;
            X509Store store = null;
            try
            {
                store = new X509Store(storeName, StoreLocation.CurrentUser);
                store.Open(OpenFlags.ReadOnly);

                foreach (var x in store.Certificates)
                {
                    if (String.Equals(x.IssuerName.Format(false), issuerName, StringComparison.OrdinalIgnoreCase) &&
                        String.Equals(x.SerialNumber, serial, StringComparison.OrdinalIgnoreCase))
                    {
                        result = x;
                        break;
                    }
                }
            }
            finally
            {
                if (store != null)
                    store.Close();
            }
            return result;
        }

        /// <summary>
        /// Null or blank input is returned trimmed, without parsing. Otherwise the name is parsed
        /// and rendered in single-line form. If parsing fails with the one HRESULT checked below,
        /// the trimmed text is returned as is; any other CryptographicException propagates.
        /// </summary>
        private static string
        NormalizeIssuerName(string issuerName)
        {
            if (issuerName == null || (issuerName = issuerName.Trim()) == String.Empty)
                return issuerName;

            try
            {
                X500DistinguishedName x500 = new X500DistinguishedName(issuerName);
                return x500.Format(false);
            }
            catch (System.Security.Cryptography.CryptographicException cryptoex)
            {
                // obejití chyby v Microsoftu (?) která vznikla zhruba se zavedením ePDZ (seznamová služba)
                if (Marshal.GetHRForException(cryptoex) == unchecked((int)0x80092023))
                    return issuerName;
                throw;
            }
        }
        public bool Equals(ICertificateInfo a, ICertificateInfo b)
            => Equals((valvivex.lib.Certificates.ICertificateInfo)a, (valvivex.lib.Certificates.ICertificateInfo)b);

        /// <summary>
        /// Two nulls are equal and a single null is unequal. Otherwise issuers are normalized
        /// before comparing, unlike Certificate.Equals, which compares raw issuer strings.
        /// </summary>
        public bool Equals(valvivex.lib.Certificates.ICertificateInfo a, valvivex.lib.Certificates.ICertificateInfo b)
        {
            if (a == null)
                return b == null;
            else if (b == null)
                return false;

            var issuerA = NormalizeIssuerName(a.Issuer);
            var issuerB = NormalizeIssuerName(b.Issuer);
            return
                String.Equals(issuerA, issuerB, StringComparison.OrdinalIgnoreCase) &&
                String.Equals(a.SerialNumber, b.SerialNumber, StringComparison.OrdinalIgnoreCase);
        }

        #region Rodina CreateCertificateInfo
        /// <summary>
        /// Validates and trims exactly as the CertificateInfo constructor does, so both throw
        /// ArgumentNullException for null or blank input.
        /// </summary>
        public CertificateInfo CreateCertificateInfo(string issuer, string serialNumber)
        {
            if (issuer == null || (issuer = issuer.Trim()) == String.Empty)
                throw new ArgumentNullException("issuer");
            if (serialNumber == null || (serialNumber = serialNumber.Trim()) == String.Empty)
                throw new ArgumentNullException("serialNumber");
            return new CertificateInfo(issuer, serialNumber);
        }

        #endregion

        public Certificate CertificateFromX509Certificate(X509Certificate certificate)
        {
            if (certificate == null)
                throw new ArgumentNullException("certificate");

            // Round-tripping through exported bytes yields an independent X509Certificate2 with no
            // private key, whatever the source held.
            byte[] baCert = certificate.Export(X509ContentType.Cert);
            return this.CertificateFromByteArray(baCert);
        }

        #region Rodina FindCertificateInPersonalStoreByDigest
        public Certificate FindCertificateInPersonalStoreByDigest(string digest)
        {
            if (digest == null || (digest = digest.Trim()) == String.Empty)
                throw new ArgumentNullException("digest");

            Certificate certificate = null;
            X509Store store = null;
            try
            {
                store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
                store.Open(OpenFlags.ReadOnly);

                foreach (var c in store.Certificates)
                {
                    // GetCertHashString gives the SHA-1 thumbprint as hex without separators. The
                    // comparison ignores case only, so the digest must be written the same way.
                    if (String.Equals(c.GetCertHashString(), digest, StringComparison.OrdinalIgnoreCase))
                    {
                        certificate = new Certificate(c);
                        break;
                    }
                }
            }
            finally
            {
                if (store != null)
                    store.Close();
            }
            return certificate;
        }
        #endregion
    }
}
