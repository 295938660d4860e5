namespace valvivex.bradelix.SZZ
{
    using System;
    using valvivex.bradelix.Helpers;
    using valvivex.bradelix.DTO;
    using Newtonsoft.Json;
    using System.Runtime.InteropServices;
    using System.Xml.Serialization;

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
                // No culture is passed here, unlike the other decimal fields, so the decimal
                // separator depends on the current thread culture. The format keeps at most two
                // decimals, for example 12.345 becomes "12.35".
                return HladinaToksUgG?.ToString( "0.##" );
            }
            set
            {
                HladinaToksUgG = value.ToDouble();
            }
        }
    }
}
