/*
 * Creates certificate repositories. One kind sends JSON requests through a CgmserverInvoker under
 * a fixed context path and wraps the JSON replies as certificate descriptors and import reports.
 * The other kind is a local repository, configured by a collection type parsed from text that
 * CertificateFilter uses to sort certificates by substrings of their issuer name. The wrapper
 * classes read their fields from the JObject again on every property access; a missing field gives
 * null, false or default(DateTime).
 */
using System;
using valvivex.lib.Certificates;
using Newtonsoft.Json.Linq;
using valvivex.lib.cgmserver;
using System.Diagnostics;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using static VALVIVEX.Tools.cgmserver.CertificateFilter;

namespace VALVIVEX.Tools.cgmserver {
    public class CertificateFilter {
        /// <summary>
        /// Fixed at construction; it picks which issuer test IsCertificateRequested applies.
        /// </summary>
        private CollectionType collectionType;

        public enum CollectionType {
            SuklCertificate,
            SuklPersonalQulifiedCertificate,
            UzisCertificate,
            IsinCertificates,
            UNDEFINED
        }

        public CertificateFilter(CollectionType collectionType) {
            this.collectionType = collectionType;
        }

        /// <summary>
        /// string.Contains is ordinal and case-sensitive. A null Issuer throws
        /// NullReferenceException. Most issuer names must also contain "Qualified"; the "NCA SubCA"
        /// substring is enough on its own.
        /// </summary>
        public static bool IsCzechQualified(ICertificateDescriptor cert) {
            if (cert.Issuer.Contains("PostSignum") && cert.Issuer.Contains("Qualified"))
                return true;
            if (cert.Issuer.Contains("ACAeID") && cert.Issuer.Contains("Qualified"))
                return true;
            if (cert.Issuer.Contains("I.CA") && cert.Issuer.Contains("Qualified"))
                return true;
            if (cert.Issuer.Contains("NCA SubCA"))
                return true;
            // Two alternative issuer substrings share one "Qualified" test; "KB" matches any
            // issuer containing those two capitals in a row.
            if ((cert.Issuer.Contains("Komerční banka") || cert.Issuer.Contains("KB")))
                if (cert.Issuer.Contains("Qualified"))
                    return true;

            return false;
        }

        public static bool IsEreceptCertificate(ICertificateDescriptor cert) {
            return cert.Issuer.Contains("SUKL") || cert.Issuer.Contains("Státní ústav pro kontrolu léčiv") || cert.Issuer.Contains("EZCA");
        }

        public static bool IsIsinCertificate(ICertificateDescriptor cert) {
            // The union of the two sets; an issuer containing "EZCA" passes both tests.
            return IsEreceptCertificate(cert) || IsUzisCertificate(cert);
        }

        public static bool IsUzisCertificate(ICertificateDescriptor cert) {
            return cert.Issuer.Contains("EREGCA") || cert.Issuer.Contains("EZCA");
        }

        /// <summary>
        /// UNDEFINED, and any enum value not listed in the switch, leave ret true, so every
        /// certificate is accepted.
        /// </summary>
        public bool IsCertificateRequested(ICertificateDescriptor cert) {
            bool ret = true;
            switch (collectionType) {
                case CollectionType.SuklCertificate: ret = IsEreceptCertificate(cert); break;
                case CollectionType.SuklPersonalQulifiedCertificate: ret = IsCzechQualified(cert); break;
                case CollectionType.UzisCertificate: ret = IsUzisCertificate(cert); break;
                case CollectionType.IsinCertificates: ret = IsIsinCertificate(cert); break;
                case CollectionType.UNDEFINED: ret = true; break;
            }
            return ret;
        }
    }

    public class CertificateRepositoryFactory : ICertificateRepositoryFactory, ICertificateRepositoryFactory2 {

        public ICertificateRepository Create(int hwnd, ICertificateRepositoryFactoryCore core) {
            return new CgmserverCertificateRepository(hwnd, core);
        }

        public ICertificateRepository CreateLocalCertificateRepository(int hwnd, String selectionType) {
            CollectionType collection = CollectionType.UNDEFINED;
            // Parsing ignores case, so "uziscertificate" gives UzisCertificate. Enum.TryParse also
            // accepts numbers: "2" gives UzisCertificate, and "99" gives an unnamed value that
            // IsCertificateRequested treats as accept-all. Null, empty or unparsable text gives
            // UNDEFINED.
            if (String.IsNullOrEmpty(selectionType) || !System.Enum.TryParse(selectionType, true, out collection)) {
                collection = CollectionType.UNDEFINED;
            }
            return new LocalCertificateRepository(collection);
        }
    }

    class CertificateDescriptorArrayWrapper {
        private JArray certificates;
        private JObject obj;

        public CertificateDescriptorArrayWrapper(JObject obj) {
            this.obj = obj;
            // If the reply has no "certificates" array, the field is null and getLength throws
            // NullReferenceException.
            this.certificates = this.obj["certificates"] as JArray;
        }

        public ICertificateDescriptor2 getItem(int i) {
            // Each call builds a new wrapper over the same element. An element that is not a JSON
            // object gives a wrapper over null.
            return new CertificateDescriptorWrapper(this.certificates[i] as JObject);
        }

        public int getLength() {
            return this.certificates.Count;
        }
    }

    class CertificateDescriptorWrapper : ICertificateDescriptor2 {
        private JObject obj;

        public CertificateDescriptorWrapper(JObject obj) {
            this.obj = obj;
        }

        public System.Security.Cryptography.X509Certificates.X509Certificate2 Certificate {
            get {
                var value = this.obj.GetValue("certificate") as JValue;
                X509Certificate2 result = null;
                // The "certificate" field is Base64-decoded into a new X509Certificate2 on every
                // access. A missing or blank value gives null; invalid Base64 throws
                // FormatException.
                if (value != null) {
                    var pfx = value.Value as string;
                    if(!String.IsNullOrWhiteSpace(pfx)){
                        result = new X509Certificate2(Convert.FromBase64String(pfx));
                    }
                }
                return result;
            }
        }

        public string EnhancedKeyUsage {
            get {
                var value = this.obj.GetValue("enhancedKeyUsage") as JValue;
                if (value == null) return null;
                return value.Value as string;
            }
        }

        public string FriendlyName {
            get {
                var value = this.obj.GetValue("friendlyName") as JValue;
                if (value == null) return null;
                return value.Value as string;
            }
        }

        public bool HasPrivateKey {
            get {
                var value = this.obj.GetValue("hasPrivateKey") as JValue;
                if (value == null) return false;
                // Unboxing throws NullReferenceException for a JSON null and InvalidCastException
                // for a value that is not a boolean.
                return (bool) value.Value;
            }
        }

        public string Issuer {
            get {
                var value = this.obj.GetValue("issuer") as JValue;
                if (value == null) return null;
                return value.Value as string;
            }
        }

        public string KeyUsage {
            get {
                var value = this.obj.GetValue("keyUsage") as JValue;
                if (value == null) return null;
                return value.Value as string;
            }
        }

        public DateTime NotAfter {
            get {
                var value = this.obj.GetValue("notAfter") as JValue;
                // A missing or null date gives DateTime.MinValue. A string value is parsed by
                // Convert.ToDateTime using the current culture.
                return value == null || value.Value == null ? default(DateTime) : Convert.ToDateTime(value.Value);
            }
        }

        public DateTime NotBefore {
            get {
                var value = this.obj.GetValue("notBefore") as JValue;
                return value == null || value.Value == null ? default(DateTime) : Convert.ToDateTime(value.Value);
            }
        }

        public string SerialNumber {
            get {
                var value = this.obj.GetValue("serialNumber") as JValue;
                if (value == null) return null;
                return value.Value as string;
            }
        }

        public string Subject {
            get {
                var value = this.obj.GetValue("subject") as JValue;
                if (value == null) return null;
                return value.Value as string;
            }
        }

        public string Thumbprint {
            get {
                var value = this.obj.GetValue("thumbprint") as JValue;
                if (value == null) return null;
                return value.Value as string;
            }
        }
    }

    /// <summary>
    /// Builds the filter JSON for the server request. JObject.Add throws on a duplicate key, so
    /// each setter may be called at most once per builder.
    /// </summary>
    class CertificateFilterBuilder {
        private JObject obj;

        public CertificateFilterBuilder() {
            this.obj = new JObject();
        }

        public JObject getObject() {
            return this.obj;
        }

        internal void setShowCertificatesWithoutPrivateKey(bool value) {
            this.obj.Add("showCertificatesWithoutPrivateKey", value);
        }

        internal void setShowExpiredCertificates(bool value) {
            this.obj.Add("showExpiredCertificates", value);
        }
    }

    class CertificateImportReportWrapper : ICertificateImportReport {
        private JObject obj;

        public CertificateImportReportWrapper(JObject obj) {
            this.obj = obj;
        }

        public string MachineName {
            get {
                var value = this.obj.GetValue("machineName") as JValue;
                if (value == null) return null;
                return value.Value as string;
            }
        }

        public string StoreName {
            get {
                var value = this.obj.GetValue("storeName") as JValue;
                if (value == null) return null;
                return value.Value as string;
            }
        }

        public string UserName {
            get {
                var value = this.obj.GetValue("userName") as JValue;
                if (value == null) return null;
                return value.Value as string;
            }
        }
    }

    public class CgmserverCertificateRepository : ICertificateRepository {
        const string ErpImportCertificate = "erp-importcertificate";
        const string ErpInvoke = "erp-invoke";
        const string ErpLoadServerCertificates = "erp-loadservercertificates";
        const string SUKL_CONTEXT_PATH = "/sukl/";

        ICgmserverInvoker cgmserverInvoker;
        ICertificateRepositoryFactoryCore core;
        Int32 hwnd;
        static BooleanSwitch ssIntf = new BooleanSwitch(typeof(CgmserverCertificateRepository).Name.ToLowerInvariant(), "Protokoluje rozhranni " + typeof(CgmserverCertificateRepository).ToString(), "1");

        public CgmserverCertificateRepository(Int32 hwnd, ICertificateRepositoryFactoryCore core) {
            this.hwnd = hwnd;
            this.core = core;
            // Every request from this repository uses POST (its input is a JSON body, which a GET
            // cannot carry) and has no cancellation source.
            this.cgmserverInvoker = new CgmserverInvoker(hwnd, core, HttpMethod.POST, null);
        }

        public ICertificateImportReport ImportCertificate(byte[] rawCertificate, String password) {
            var inputBuilder = new ImportCertificateInputBuilder();
            // The password and the raw certificate bytes go into the request object, and the
            // server's reply is wrapped as an import report.
            inputBuilder.setPassword(password);
            inputBuilder.setRawCertificate(rawCertificate);
            var input = inputBuilder.getObject();
            return new CertificateImportReportWrapper(this.Invoke(hwnd, ErpImportCertificate, input));
        }

        public ICertificateDescriptor[] LoadServerCertificates(ICertificateFilter filter) {
            var filterBuilder = new CertificateFilterBuilder();
            // With a null filter the request body is an empty JSON object.
            if (filter != null) {
                filterBuilder.setShowCertificatesWithoutPrivateKey(filter.ShowCertificatesWithoutPrivateKey);
                filterBuilder.setShowExpiredCertificates(filter.ShowExpiredCertificates);
            }
            var input = filterBuilder.getObject();
            CertificateDescriptorArrayWrapper result = new CertificateDescriptorArrayWrapper(this.Invoke(hwnd, ErpLoadServerCertificates, input));
            var temp = new ICertificateDescriptor2[result.getLength()];
            for (int i = 0; i < temp.Length; i++) {
                temp[i] = result.getItem(i);
            }
            // No copy is made: the array is reused through reference-array covariance.
            var certs = (ICertificateDescriptor[]) temp;
            return certs;
        }

        /// <summary>
        /// JObject.ToString produces indented JSON. The text is sent with the function name under
        /// the fixed context path, and the reply must parse as a JSON object, otherwise
        /// JObject.Parse throws and the exception reaches the caller.
        /// </summary>
        JObject Invoke(Int32 hwnd, String function, JObject input) {
            var inputStr = input.ToString();
            var outputStr = cgmserverInvoker.Invoke(hwnd, SUKL_CONTEXT_PATH, function, inputStr);            
            return JObject.Parse(outputStr);
        }
    }
}
