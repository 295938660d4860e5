/*
 * Shared record body for the create and change requests: an execution date, a note and three
 * optional sections named Prevence, ScreeningPsa and ScreeningToks. The date keeps a typed JSON
 * form and an XML string form.
 */
using valvivex.bradelix.DTO;
using valvivex.bradelix.Modules;
using valvivex.bradelix.Helpers;
using Newtonsoft.Json;
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace valvivex.bradelix.SZZ
{
    [Serializable()]
    [System.Runtime.InteropServices.ComVisible(false)]
    [Obsolete("Použijte v2 API – samostatné moduly Prevence a Screeningy.")]
    public class DTO_SZZ_ZZ_Zaznam
    {
        private string _poznamka;

        [XmlIgnore()]
        [JsonProperty(PropertyName = "datumProvedeni", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(DTO.DateTimeConverter))]
        public DateTime? DatumProvedeni { get; set; }

        /// <summary>
        /// XML-only text form of DatumProvedeni; JSON uses the typed property through
        /// DTO.DateTimeConverter instead.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        [XmlElement(ElementName = "datumprovedeni")]
        [JsonIgnore]
        public string DatumProvedeniAsString
        {
            get
            {
                // Writes the date and time to whole seconds with a literal T, with no offset and
                // no fraction; a null date gives null, so the element is omitted.
                return DatumProvedeni?.ToString("yyyy-MM-ddTHH:mm:ss");
            }
            set
            {
                // Null or unparseable text clears the date instead of throwing, and TryParse reads
                // the text using the current culture.
                if (value != null && DateTime.TryParse(value, out var valueAsDateTime)) DatumProvedeni = valueAsDateTime;
                else DatumProvedeni = null;
            }
        }


        [XmlElement(ElementName = "poznamka")]
        [JsonProperty(PropertyName = "poznamka", NullValueHandling = NullValueHandling.Ignore)]
        public string Poznamka
        {
            get
            {
                return _poznamka.ToJsonValue();
            }
            set
            {
                _poznamka = value;
            }
        }
        /// <summary>
        /// The three sections are optional and are left out of JSON when null.
        /// </summary>
        [XmlElement(ElementName = "prevence")]
        [JsonProperty(PropertyName = "prevence", NullValueHandling = NullValueHandling.Ignore)]
        public DTO_SZZ_MereneUdaje Prevence { get; set; }

        [XmlElement(ElementName = "screeningpsa")]
        [JsonProperty(PropertyName = "screeningPsa", NullValueHandling = NullValueHandling.Ignore)]
        public DTO_SZZ_ScreeningPsa ScreeningPsa { get; set; }

        [XmlElement(ElementName = "screeningtoks")]
        [JsonProperty(PropertyName = "screeningToks", NullValueHandling = NullValueHandling.Ignore)]
        public DTO_SZZ_ScreeningToks ScreeningToks { get; set; }
    }
}
