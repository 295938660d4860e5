/*
 * Looks up X.509 certificates described by an ICertificateInfo, first in the static ExternalStore
 * list and then in the current user's Windows certificate stores. Both lookups match by thumbprint
 * when HashString is set, and otherwise by issuer plus serial number. GetCertificateFromStore
 * searches the personal store. GetNonPersonalCertificateFromStore searches the intermediate CA
 * store and falls back to Root. Store hits come back as new X509Certificate2 objects, list hits as
 * the list's own instance, and null means no match.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;

namespace valvivex.nia
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class CertStore
    {
        /// <summary>
        /// Static, so it is shared by every CertStore instance. When set, it is searched before any
        /// Windows store and its match wins.
        /// </summary>
        public static List<X509Certificate2> ExternalStore { get; set; }

        #region Certification KC
        /// <summary>
        /// Vyhledá certifikát v in store odle seriového čísla, nebo hashe certifikátu
        /// </summary>
        /// <param name="certificateInfo"></param>
        /// <returns></returns>
        public X509Certificate2 GetCertificateFromStore(ICertificateInfo certificateInfo)
        {
            X509Certificate2 cert = null;
            if (ExternalStore != null)
            {
                // Here issuer and serial both compare case-insensitively, while the store loops
                // below compare the issuer exactly and only upper-case the serial. Exceptions
                // raised by this search happen outside the try block and reach the caller
                // unwrapped.
                cert = ExternalStore.Find(X => string.IsNullOrEmpty(certificateInfo.HashString) ? string.Equals(X.Issuer, certificateInfo.Issuer, StringComparison.OrdinalIgnoreCase) && string.Equals(X.SerialNumber, certificateInfo.SerialNumber, StringComparison.OrdinalIgnoreCase) : certificateInfo.HashString.Equals(X.GetCertHashString(), StringComparison.OrdinalIgnoreCase));
                if (cert != null)
                {
                    return cert;
                }
            }
            X509Store xStore = null;

            try
            {
                xStore = new X509Store(StoreName.My, StoreLocation.CurrentUser);
                // OpenExistingOnly makes Open fail rather than create a missing store; that
                // failure is wrapped by the catch below.
                xStore.Open(OpenFlags.OpenExistingOnly);

                if (string.IsNullOrEmpty(certificateInfo.HashString))
                {
                    // The first matching certificate ends the loop, and a new X509Certificate2
                    // built from it is returned instead of the collection's instance.
                    foreach (X509Certificate2 xCert in xStore.Certificates)
                    {
                        if ((xCert.Issuer == certificateInfo.Issuer) &&
                            (xCert.SerialNumber.ToUpper() == certificateInfo.SerialNumber.ToUpper()))
                        {
                            cert = new X509Certificate2(xCert);
                            break;
                        }
                    }
                }
                else
                {
                    foreach (X509Certificate2 xCert in xStore.Certificates)
                    {
                        // Both sides are upper-cased, so a lowercase thumbprint matches too.
                        // Spaces are not removed here, so a spaced thumbprint matches only if the
                        // ICertificateInfo strips them, as CertificateInfo does.
                        if (xCert.GetCertHashString().ToUpper() == certificateInfo.HashString.ToUpper())
                        {
                            cert = new X509Certificate2(xCert);
                            break;
                        }
                    }
                }

                return cert;
            }
            catch (Exception ex)
            {
                // Any failure, including a null SerialNumber during an issuer search, becomes an
                // ApplicationException whose text carries only the inner message. The original
                // exception object is not attached.
                throw new ApplicationException("Vyhledání certifikátu v úložišti podle ICertificateInfo skončilo chybou." + ex.Message.ToString());
            }
            finally
            {
                // Runs on every path, including the return and the throw. xStore is still null
                // here only if constructing the store failed.
                if (xStore != null)
                    xStore.Close();
            }
        }

        /// <summary>
        /// Vyhledá certifikát v CertificateAuthority, nebo Root store odle seriového čísla, nebo hashe certifikátu
        /// </summary>
        /// <param name="certificateInfo"></param>
        /// <returns></returns>
        public X509Certificate2 GetNonPersonalCertificateFromStore(ICertificateInfo certificateInfo)
        {
            X509Certificate2 cert = null;
            if (ExternalStore != null)
            {
                // Same ExternalStore rule as in GetCertificateFromStore: a hit here skips both
                // Windows stores.
                cert = ExternalStore.Find(X => string.IsNullOrEmpty(certificateInfo.HashString) ? string.Equals(X.Issuer, certificateInfo.Issuer, StringComparison.OrdinalIgnoreCase) && string.Equals(X.SerialNumber, certificateInfo.SerialNumber, StringComparison.OrdinalIgnoreCase) : certificateInfo.HashString.Equals(X.GetCertHashString(), StringComparison.OrdinalIgnoreCase));
                if (cert != null)
                {
                    return cert;
                }
            }
            X509Store xStore = null;
            X509Store xStore2 = null;

            try
            {
                xStore = new X509Store(StoreName.CertificateAuthority, StoreLocation.CurrentUser);
                xStore.Open(OpenFlags.OpenExistingOnly);

                if (string.IsNullOrEmpty(certificateInfo.HashString))
                {
                    foreach (X509Certificate2 xCert in xStore.Certificates)
                    {
                        if ((xCert.Issuer == certificateInfo.Issuer) &&
                            (xCert.SerialNumber.ToUpper() == certificateInfo.SerialNumber.ToUpper()))
                        {
                            cert = new X509Certificate2(xCert);
                            break;
                        }
                    }
                }
                else
                {
                    foreach (X509Certificate2 xCert in xStore.Certificates)
                    {
                        if (xCert.GetCertHashString().ToUpper() == certificateInfo.HashString.ToUpper())
                        {
                            cert = new X509Certificate2(xCert);
                            break;
                        }
                    }
                }

                // Root is opened only when the CA store had no match, so a certificate present in
                // both stores is returned from the CA store.
                if (cert == null)
                {
                    xStore2 = new X509Store(StoreName.Root, StoreLocation.CurrentUser);
                    xStore2.Open(OpenFlags.OpenExistingOnly);

                    if (string.IsNullOrEmpty(certificateInfo.HashString))
                    {
                        foreach (X509Certificate2 xCert in xStore2.Certificates)
                        {
                            if ((xCert.Issuer == certificateInfo.Issuer) &&
                                (xCert.SerialNumber.ToUpper() == certificateInfo.SerialNumber.ToUpper()))
                            {
                                cert = new X509Certificate2(xCert);
                                break;
                            }
                        }
                    }
                    else
                    {
                        foreach (X509Certificate2 xCert in xStore2.Certificates)
                        {
                            if (xCert.GetCertHashString().ToUpper() == certificateInfo.HashString.ToUpper())
                            {
                                cert = new X509Certificate2(xCert);
                                break;
                            }
                        }
                    }
                }

                return cert;
            }
            catch (Exception ex)
            {
                throw new ApplicationException("Vyhledání certifikátu v úložišti podle ICertificateInfo skončilo chybou." + ex.Message.ToString());
            }
            finally
            {
                // Either store may still be null; xStore2 is null whenever the Root fallback was
                // not needed.
                if (xStore != null)
                    xStore.Close();
                if (xStore2 != null)
                    xStore2.Close();
            }
        }
        #endregion

    }
}
