/*
 * Finds an X509Certificate2 described by an ICertificateInfo. It first searches an optional static
 * in-memory list and then the current user's personal store. Both searches match by thumbprint
 * when one is given, otherwise by issuer plus serial number. A store hit is copied before the
 * store is closed in finally. Store errors are logged and rethrown as an ApplicationException with
 * a localized message.
 */
using valvivex.clickbox.Properties;
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using System.Runtime.InteropServices;
using valvivex.clickbox.logger;

namespace valvivex.clickbox.Tools.Certifikaty
{
    [ComVisible(false)]
    public class CertStoreHelper
    {
        /// <summary>
        /// The property is static, so one list assigned anywhere is shared by every instance and
        /// searched before the OS store. Null skips that search.
        /// </summary>
        public static List<X509Certificate2> ExternalStore
        {
            get;
            set;
        }

        public X509Certificate2 GetCertificateFromStore(ICertificateInfo certificateInfo)
        {
            X509Certificate2 x509Certificate = null;
            if (ExternalStore != null)
            {
                x509Certificate = ExternalStore.Find(delegate (X509Certificate2 candidate)
                {
                    // Without a thumbprint, issuer and serial number must both match, ignoring
                    // case. With one, it is compared with the candidate's hash string, also
                    // ignoring case.
                    return string.IsNullOrEmpty(certificateInfo.Thumbprint) ? string.Equals(candidate.Issuer, certificateInfo.Issuer, StringComparison.OrdinalIgnoreCase) && string.Equals(candidate.SerialNumber, certificateInfo.SerialNumber, StringComparison.OrdinalIgnoreCase) : certificateInfo.Thumbprint.Equals(candidate.GetCertHashString(), StringComparison.OrdinalIgnoreCase);
                });
                if (x509Certificate != null)
                {
                    // A hit in the external list is returned as the same object, without the copy
                    // made for store hits.
                    return x509Certificate;
                }
            }
            X509Store x509Store = null;
            X509Certificate2 result;
            try
            {
                x509Store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
                // OpenExistingOnly makes Open fail instead of creating the store, and that failure
                // goes to the catch below.
                x509Store.Open(OpenFlags.OpenExistingOnly);
                if (string.IsNullOrEmpty(certificateInfo.Thumbprint))
                {
                    foreach (X509Certificate2 x509Certificate2 in x509Store.Certificates)
                    {
                        // The issuer is compared with ==, so case matters here, unlike in the
                        // external-list search above.
                        if (x509Certificate2.Issuer == certificateInfo.Issuer && string.Equals(x509Certificate2.SerialNumber, certificateInfo.SerialNumber, StringComparison.OrdinalIgnoreCase))
                        {
                            x509Certificate = new X509Certificate2(x509Certificate2);
                            break;
                        }
                    }
                }
                else
                {
                    foreach (X509Certificate2 x509Certificate2 in x509Store.Certificates)
                    {
                        // This matches when the store thumbprint occurs within the given
                        // thumbprint, with case significant.
                        if (certificateInfo.Thumbprint.Contains(x509Certificate2.Thumbprint))
                        {
                            // The match is copied into a new object before the store is closed in
                            // finally.
                            x509Certificate = new X509Certificate2(x509Certificate2);
                            break;
                        }
                    }
                }
                // This stays null when no store certificate matched.
                result = x509Certificate;
            }
            catch (Exception ex)
            {
                Logger.Exception(ex, false);
                // The original exception is logged first. Its message is then passed as the
                // argument to the localized error text.
                throw new ApplicationException(Localization.GetResource("PdfView.FindCertificateError", new object[]
                {
                    ex.Message
                }));
            }
            finally
            {
                if (x509Store != null)
                {
                    x509Store.Close();
                }
            }
            return result;
        }
    }
}
