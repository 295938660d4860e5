using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Globalization;
using System.Xml;
using System.Xml.Serialization;
using System.Runtime.InteropServices;
using Newtonsoft.Json.Serialization;
using VALVIVEX.Tools.Helpers;
using System.ComponentModel;

namespace VALVIVEX.Tools.ADEL
{
    /// <summary>
    /// Obecná data pacienta
    /// </summary>
    [ComVisible(false)]
    [XmlRoot(ElementName = "general")]
    public class PatientDataGeneral
    {        
        /// <summary>
        /// Backing field shared by Born and XML_Born. Only the Born setter recomputes Age, so
        /// setting this field directly would leave Age stale.
        /// </summary>
        private DateTime? _born = null;
        /// <summary>
        /// Datum narození
        /// </summary>
        [XmlIgnore]
        [JsonIgnore]
        public DateTime? Born
        {
            get => _born;
            set
            {
                // The value is stored before the null check, so clearing Born keeps the previous
                // Age object and its Count unchanged.
                _born = value;
                if (!value.HasValue)
                    return;

                // Whole years are counted as elapsed days divided by 365 with integer division, so
                // leap days are ignored. For example, 3653 days gives 10 years. Near a birthday
                // the result can be one year higher than the calendar age. checked makes an int
                // overflow throw instead of wrapping.
                int oldAge = checked((int)(DateTime.Now.Date - _born.Value.Date.AddDays(0)).TotalDays) / 365;
                // The anniversary is taken from the 365-day year count, so it can fall a day or
                // two after today's date.
                DateTime dateTime = _born.Value.Date.AddYears(oldAge);
                // The fraction is the days since that anniversary divided by 365. It can be
                // negative when the anniversary lies after today. For example, 10 years and 73
                // days gives 10 + 0.2 = 10.2.
                double substage = (DateTime.Now.Date - dateTime).TotalDays / 365;
                double age = oldAge + substage;

                // Age is created lazily, so an Age already set or deserialized is overwritten in
                // place rather than replaced.
                if (Age == null)
                    Age = new PatientDataAge();

                // Rounded to 3 decimals, which is about one day in a 365-day year.
                Age.Count = Math.Round(age, 3);
                Age.Unit = "YEARS";
            }
        }

        /// <summary>
        /// Datum naroznení se serializuje a de-serializuje pouze pro XML
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [XmlElement(ElementName = "born")]
        [JsonIgnore]
        public string XML_Born
        {
            // Only the date part is written, as yyyy-MM-dd. A missing value returns null, so the
            // XML element is left out.
            get => _born.HasValue ? XmlConvert.ToString(_born.Value, "yyyy-MM-dd") : null;
            // Goes through Born so that reading XML also fills in Age. Unspecified mode keeps the
            // parsed DateTime free of any UTC or local conversion. A null or empty string clears
            // Born.
            set => Born = !string.IsNullOrEmpty(value) ? XmlConvert.ToDateTime(value, XmlDateTimeSerializationMode.Unspecified) : (DateTime?)null;
        }

        /// <summary>
        /// Věk složený z čísla a jednotky
        /// </summary>
        [XmlElement(ElementName = "age")]
        [JsonProperty(PropertyName = "age")]
        public PatientDataAge Age { get; set; }

        /// <summary>
        /// Pohlaví
        /// </summary>
        [XmlElement(ElementName = "sex")]
        [JsonProperty(PropertyName = "sex", NullValueHandling = NullValueHandling.Include)]
        public string Sex { get; set; }

        /// <summary>
        /// Příznak nového pacienta (ještě neměl nikdy před tím reálnou návštěvu v NZIS)
        /// </summary>
        [XmlElement(ElementName = "newPatient")]
        [JsonProperty(PropertyName = "newPatient")]
        public bool? NewPatient { get; set; }

        /// <summary>
        /// Serializační metoda newPatient pro XML serializer
        /// </summary>
        /// <returns></returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("For XML serialization purposes. Do not use.", true)]
        public bool ShouldSerializeNewPatient()
        {
            // XmlSerializer calls this by name to leave out the element when the value is null. It
            // cannot write a null bool?, so without it an empty element would appear.
            return NewPatient.HasValue;
        }

        /// <summary>
        /// Příznak registrovaného pacienta
        /// </summary>
        [XmlElement(ElementName = "registeredPatient")]
        [JsonProperty(PropertyName = "registeredPatient")]
        public bool? Registered { get; set; }

        /// <summary>
        /// Serializační metoda registered pro XML serializer
        /// </summary>
        /// <returns></returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("For XML serialization purposes. Do not use.", true)]
        public bool ShouldSerializeRegistered()
        {
            // XmlSerializer calls this by name, so a null Registered value leaves no element.
            return Registered.HasValue;
        }

        /// <summary>
        /// Příznak kuřáka
        /// </summary>
        [XmlElement(ElementName = "smoker")]
        [JsonProperty(PropertyName = "smoker")]
        public bool? Smoker { get; set; }

        /// <summary>
        /// Serializační metoda smoker pro XML serializer
        /// </summary>
        /// <returns></returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("For XML serialization purposes. Do not use.", true)]
        public bool ShouldSerializeSmoker()
        {
            // XmlSerializer calls this by name, so a null Smoker value leaves no element.
            return Smoker.HasValue;
        }
    }



    /// <summary>
    /// Gravidita a týden gravidity
    /// </summary>
    [ComVisible(false)]
    [XmlRoot(ElementName = "pregnancy")]
    public class PatientDataPregnancy
    {
        /// <summary>
        /// Příznak, že je člověk graviditní
        /// </summary>
        [XmlElement(ElementName = "value")]
        [JsonProperty(PropertyName = "value")]
        public bool Value { get; set; }

        /// <summary>
        /// Datumový štítek
        /// </summary>
        [XmlElement(ElementName = "timestamp")]
        [JsonProperty(PropertyName = "timestamp")]
        public DateTime? Timestamp { get; set; }

        /// <summary>
        /// Serializační metoda timestamp pro XML serializer
        /// </summary>
        /// <returns></returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("For XML serialization purposes. Do not use.", true)]
        public bool ShouldSerializeTimestamp()
        {
            // XmlSerializer calls this by name, so a null Timestamp leaves no element.
            return Timestamp.HasValue;
        }

        /// <summary>
        /// Týden gravidity (1-42)
        /// </summary>
        [XmlElement(ElementName = "weekOfPregnancy")]
        [JsonProperty(PropertyName = "weekOfPregnancy")]
        public string WeekOfPregnancy { get; set; }
    }

    /// <summary>
    /// Vnitřní data pro ADEL
    /// </summary>
    [ComVisible(false)]
    [XmlRoot(ElementName = "internal")]
    public class PatientInternal
    {
        /// <summary>
        /// Datumové období pro výběr aktuálních vstupů
        /// </summary>
        [XmlElement(ElementName = "currentTimestamp")]
        [JsonProperty(PropertyName = "currentTimestamp")]
        public DateTime? CurrentTimestamp { get; set; }

        /// <summary>
        /// Serializační metoda currentTimestamp pro XML serializer
        /// </summary>
        /// <returns></returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("For XML serialization purposes. Do not use.", true)]
        public bool ShouldSerializeCurrentTimestamp()
        {
            // XmlSerializer calls this by name, so a null CurrentTimestamp leaves no element.
            return CurrentTimestamp.HasValue;
        }

        /// <summary>
        /// Kolekce aktuálně použitých vyšetření
        /// </summary>
        [XmlElement(ElementName = "currentlyUsedExaminations")]
        [JsonProperty(PropertyName = "currentlyUsedExaminations")]
        public PatientLabExamination[] CurrentlyExaminationsList { get; set; }
    }

    /// <summary>
    /// Vstupy laboratorních dat
    /// </summary>
    [ComVisible(false)]
    [XmlRoot(ElementName = "examinations")]
    public class PatientLabExamination
    {
        /// <summary>
        /// Kód vstupu
        /// </summary>
        [XmlElement(ElementName = "code")]
        [JsonProperty(PropertyName = "code")]
        public string Code { get; set; }

        /// <summary>
        /// Vstup laboratorních dat
        /// </summary>
        [XmlIgnore]
        [JsonProperty(PropertyName = "value")]
        public double? Value { get; set; }

        /// <summary>
        /// Serializovatelní vstupu laboratorních dat
        /// </summary>
        [XmlElement(ElementName = "value")]
        [JsonIgnore]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string ValueAsXml
        {
            // Formats with the current culture. A null Value produces an empty string.
            get => Value.ToString();
            set
            {
                // Parsing tries the current culture first, then with commas turned into dots, then
                // with dots turned into commas. This way both "1.5" and "1,5" are accepted
                // whichever decimal separator is in effect. Text that cannot be parsed becomes
                // null instead of throwing.
                if (StringHelpers.IsNullOrEmpty(value))
                    Value = null;
                else if (double.TryParse(value, NumberStyles.Float, CultureInfo.CurrentCulture, out double valueAsDouble))
                    Value = valueAsDouble;
                else if (double.TryParse(value.Replace(",", "."), NumberStyles.Float, CultureInfo.CurrentCulture, out valueAsDouble))
                    Value = valueAsDouble;
                else if (double.TryParse(value.Replace(".", ","), NumberStyles.Float, CultureInfo.CurrentCulture, out valueAsDouble))
                    Value = valueAsDouble;
                else
                    Value = null;
            }
        }

        /// <summary>
        /// Datumový štítek
        /// </summary>
        [XmlElement(ElementName = "timestamp")]
        [JsonProperty(PropertyName = "timestamp")]
        public DateTime? Timestamp { get; set; }

        /// <summary>
        /// Serializační metoda timestamp pro XML serializer
        /// </summary>
        /// <returns></returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("For XML serialization purposes. Do not use.", true)]
        public bool ShouldSerializeTimestamp()
        {
            // XmlSerializer calls this by name, so a null Timestamp leaves no element.
            return Timestamp.HasValue;
        }
    }



    /// <summary>
    /// SPA PROVOZOVANÉ PRO PACIENTA
    /// </summary>
    [ComVisible(false)]
    [XmlRoot(ElementName = "spaTreatments")]
    public class PatientSpaTreatments
    {
        /// <summary>
        /// Kód vstupu
        /// </summary>
        [XmlElement(ElementName = "code")]
        [JsonProperty(PropertyName = "code")]
        public string Code { get; set; }

        /// <summary>
        /// Datumový štítek
        /// </summary>
        [XmlElement(ElementName = "timestamp")]
        [JsonProperty(PropertyName = "timestamp")]
        public DateTime? Timestamp { get; set; }

        /// <summary>
        /// Serializační metoda timestamp pro XML serializer
        /// </summary>
        /// <returns></returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("For XML serialization purposes. Do not use.", true)]
        public bool ShouldSerializeTimestamp()
        {
            // XmlSerializer calls this by name, so a null Timestamp leaves no element.
            return Timestamp.HasValue;
        }
    }


}
