using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Xml.Linq;
using Newtonsoft.Json.Linq;
using valvivex.bradelix.Helpers;
using valvivex.bradelix.Interfaces;

namespace valvivex.bradelix.ServerClient
{
    /// <summary>
    /// Content transformer of the e-referral calls: the answer goes through the wrapped transformer;
    /// after a successful call the FHIR bundle of the request, when there is one, is written to a
    /// file whose path is added to the answer as "fhirBundleSoubor".
    /// </summary>
    [ComVisible(false)]
    internal class FhirBundleFileContentTransformer : IContentTransformer
    {
        private readonly IContentTransformer _base;
        private readonly Func<bool> _success;
        private readonly Func<JObject> _getFhirBundle;

        public FhirBundleFileContentTransformer(IContentTransformer baseContentTransformer, Func<bool> successFunc, Func<JObject> getFhirBundleFunc = null)
        {
            _base = baseContentTransformer;
            _success = successFunc;
            _getFhirBundle = getFhirBundleFunc;
        }

        public string XmlRootName => _base.XmlRootName;
        public bool WriteArrayAttribute => _base.WriteArrayAttribute;
        public string ArrayName { get => _base.ArrayName; set => _base.ArrayName = value; }

        public string ToContentData(byte[] data)
        {
            return ToContentData(System.Text.Encoding.UTF8.GetString(data ?? new byte[0]));
        }

        public string ToContentData(string jsonFormat)
        {
            string result = _base.ToContentData(jsonFormat);
            JObject bundle = _getFhirBundle?.Invoke();
            if (bundle == null || _success?.Invoke() != true || !result.IsXml())
                return result;

            string fileName = Path.Combine(Path.GetTempPath(), $"{Guid.NewGuid()}.fhir.json");
            File.WriteAllText(fileName, bundle.ToString());
            ComStarter.FileTrashCan.Add(fileName);
            XDocument doc = XDocument.Parse(result);
            doc.Root?.Add(new XElement("fhirBundleSoubor", fileName));
            return doc.ToString();
        }
    }
}
