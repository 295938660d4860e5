/*
 * Turns files, streams and byte arrays into Certificate objects and exports them back to DER
 * bytes. It also adds, removes, lists and finds certificates in the current user's personal store.
 * Each store operation opens the store for that one call and closes it in finally. Lookups return
 * null when nothing matches, while invalid arguments throw ArgumentNullException.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Runtime.InteropServices;

namespace valvivex.clickbox.Tools.Certifikaty
{
    [ComVisible(false)]
    public class CertificateHelpe
    {
        public Certificate LoadCertificateFromFile(string filePath)
        {
            // A whitespace-only path counts as missing, and the trimmed path is the one that gets
            // opened.
            if (filePath == null || (filePath = filePath.Trim()) == String.Empty)
                throw new ArgumentNullException("filePath");
            using (FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                return LoadCertificateFromStream(fs);
            }
        }

        public Certificate LoadCertificateFromStream(Stream stream)
        {
            if (stream == null)
                throw new ArgumentNullException("stream");
            // The buffer is sized from stream.Length, so the stream must report its length and be
            // positioned at its start. A single Read call is made for that whole length.
            byte[] buffer = new byte[stream.Length];
            stream.Read(buffer, 0, buffer.Length);
            return CertificateFromByteArray(buffer);
        }

        public Certificate CertificateFromByteArray(byte[] buffer)
        {
            if (buffer == null)
                throw new ArgumentNullException("buffer");
            // The X509Certificate2 constructor parses the bytes. Data it cannot read makes it
            // throw a CryptographicException.
            return new Certificate(new X509Certificate2(buffer));
        }

        public byte[] CertificateToByteArray(Certificate certificate)
        {
            if (certificate == null)
                throw new ArgumentNullException("certificate");

            // Exports only the public certificate in DER form, without any private key.
            return certificate.InnerCertificate.Export(X509ContentType.Cert);
        }

        public void AddCertificateToPersonalStore(Certificate certificate)
        {
            if (certificate == null)
                throw new ArgumentNullException("certificate");
            X509Store store = null;
            try
            {
                // A store opened with only a location is the personal "My" store, the same one
                // searched by name elsewhere.
                store = new X509Store(StoreLocation.CurrentUser);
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
        {
            if (certificateInfo == null)
                throw new ArgumentNullException("certificateInfo");

            X509Store store = null;
            try
            {
                store = new X509Store(StoreLocation.CurrentUser);
                store.Open(OpenFlags.ReadWrite);
                // Each store entry is wrapped and compared by issuer and serial number, ignoring
                // case. Only the first match is removed.
                for (int i = 0; i < store.Certificates.Count; i++)
                {
                    Certificate c = new Certificate(store.Certificates[i]);
                    if (c.Equals(certificateInfo))
                    {
                        store.Remove(c.InnerCertificate);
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

        /// <summary>
        /// Copies the personal store into a new collection in store order, unsorted and opened
        /// read-only.
        /// </summary>
        public CertificateCollection LoadCertificatesFromPersonalStore()
        {
            CertificateCollection col = new CertificateCollection();
            X509Store store = null;
            try
            {
                store = new X509Store(StoreLocation.CurrentUser);
                store.Open(OpenFlags.ReadOnly);

                foreach (X509Certificate2 c in store.Certificates)
                    col.Add(new Certificate(c));
            }
            finally
            {
                if (store != null)
                    store.Close();
            }
            return col;
        }

        public Certificate FindCertificateWithinPersonalStore(ICertificateInfo certInfo)
        {
            Certificate result = null;
            X509Store store = null;

            try
            {
                store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
                store.Open(OpenFlags.OpenExistingOnly);

                // Without a thumbprint, issuer and serial number must match exactly, with case
                // significant. With a thumbprint, both sides are uppercased so case is ignored.
                // The result is null when nothing matches.
                if (String.IsNullOrEmpty(certInfo.Thumbprint))
                    foreach (X509Certificate2 c in store.Certificates)
                    {
                        if (c.Issuer == certInfo.Issuer && c.SerialNumber == certInfo.SerialNumber)
                        {
                            result = new Certificate(c);
                            break;
                        }
                    }
                else
                    foreach (X509Certificate2 c in store.Certificates)
                    {
                        if (c.Thumbprint.ToUpper() == certInfo.Thumbprint.ToUpper())
                        {
                            result = new Certificate(c);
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

        public CertificateInfo CreateCertificateInfo(string issuer, string serialNumber, string thumbprint, string pin = "")
        {
            // With a thumbprint, issuer and serial number may be anything, even null, and are
            // passed on untrimmed. Without one, both are trimmed and must be non-blank, so (" CA
            // ", " 01 ", null) yields issuer "CA" and serial number "01".
            if (String.IsNullOrEmpty(thumbprint))
            {
                if (issuer == null || (issuer = issuer.Trim()) == String.Empty)
                    throw new ArgumentNullException("issuer");
                if (serialNumber == null || (serialNumber = serialNumber.Trim()) == String.Empty)
                    throw new ArgumentNullException("serialNumber");
            }
            return new CertificateInfo(issuer, serialNumber, thumbprint, pin);
        }

        public Certificate CertificateFromX509Certificate(System.Security.Cryptography.X509Certificates.X509Certificate certificate)
        {
            if (certificate == null)
                throw new ArgumentNullException("certificate");

            // Round-tripping through DER bytes gives a new Certificate built only from the public
            // certificate data.
            byte[] buffer = certificate.Export(System.Security.Cryptography.X509Certificates.X509ContentType.Cert);
            return CertificateFromByteArray(buffer);
        }

        public Certificate FindCertificateInPersonalStoreByDigest(string digest)
        {
            // The digest is trimmed before comparison, and a blank digest is rejected.
            if (digest == null || (digest = digest.Trim()) == String.Empty)
                throw new ArgumentNullException("digest");

            Certificate result = null;

            X509Store store = null;
            try
            {
                store = new X509Store(StoreLocation.CurrentUser);
                store.Open(OpenFlags.ReadOnly);

                foreach (X509Certificate2 c in store.Certificates)
                {
                    // The digest is compared with the certificate's hex hash string, ignoring
                    // case. Separators such as spaces or dashes inside it are not removed here.
                    if (String.Equals(c.GetCertHashString(), digest, StringComparison.OrdinalIgnoreCase))
                    {
                        result = new Certificate(c);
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
    }
}
