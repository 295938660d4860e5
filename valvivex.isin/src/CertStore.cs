/*
 * Finds a client certificate described by an ICertificateInfo, first in the static ExternalStore
 * list and then in the current user's personal store. When HashString is set, a certificate
 * matches by thumbprint, compared ignoring case. Otherwise it matches by issuer and serial number.
 * The first match wins. The method returns null when neither source holds a match, and any failure
 * while the store is open is rethrown as an ApplicationException carrying the original message.
 */
using valvivex.isin.Tools;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;

namespace valvivex.isin
{
    [ComVisible(false), Guid("885DF885-676E-43F2-9C80-ED7F5EA6FFCF"), ClassInterface(ClassInterfaceType.None)]
    public class CertStore
    {
        /// <summary>
        /// Shared by every CertStore instance; when null the in-memory lookup is skipped and only
        /// the Windows store is searched.
        /// </summary>
        public static List<X509Certificate2> ExternalStore { get; set; }

        public X509Certificate2 GetCertificateFromStore(ICertificateInfo certificateInfo)
        {
            X509Certificate2 certificateFound = null;

            StringComparison compare = StringComparison.OrdinalIgnoreCase;

            if (ExternalStore != null)
            {
                certificateFound = ExternalStore.Find(X =>
                {
                    // Hash wins whenever present, so issuer and serial are ignored in that case;
                    // both issuer and serial must match otherwise.
                    return !String.IsNullOrEmpty(certificateInfo.HashString) ?
                    certificateInfo.HashString.Equals(X.GetCertHashString(), compare)
                    :
                    string.Equals(X.Issuer, certificateInfo.Issuer, compare) && string.Equals(X.SerialNumber, certificateInfo.SerialNumber, compare);
                });

                if (certificateFound != null)
                {
                    return certificateFound;
                }
            }

            X509Store store = null;
            try
            {
                store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
                // OpenExistingOnly makes Open throw instead of creating the store when it does not
                // exist; that exception is wrapped by the catch below.
                store.Open(OpenFlags.OpenExistingOnly);


                if (certificateInfo.HashString.IsNullOrEmpty())
                {
                    foreach (X509Certificate2 item in store.Certificates)
                    {
                        // Here the issuer is compared with ==, so it must match exactly including
                        // case, while the serial number still ignores case.
                        if (item.Issuer == certificateInfo.Issuer && string.Equals(item.SerialNumber, certificateInfo.SerialNumber, compare))
                        {
                            // A new X509Certificate2 is built from the store item before the store
                            // is closed in finally.
                            certificateFound = new X509Certificate2(item);
                            break;
                        }
                    }
                }
                else
                {
                    foreach (X509Certificate2 item in store.Certificates)
                    {
                        if (string.Equals(item.GetCertHashString(), certificateInfo.HashString, compare))
                        {
                            certificateFound = new X509Certificate2(item);
                            break;
                        }
                    }
                }

                return certificateFound;
            }
            catch (Exception e)
            {
                throw new ApplicationException("Vyhledání certifikátu v úložišti podle ICertificateInfo skončilo chybou." + e.Message);
            }
            finally
            {
                store?.Close();
            }
        }
    }
}
