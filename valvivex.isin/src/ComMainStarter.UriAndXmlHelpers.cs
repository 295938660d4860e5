/*
 * Builds a query string that identifies a worker from an XML fragment, and wraps an XML string in
 * an MSXML 6 DOM document that is handed back as an IStream. AppendUriOnPracovnik reads each value
 * through ReaderXml and appends it with UrlBuilder.AppendParam. Because ReaderXml already
 * URI-escapes the text, nothing is escaped again here. fromString first parses the text with
 * XmlDocument, then passes the serialized result to the COM object's loadXML.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Xml;
using valvivex.isin.Tools;
using valvivex.isin.Tools.XmlAdaptor;

namespace valvivex.isin
{
    public partial class ComMainStarter
    {
        [ComVisible(false)]
        public static string AppendUriOnPracovnik(string baseUri, string userXml)
        {
            string pcz;
            string nrsz;
            string datum;
            string jmeno;
            string prijmeni;
            string titulPre;
            string titulZa;
            using (var reader = new ReaderXml(userXml))
            {
                // The default matters only for the emptiness checks below. A missing element and
                // an empty one are treated the same way.
                nrsz = reader.XmlValue("pracovnikNrzpCislo", "");
                datum = reader.XmlValue("pracovnikRodneCislo");
                jmeno = reader.XmlValue("pracovnikJmeno");
                prijmeni = reader.XmlValue("pracovnikPrijmeni");
                titulPre = reader.XmlValue("pracovnikTitul");
                titulZa = reader.XmlValue("pracovnikTitulZa");
                pcz = reader.XmlValue("pcz");
            }

            // At least one identifier is required. When both are present, the NRZP number wins and
            // the birth number is dropped.
            if (string.IsNullOrEmpty(nrsz) && string.IsNullOrEmpty(datum))
            {
                throw new ArgumentException("Element pracovnikNrzpCislo nebo pracovnikRodneCislo musí být uvedený.");
            }

            if (!string.IsNullOrEmpty(nrsz))
            {
                UrlBuilder.AppendParam(ref baseUri, "pracovnikNrzpCislo", nrsz);
            }
            else if (!string.IsNullOrEmpty(datum))
            {
                UrlBuilder.AppendParam(ref baseUri, "pracovnikRodneCislo", datum);
            }

            UrlBuilder.AppendParam(ref baseUri, "pracovnikJmeno", jmeno);
            UrlBuilder.AppendParam(ref baseUri, "pracovnikPrijmeni", prijmeni);
            // The XML element pracovnikTitul is sent under the query name pracovnikTitulPred.
            UrlBuilder.AppendParam(ref baseUri, "pracovnikTitulPred", titulPre);
            UrlBuilder.AppendParam(ref baseUri, "pracovnikTitulZa", titulZa);
            // pcz is mandatory. When it is empty, AppendParam throws after the other parameters
            // have already been added to this local copy of baseUri, so the caller never receives
            // a partial URL.
            UrlBuilder.AppendParam(ref baseUri, "pcz", pcz, true);
            return baseUri;
        }

        public static IStream fromString(string source)
        {
            // The type is looked up by ProgID. The `as` cast gives null if the created COM object
            // does not expose IStream.
            Type type = Type.GetTypeFromProgID("Msxml2.DOMDocument.6.0");
            IStream stream = Activator.CreateInstance(type) as IStream;
            // For null or empty input, the fresh document is returned without any content loaded.
            if (Helper.IsNotNullOrEmpty(source))
            {
                // With XmlResolver set to null, no external resources are fetched during parsing.
                // Malformed text throws XmlException before the COM object is touched.
                var doc = new XmlDocument
                {
                    XmlResolver = null
                };

                doc.LoadXml(source);

                // The member is invoked late-bound because only the runtime Type of the COM object
                // is known.
                type.InvokeMember("loadXML",
                    System.Reflection.BindingFlags.InvokeMethod,
                    null,
                    stream,
                    new object[] {doc.OuterXml});
            }

            return stream;
        }
    }
}
