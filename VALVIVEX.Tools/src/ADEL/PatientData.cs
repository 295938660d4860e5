/*
 * Defines the patient data tree carried inside the campaign parameters, with matching XML and JSON
 * names. Each collection is an array marked with XmlElement, so every repeated element, such as
 * several diagnoses elements, becomes one array item with no wrapper element. Diagnosis codes are
 * normalized on assignment, and drug quantities are parsed through a string shadow property that
 * accepts either decimal separator.
 */
using Newtonsoft.Json;
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace VALVIVEX.Tools.ADEL
{
    [XmlRoot(ElementName = "patientData")]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class PatientData
    {
        [XmlElement(ElementName = "general")]
        [JsonProperty(PropertyName = "general")]
        public PatientDataGeneral General { get; set; }

        [XmlElement(ElementName = "pregnancy")]
        [JsonProperty(PropertyName = "pregnancy")]
        public PatientDataPregnancy Pregnancy { get; set; }

        /// <summary>
        /// When no such elements are present, XmlSerializer leaves the array null rather than
        /// empty, so readers must check for null.
        /// </summary>
        [XmlElement(ElementName = "diagnoses")]
        [JsonProperty(PropertyName = "diagnoses")]
        public PatientDataDiagnosis[] DiagnosisList { get; set; }

        [XmlElement(ElementName = "drugs")]
        [JsonProperty(PropertyName = "drugs")]
        public PatientDataDrugs[] DrugsList { get; set; }

        [XmlElement(ElementName = "bills")]
        [JsonProperty(PropertyName = "bills")]
        public PatientBill[] BillsList { get; set; }

        /// <summary>
        /// ZumList, PztList and StomaList share the PatientZUM type and are told apart only by
        /// their element names.
        /// </summary>
        [XmlElement(ElementName = "zumList")]
        [JsonProperty(PropertyName = "zumList")]
        public PatientZUM[] ZumList { get; set; }

        [XmlElement(ElementName = "pztList")]
        [JsonProperty(PropertyName = "pztList")]
        public PatientZUM[] PztList { get; set; }

        [XmlElement(ElementName = "stomaList")]
        [JsonProperty(PropertyName = "stomaList")]
        public PatientZUM[] StomaList { get; set; }

        [XmlElement(ElementName = "spaTreatments")]
        [JsonProperty(PropertyName = "spaTreatments")]
        public PatientSpaTreatments[] SpaTreatmentsList { get; set; }

        [XmlElement(ElementName = "examinations")]
        [JsonProperty(PropertyName = "examinations")]
        public PatientLabExamination[] LabExaminationList { get; set; }

        [XmlElement(ElementName = "internal")]
        [JsonProperty(PropertyName = "internal")]
        public PatientInternal PatientIntenal { get; set; }
    }

    [XmlRoot(ElementName = "age")]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class PatientDataAge
    {
        /// <summary>
        /// Count is a double, so fractional ages can be expressed. Unit stays "YEARS" when no unit
        /// element is given.
        /// </summary>
        [XmlElement(ElementName = "count")]
        [JsonProperty(PropertyName = "count")]
        public double Count { get; set; }

        [XmlElement(ElementName = "unit")]
        [JsonProperty(PropertyName = "unit")]
        public string Unit { get; set; } = "YEARS";
    }

    [XmlRoot(ElementName = "diagnoses")]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class PatientDataDiagnosis
    {
        private string code;

        [XmlElement(ElementName = "code")]
        [JsonProperty(PropertyName = "code")]
        public string Code { get => code;

            set {
                // Normalizes codes on every assignment: "j45.0" becomes "J450", and null stays
                // null. ToUpper uses the current culture.
                code = value?.ToUpper().Replace(".", "");
            }
        }

        [XmlElement(ElementName = "timestamp")]
        [JsonProperty(PropertyName = "timestamp")]
        public DateTime? Timestamp { get; set; }

        /// <summary>
        /// Metoda pro UI XML serializer
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("For XML serialization purposes. Do not use.", true)]
        public bool ShouldSerializeTimestamp() {
            // Leaves out the timestamp element when Timestamp is null.
            return Timestamp != null;
        }
    }

    [XmlRoot(ElementName = "drugs")]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class PatientDataDrugs
    {
        [XmlElement(ElementName = "code")]
        [JsonProperty(PropertyName = "code")]
        public string Code { get; set; }

        [XmlElement(ElementName = "groupCode")]
        [JsonProperty(PropertyName = "groupCode")]
        public string GroupCode { get; set; }

        [XmlElement(ElementName = "quantity")]
        [JsonIgnore]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string _quantity {
            get {
                // Formats with "G" in the current culture, so 2.5 is written as "2,5" under a
                // comma culture.
                return Quantity.ToString("G");
            }
            set {
                // Both '.' and ',' are turned into the current culture's separator, so "2.5" and
                // "2,5" both give 2.5. "1,000.5" becomes a string with two separators and throws,
                // and a null value throws as well.
                string separator = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
                Quantity = Convert.ToDouble(value.Replace(".", separator).Replace(",", separator));
            }
        }

        public PatientDataDrugs()
        {
            // XmlSerializer runs this constructor before setting members, so a drug without a
            // quantity element counts as one unit.
            Quantity = 1;
        }

        /// <summary>
        /// Hidden from XML in favor of _quantity; JSON writes the number directly.
        /// </summary>
        [XmlIgnore]
        [JsonProperty(PropertyName = "quantity")]
        public double Quantity { get; set; }

        [XmlElement(ElementName = "timestamp")]
        [JsonProperty(PropertyName = "timestamp")]
        public DateTime? Timestamp { get; set; }

        /// <summary>
        /// Metoda pro UI XML serializer
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("For XML serialization purposes. Do not use.", true)]
        public bool ShouldSerializeTimestamp() {
            // Leaves out the timestamp element when Timestamp is null.
            return Timestamp != null;
        }
    }
}
