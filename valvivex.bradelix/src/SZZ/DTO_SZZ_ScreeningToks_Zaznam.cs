namespace valvivex.bradelix.SZZ
{
    using System;
    using valvivex.bradelix.Helpers;
    using valvivex.bradelix.DTO;
    using Newtonsoft.Json;
    using System.Runtime.InteropServices;
    using System.Xml.Serialization;
    using System.Globalization;

    [ Serializable ]
    [ ComVisible( false ) ]
    public class DTO_SZZ_ScreeningToks_Zaznam : DTO_SZZ_ScreeningZaznam
    {
        /// <summary>
        /// Colorectal occult blood test result, the analyzer type, and the measured level.
        /// </summary>
        [ XmlElement( ElementName = "vysledektoks" ) ]
        [ JsonProperty( "vysledekToks", NullValueHandling = NullValueHandling.Ignore ) ]
        public DTO_Common_PolozkaCiselniku VysledekToks { get; set; }


        [ XmlElement( ElementName = "typpoctanalyzatoru" ) ]
        [ JsonProperty( "typPoctAnalyzatoru", NullValueHandling = NullValueHandling.Ignore ) ]
        public DTO_Common_PolozkaCiselniku TypPoctAnalyzatoru { get; set; }


        [ XmlIgnore ]
        [ JsonProperty( "hladinaToksUgG", NullValueHandling = NullValueHandling.Ignore ) ]
        public Double? HladinaToksUgG { get; set; }

        /// <summary>
        /// XMl serializace/deserializace pro vlastnost <see cref="HladinaToksUgG"/>.
        /// </summary>
        [ XmlElement( ElementName = "hladinatoksugg" ) ]
        [ JsonIgnore ]
        public String HladinaToksUgGAsString
        {
            get
            {
                // The invariant culture is passed here, like the other decimal fields, so the decimal
                // separator is always a period. The round-trip format keeps every decimal,
                // for example 12.345 stays "12.345".
                return HladinaToksUgG?.ToString( "R", CultureInfo.InvariantCulture );
            }
            set
            {
                HladinaToksUgG = value.ToDouble();
            }
        }
    }
}
