/*
 * Abstract base for the screening records, adding an optional DatumProvedeni and a Samoplatce flag
 * to DTO_SZZ_PacientContext. DatumProvedeni goes to JSON through DateConverter and to XML only
 * through its string companion.
 */
namespace valvivex.bradelix.SZZ
{
    using System;
    using valvivex.bradelix.Helpers;
    using Newtonsoft.Json;
    using System.Runtime.InteropServices;
    using System.Xml.Serialization;

    [Serializable]
    [ComVisible(false)]
    public abstract class DTO_SZZ_ScreeningZaznam : DTO_SZZ_PacientContext
    {
        [XmlIgnore]
        [JsonProperty("datumProvedeni", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(DateConverter))]
        public DateTime? DatumProvedeni { get; set; }

        /// <summary>
        /// XMl serializace/deserializace pro vlastnost <see cref="DatumProvedeni"/>.
        /// </summary>
        [XmlElement(ElementName = "datumprovedeni")]
        [JsonIgnore]
        public String DatumProvedeniAsString
        {
            get
            {
                // Writes the date and time to the second with a literal "T" and no fraction or
                // offset. A null date gives a null string, so the element is omitted.
                return DatumProvedeni?.ToString( "yyyy-MM-ddTHH:mm:ss" );
            }
            set
            {
                // Parsing is done by the TryToDateTime helper, called with null as its argument.
                DatumProvedeni = value.TryToDateTime( null );
            }
        }


        [ XmlElement( ElementName = "samoplatce" ) ]
        [ JsonProperty( "samoplatce", NullValueHandling = NullValueHandling.Ignore ) ]
        public Boolean? Samoplatce { get; set; }
    }
}
