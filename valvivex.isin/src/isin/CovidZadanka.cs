/*
 * Turns one XML record whose root is a data element with no namespace into a JObject. XmlToJson
 * deserializes it with XmlSerializer into CovidZadankaData, then re-serializes that object with
 * Json.NET. Dates and the test-type list live in typed members that XmlSerializer ignores. XML
 * reaches them through public string shadow properties, while the typed members carry the JSON
 * names. Plain strings and booleans use their property names in both formats.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Xml;
using System.Xml.Serialization;

namespace valvivex.isin.isin
{
    [ComVisible(false)
   , ClassInterface(ClassInterfaceType.None)]
    public class CovidZadanka
    {
        /// <summary>
        /// An element missing from the input leaves its string null and its bool false, and
        /// Json.NET then writes those as null and false.
        /// </summary>
        [ComVisible(false)
        , XmlRoot("data", Namespace = "")]
        public class CovidZadankaData
        {
            public string ordinaceIcp { get; set; }
            public string ordinaceEmail { get; set; }
            public string ordinaceTelefon { get; set; }
            public string ordinaceVystavil { get; set; }

            [JsonIgnore]
            [XmlElement("typyTestu")]
            public string _typyTestu
            {
                get
                {
                    // An XML value "A, B" becomes the list ["A","B"], and this getter writes it
                    // back as "A,B", without the space.
                    return typyTestu == null ? null : string.Join(",", typyTestu);
                }
                set
                {
                    // The setter appends to the list made by the initializer instead of replacing
                    // it, and an empty value leaves that list unchanged.
                    if (string.IsNullOrEmpty(value))
                        return;
                    var typy = value.Split(',');
                    foreach (var item in typy)
                        typyTestu.Add(item.Trim());
                }
            }

            [XmlIgnore]
            [JsonProperty(PropertyName = "typyTestu")]
            public List<string> typyTestu { get; set; } = new List<string>();

            /// <summary>
            /// Json.NET writes this private member because of its JsonProperty attribute.
            /// XmlSerializer never sees it, so XML reaches it only through the string property
            /// below.
            /// </summary>
            [XmlIgnore]
            [JsonProperty(PropertyName = "provestOdberNejdrive")]
            private DateTime? provestOdberNejdrive { get; set; }

            [JsonIgnore]
            [XmlElement("provestOdberNejdrive")]
            public string _provestOdberNejdrive
            {
                get
                {
                    // Formats with DateTime.ToString in the current culture. This matters only
                    // when writing XML, since XmlToJson only reads this property.
                    return provestOdberNejdrive?.ToString();
                }
                set
                {
                    // XmlConvert expects an XML Schema date or dateTime such as yyyy-MM-dd, and
                    // other text makes Deserialize fail. An empty element sets null, which JSON
                    // shows as null.
                    if (!string.IsNullOrEmpty(value))
                        provestOdberNejdrive = XmlConvert.ToDateTime(value, XmlDateTimeSerializationMode.Unspecified);
                    else
                        provestOdberNejdrive = null;
                }
            }
            public string typPoctTestu { get; set; }
            public string prioritizaceOdberu { get; set; }

            [XmlIgnore]
            [JsonProperty(PropertyName = "vysledekPoctDatum")]
            private DateTime? vysledekPoctDatum { get; set; }

            [JsonIgnore]
            [XmlElement("vysledekPoctDatum")]
            public string _vysledekPoctDatum
            {
                get
                {
                    return vysledekPoctDatum?.ToString();
                }
                set
                {
                    if (!string.IsNullOrEmpty(value))
                        vysledekPoctDatum = XmlConvert.ToDateTime(value, XmlDateTimeSerializationMode.Unspecified);
                    else
                        vysledekPoctDatum = null;
                }
            }
            public string indikace { get; set; }
            /// <summary>
            /// XmlSerializer reads booleans as true, false, 1 or 0, and any other text makes
            /// Deserialize throw.
            /// </summary>
            public bool klinickyZavaznyStav { get; set; }
            public bool provedenOdber { get; set; }
            public string vysledekPoctProtilatky { get; set; }

            /// <summary>
            /// The JsonProperty repeats the member name, so the JSON key is the same as it would be
            /// without the attribute.
            /// </summary>
            [JsonProperty(PropertyName = "vysledekPoctAntigen")]
            public string vysledekPoctAntigen { get; set; }
            public string vysledekPoctRNA { get; set; }
            public string vyrobceTestuKod { get; set; }
            public string zdravotniPojistovnaKod { get; set; }
            public string odberneMistoKod { get; set; }
            public string testovanyJmeno { get; set; }
            public string testovanyPrijmeni { get; set; }
            public string testovanyCisloPojistence { get; set; }

            [XmlIgnore]
            [JsonProperty(PropertyName = "testovanyDatumNarozeni")]
            private DateTime? testovanyDatumNarozeni { get; set; }

            [JsonIgnore]
            [XmlElement("testovanyDatumNarozeni")]
            public string _testovanyDatumNarozeni
            {
                get
                {
                    return testovanyDatumNarozeni?.ToString();
                }
                set
                {
                    if (!string.IsNullOrEmpty(value))
                        testovanyDatumNarozeni = XmlConvert.ToDateTime(value, XmlDateTimeSerializationMode.Unspecified);
                    else
                        testovanyDatumNarozeni = null;
                }
            }
            public string testovanyPsc { get; set; }
            public string testovanyMesto { get; set; }
            public string testovanyUlice { get; set; }
            public string testovanyNarodnost { get; set; }
            public string testovanyTelefon { get; set; }
            public string testovanyEmail { get; set; }
            public bool symptomKasel { get; set; }
            public bool symptomBolestSvaluKloubuZimnice { get; set; }
            public bool symptomPrujemZvraceni { get; set; }
            public bool symptomTeplota { get; set; }
            public bool symptomZtrataChutiCichu { get; set; }
            public bool symptomJine { get; set; }
            public bool symptomZadne { get; set; }
            /// <summary>
            /// The parsed number is kept only here and is hidden from both serializers. Both
            /// formats see the string property below, so JSON carries the temperature as a string.
            /// </summary>
            [XmlIgnore]
            [JsonIgnore]
            private double? _nejvyssiNamerenaTeplota { get; set; }
            /// <summary>
            /// Text that double.TryParse, with neither the invariant nor the current culture, can read becomes null
            /// instead of throwing, so a bad temperature disappears silently. Writing back uses the
            /// same culture, so "37.5" may come out as "37,5".
            /// </summary>
            public string nejvyssiNamerenaTeplota
            {
                get
                {
                    if (_nejvyssiNamerenaTeplota.HasValue)
                        return _nejvyssiNamerenaTeplota.ToString();
                    return null;
                }
                set
                {
                    if (!string.IsNullOrEmpty(value))
                    {
                        double tempValue;
                        // "37.5" passes the invariant parse. "37,5" fails it, because
                        // NumberStyles.Float allows no group separator, and then relies on the
                        // current culture. Under a culture with a comma decimal separator it
                        // becomes 37.5, but under one where the comma is the group separator it
                        // becomes 375.
                        if (double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out tempValue) || double.TryParse(value, out tempValue))
                            _nejvyssiNamerenaTeplota = tempValue;
                        else
                            _nejvyssiNamerenaTeplota = null;
                    }
                    else
                        _nejvyssiNamerenaTeplota = null;
                }
            }
            public string jineSymptomyPopis { get; set; }
            public string cisloKartyPasazera { get; set; }

            [XmlIgnore]
            [JsonProperty(PropertyName = "prvniSymptomyDatum")]
            private DateTime? prvniSymptomyDatum { get; set; }

            [JsonIgnore]
            [XmlElement("prvniSymptomyDatum")]
            public string _prvniSymptomyDatum
            {
                get
                {
                    return prvniSymptomyDatum?.ToString();
                }
                set
                {
                    if (!string.IsNullOrEmpty(value))
                        prvniSymptomyDatum = XmlConvert.ToDateTime(value, XmlDateTimeSerializationMode.Unspecified);
                    else
                        prvniSymptomyDatum = null;
                }
            }

            /// <summary>
            /// Unlike the other dates, this typed member is public, so code can set it directly.
            /// XmlIgnore still routes XML through _datum.
            /// </summary>
            [XmlIgnore]
            [JsonProperty(PropertyName = "datum")]
            public DateTime? datum { get; set; }

            [JsonIgnore]
            [XmlElement("datum")]
            public string _datum
            {
                get
                {
                    return datum?.ToString();
                }
                set
                {
                    if (!string.IsNullOrEmpty(value))
                        datum = XmlConvert.ToDateTime(value, XmlDateTimeSerializationMode.Unspecified);
                    else
                        datum = null;
                }
            }

            public string rizikovePovolaniKod { get; set; }
        }

        /// <summary>
        /// The result comes back through the out parameter. Malformed XML, or an unreadable date or
        /// boolean, makes Deserialize throw before json is set.
        /// </summary>
        public static void XmlToJson(string xmlAsString, out JObject json)
        {
            var xs = new XmlSerializer(typeof(CovidZadankaData));
            using (StringReader rdr = new StringReader(xmlAsString))
            {
                CovidZadankaData result = (CovidZadankaData)xs.Deserialize(rdr);
                // Serializing to text and parsing it back yields the JObject, so the indentation
                // has no effect on the result. With default settings every member is written,
                // nulls included, and ISO date strings are read back as date tokens.
                json = JObject.Parse(JsonConvert.SerializeObject(result, Newtonsoft.Json.Formatting.Indented));
            }
        }
    }
}
