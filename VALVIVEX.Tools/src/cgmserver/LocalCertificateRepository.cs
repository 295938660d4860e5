/*
 * Imports certificates into, and lists them from, the current user's personal (My) X509 store.
 * Import builds an X509Certificate2 from the raw bytes and password, adds it to the store and
 * reports where it went. Loading wraps every stored certificate as a descriptor and keeps those
 * accepted by the filter built from the collection type in the constructor. Each call opens the
 * store itself and closes it in a finally block, so no store handle is kept between calls.
 */
using VALVIVEX.Tools.Certificates;
using valvivex.lib.Certificates;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;

namespace VALVIVEX.Tools.cgmserver
{
    public class LocalCertificateRepository : ICertificateRepository
    {
        private const string MY_STORE_NAME = "My";
        private CertificateFilter certificateFilter;

        public LocalCertificateRepository(CertificateFilter.CollectionType collectionType)
        {
            certificateFilter = new CertificateFilter(collectionType);
        }

        public ICertificateImportReport ImportCertificate(byte[] rawCertificate, string password)
        {
            // PersistKeySet keeps an imported private key in the key store after the certificate
            // object is released; a wrong password or unreadable bytes throw before the store is
            // opened.
            var cert = new System.Security.Cryptography.X509Certificates.X509Certificate2(rawCertificate, password, X509KeyStorageFlags.PersistKeySet);

            var store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadWrite);
            try
            {
                store.Add(cert);
                // The report holds the store name and the current user name; MachineName is read
                // only when that property is accessed.
                return new CertificateImportReport(MY_STORE_NAME, System.Environment.UserName);
            }
            finally
            {
                store.Close();
            }
        }

        public ICertificateDescriptor[] LoadServerCertificates(ICertificateFilter filter)
        {
            var filteredCertificates = new Queue<ICertificateDescriptor>();

            var store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadOnly);
            try
            {
                var e = store.Certificates.GetEnumerator();

                while (e.MoveNext())
                {
                    ICertificateDescriptor cd = new Certificate(e.Current);


                    // Selection uses the filter built in the constructor; results keep the store's
                    // enumeration order.
                    if (certificateFilter.IsCertificateRequested(cd))
                    {
                        filteredCertificates.Enqueue(cd);
                    }
                }
            }
            finally
            {
                store.Close();
            }

            return filteredCertificates.ToArray();
        }


        class CertificateImportReport : ICertificateImportReport
        {
            string storeName;
            string userName;

            public CertificateImportReport(string storeName, string userName)
            {
                this.storeName = storeName;
                this.userName = userName;
            }

            public string MachineName
            {
                get
                {
                    return System.Environment.MachineName;
                }
            }

            public string StoreName
            {
                get
                {
                    return this.storeName;
                }
            }

            public string UserName
            {
                get
                {
                    return this.userName;
                }
            }
        }
    }
}
