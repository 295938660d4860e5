/*
 * Defines campaign parameters and the request envelope that wraps them, mapped to the same element
 * names for XML and JSON. ParametryKampaneRequest.FromString logs the input with the token masked
 * and deserializes the XML into the object graph with DTD processing prohibited. It then
 * serializes that graph to indented JSON with nulls omitted and parses the JSON into a JObject,
 * handing back both forms. ShouldSerialize methods and string shadow properties decide how
 * nullable values and two dates appear in XML. The XmlAnyElement setter recovers sapId and userId
 * when they arrive under a differently cased element name.
 */
using VALVIVEX.Tools.Distributor;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.ComponentModel;
using System.Xml;
using System.Xml.Serialization;

namespace VALVIVEX.Tools.ADEL
{
    /// <summary>
    /// Parametry kampaně
    /// </summary>
    [Serializable]
    [XmlRoot(ElementName = "data")]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ParametryKampane
    {
        [XmlElement(ElementName = "ais")]
        [JsonProperty(PropertyName = "ais")]
        public string Ais { get; set; }

        [XmlElement(ElementName = "specialtyCode")]
        [JsonProperty(PropertyName = "specialtyCode")]
        public string SpecialtyCode { get; set; }

        [XmlElement(ElementName = "placementCode")]
        [JsonProperty(PropertyName = "placementCode")]
        public string PlacementCode { get; set; }

        [XmlElement(ElementName = "time")]
        [JsonProperty(PropertyName = "time")]
        public DateTime? Time { get; set; }

        /// <summary>
        /// Metoda pro UI XML serializer
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("For XML serialization purposes. Do not use.", true)]
        public bool ShouldSerializeTime() {
            // XmlSerializer finds ShouldSerializeTime by naming convention and leaves out the time
            // element when it returns false. The Obsolete error blocks direct calls from code, but
            // the serializer still reaches the method through reflection.
            return Time != null;
        }

        [XmlElement(ElementName = "sapId")]
        [JsonProperty(PropertyName = "sapId")]
        public int? SapId { get; set; }

        /// <summary>
        /// Metoda pro UI XML serializer
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("For XML serialization purposes. Do not use.", true)]
        public bool ShouldSerializeSapId() {
            return SapId != null;
        }

        [XmlElement(ElementName = "userId")]
        [JsonProperty(PropertyName = "userId")]
        public string UserId { get; set; }

        [XmlElement(ElementName = "role")]
        [JsonProperty(PropertyName = "role")]
        [JsonConverter(typeof(StringEnumConverter))]
        public UserRoles? Role { get; set; }

        [XmlElement(ElementName = "postalCode")]
        [JsonProperty(PropertyName = "postalCode")]
        public string PostalCode { get; set; }

        /// <summary>
        /// Hidden from XML so that XML_LastUpdatedFromCgAt can write it as text, while JSON
        /// serializes this DateTime directly.
        /// </summary>
        [XmlIgnore]
        [JsonProperty(PropertyName = "lastUpdatedFromCgAt")]
        public DateTime? LastUpdatedFromCgAt { get; set; }

        /// <summary>
        /// Metody pro převod do čitelného formátu XML, určeno pro serializační potřeby položky
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [XmlElement(ElementName = "lastUpdatedFromCgAt")]
        [JsonIgnore]
        public string XML_LastUpdatedFromCgAt {
            get {
                // Writes seconds precision only, so fractions and any offset are dropped. A null
                // value returns a null string, and XmlSerializer then omits the element.
                return LastUpdatedFromCgAt != null ? XmlConvert.ToString(LastUpdatedFromCgAt.Value, "yyyy-MM-ddTHH:mm:ss") : null;
            }

            set {
                // An empty or missing value gives null. Unspecified mode keeps the parsed value
                // without time zone conversion. Malformed text throws a FormatException, which
                // aborts the whole deserialization.
                LastUpdatedFromCgAt = !string.IsNullOrEmpty(value) ? XmlConvert.ToDateTime(value, XmlDateTimeSerializationMode.Unspecified) : (DateTime?)null;
            }
        }

        [XmlElement(ElementName = "token")]
        [JsonProperty(PropertyName = "token")]
        public string Token { get; set; }

        [XmlElement(ElementName = "patientData")]
        [JsonProperty(PropertyName = "patientData")]
        public PatientData PatientData { get; set; }

        /// <summary>
        /// Both this value and its string form are JsonIgnore, so it never appears in the JSON that
        /// FromString returns.
        /// </summary>
        [XmlIgnore]
        [JsonIgnore]
        public DateTime? DisplayedForDay { get; set; }

        /// <summary>
        /// Metody pro převod do čitelného formátu XML, určeno pro serializační potřeby
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [XmlElement(ElementName = "displayedForDay")]
        [JsonIgnore]
        public string displayedForDay {
            get {
                // Uses the same fixed format as XML_LastUpdatedFromCgAt. Null returns a null
                // string, so the displayedForDay element is left out.
                return DisplayedForDay != null ? XmlConvert.ToString(DisplayedForDay.Value, "yyyy-MM-ddTHH:mm:ss") : null;
            }

            set {
                DisplayedForDay = !string.IsNullOrEmpty(value) ? XmlConvert.ToDateTime(value, XmlDateTimeSerializationMode.Unspecified) : (DateTime?)null;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [XmlAnyElement]
        public XmlElement[] AllElements {
            get {
                // The getter returns null so that nothing extra is written. The setter exists so
                // that XmlSerializer can hand over the elements that no other member matched.
                return null; //Ignored, vyhnout se hlášce, že pole je pouze pro čtení
            }

            set {
                // Parsovani nezname elementy serveru
                if (value != null)
                    foreach (XmlElement element in value) {
                        string text = element.InnerText;
                        // Elements with empty text are skipped, so a value that is already set is
                        // kept.
                        if (text == null || string.IsNullOrEmpty(text))
                            continue;

                        // XmlSerializer matches element names case-sensitively, so a name such as
                        // "SAPID" lands here, and the OrdinalIgnoreCase comparison recovers it.
                        // Non-numeric text such as "12a" makes XmlConvert.ToInt32 throw.
                        if (string.Equals(element.LocalName, nameof(SapId), StringComparison.OrdinalIgnoreCase))
                            SapId = XmlConvert.ToInt32(text);

                        if (string.Equals(element.LocalName, nameof(UserId), StringComparison.OrdinalIgnoreCase))
                            UserId = text;
                    }
            }
        }

        /// <summary>
        /// Initialized so that a newly constructed instance never has a null AisSettings;
        /// deserialized content may replace it.
        /// </summary>
        [XmlElement(ElementName = "aisSetting")]
        [JsonProperty(PropertyName = "aisSetting")]
        public ParametryAisSettings AisSettings { get; set; } = new ParametryAisSettings();

        /// <summary>
        /// Initialized so that XmlSerializer can add one item for each repeated marketingAttribute
        /// element.
        /// </summary>
        [XmlElement(ElementName = "marketingAttribute")]
        [JsonProperty(PropertyName = "marketingAttribute")]
        public System.Collections.Generic.List<ParametryMarketingAttributes> MarketingAttributes { get; set; } = new System.Collections.Generic.List<ParametryMarketingAttributes>();
    }

    [XmlRoot(ElementName = "request")]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ParametryKampaneRequest
    {
        /// <summary>
        /// Informace o požadavku
        /// </summary>
        [XmlElement(ElementName = "config")]
        [JsonProperty(PropertyName = "config")]
        public RequestConfig config { get; set; }

        [XmlElement(ElementName = "data")]
        [JsonProperty(PropertyName = "data")]
        public ParametryKampane data { get; set; }

        /// <summary>
        /// The switch is named after DistributorController rather than after this class, and it
        /// defaults to enabled ("1") unless configuration overrides it.
        /// </summary>
        static System.Diagnostics.BooleanSwitch ssIntf = new System.Diagnostics.BooleanSwitch(typeof(DistributorController).Name.ToLowerInvariant(), $"Protokoluje rozhrani {typeof(DistributorController)}", "1");

        public static Newtonsoft.Json.Linq.JObject FromString(string input, out ParametryKampaneRequest obj) {
            // Runs outside the try, so a null input throws here before any logging in the catch.
            // Newlines are removed first so that the regex, which has no Singleline option, can
            // mask token contents that span lines.
            System.Diagnostics.Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|+VALVIVEX.Tools.ParametryKampaneRequest.FromString|{DateTime.Now:o}|{System.Text.RegularExpressions.Regex.Replace(input.Replace(Environment.NewLine, ""), "<token>.*?</token>", "<token>***</token>")}");

            try {
                XmlSerializer ser = new XmlSerializer(typeof(ParametryKampaneRequest));
                // With DTDs prohibited and no resolver, external entities are never fetched. A
                // DOCTYPE declaration raises an XmlException, which the catch below handles.
                obj = (ParametryKampaneRequest)ser.Deserialize(XmlReader.Create(new System.IO.StringReader(input), new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }));
                // The round trip through JSON text drops null members and writes dates in ISO
                // format. The caller receives the JObject, while obj keeps the typed graph.
                return Newtonsoft.Json.Linq.JObject.Parse(Newtonsoft.Json.JsonConvert.SerializeObject(obj, Newtonsoft.Json.Formatting.Indented, new JsonSerializerSettings { DateFormatHandling = DateFormatHandling.IsoDateFormat, NullValueHandling = NullValueHandling.Ignore }));
            }
            catch (Exception ex) {
                // The out parameter must be assigned before the rethrow. The failure is traced
                // whether or not the switch is enabled, and the original exception keeps its stack
                // trace.
                obj = null;
                System.Diagnostics.Trace.WriteLine($"[{ssIntf.DisplayName}]|*VALVIVEX.Tools.ParametryKampaneRequest.FromString|{DateTime.Now:o}|{ex.Message}");
                throw;
            }
        }
    }
}
