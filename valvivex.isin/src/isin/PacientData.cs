/*
 * Converts patient XML documents rooted at <data> into Json.NET objects. Each static method
 * deserializes the text into UdajePacienta or its subclass UdajeCizinec with XmlSerializer. It
 * then serializes that object to a JSON string with null values dropped and parses the string back
 * into a JObject. Element names match the property names, since no XML attributes rename them. The
 * class keeps no state, so its Dispose does nothing.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace valvivex.isin.isin
{
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    [ClassInterface(ClassInterfaceType.None)]
    public class PacientData : IDisposable
    {
        /// <summary>
        /// String elements missing from the XML stay null and so vanish from the JSON, while
        /// notifikovatEmail, notifikovatSms and datumNarozeni are value types and always appear, as
        /// false or DateTime.MinValue when absent.
        /// </summary>
        public static void PacientXmlToJson(string xmlAsString, out JObject json)
        {
            XmlSerializer x = new XmlSerializer(typeof(UdajePacienta));
            UdajePacienta dt;

            var reader = new StringReader(xmlAsString);

            dt = (UdajePacienta)x.Deserialize(reader);

            // The indented formatting only shapes the intermediate string; JObject.Parse does not
            // keep the whitespace.
            json = JObject.Parse(JsonConvert.SerializeObject(dt, Newtonsoft.Json.Formatting.Indented,
                new JsonSerializerSettings
                {
                    NullValueHandling = NullValueHandling.Ignore
                }
            ));
        }

        /// <summary>
        /// Follows the same path as PacientXmlToJson but also reads jmeno, prijmeni and
        /// zemeObcanstviKod from the same &lt;data&gt; root.
        /// </summary>
        public static void CizinecXmlToJson(string xmlAsString, out JObject json)
        {
            XmlSerializer x = new XmlSerializer(typeof(UdajeCizinec));
            UdajeCizinec dt;

            var reader = new StringReader(xmlAsString);

            dt = (UdajeCizinec)x.Deserialize(reader);

            json = JObject.Parse(JsonConvert.SerializeObject(dt, Newtonsoft.Json.Formatting.Indented,
                new JsonSerializerSettings
                {
                    NullValueHandling = NullValueHandling.Ignore
                }
            ));
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// Patient fields shared by both conversions; pracovnik is a nested worker object read from
        /// a &lt;pracovnik&gt; element.
        /// </summary>
        [System.Xml.Serialization.XmlRootAttribute("data", Namespace = "")]
        public class UdajePacienta
        {
            public Pracovnik pracovnik { get; set; }
            public string id { get; set; }
            public string zdravotniPojistovnaKod { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public string kontaktniMobilniTelefon { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public string kontaktniEmail { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public string kontaktniPevnaLinka { get; set; }
            public string pobytMesto { get; set; }
            public string pobytPsc { get; set; }

            /// <summary>
            /// A bool is never null, so this flag is always written, as false when the element is
            /// absent.
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public bool notifikovatEmail { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public bool notifikovatSms { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public string poznamka { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public string mistoNarozeniNazev { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public string obecNarozeniRuianId { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public string zemeNarozeniKod { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public string datumUmrti { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public string cisloPojistence { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public string cisloObcanskehoPrukazu { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public string cisloPasu { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public string pohlavi { get; set; }
            /// <summary>
            /// XmlSerializer parses this as xs:dateTime text such as 1980-05-01T00:00:00; other
            /// formats make Deserialize throw.
            /// </summary>
            public DateTime datumNarozeni { get; set; }
        }

        /// <summary>
        /// Uses the same &lt;data&gt; root as its base, so a foreign patient's document is read
        /// with name and citizenship fields on top of the shared ones.
        /// </summary>
        [System.Xml.Serialization.XmlRootAttribute("data", Namespace = "")]
        public class UdajeCizinec : UdajePacienta
        {
            public string jmeno { get; set; }
            public string prijmeni { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public string zemeObcanstviKod { get; set; }
        }
    }
}
