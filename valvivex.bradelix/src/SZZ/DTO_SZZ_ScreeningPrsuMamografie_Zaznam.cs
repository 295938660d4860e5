/*
 * Extends DTO_SZZ_ScreeningZaznam with four DTO_Common_PolozkaCiselniku values: three
 * DenzitaPrsniTkane items (Tabar, Birads, Implantaty) and VysledekMamografie. None has a string
 * companion. Each is written directly under a lowercase XML element and a camel-case JSON name,
 * and left out of JSON when null.
 */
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
    public class DTO_SZZ_ScreeningPrsuMamografie_Zaznam : DTO_SZZ_ScreeningZaznam
    {
        /// <summary>
        /// The three DenzitaPrsniTkane items are separate properties with no shared state, so any
        /// combination of them may be set or left null.
        /// </summary>
        [ XmlElement( ElementName = "denzitaprsnitkanetabar" ) ]
        [ JsonProperty( "denzitaPrsniTkaneTabar", NullValueHandling = NullValueHandling.Ignore ) ]
        public DTO_Common_PolozkaCiselniku DenzitaPrsniTkaneTabar { get; set; }

        [ XmlElement( ElementName = "denzitaprsnitkanebirads" ) ]
        [ JsonProperty( "denzitaPrsniTkaneBirads", NullValueHandling = NullValueHandling.Ignore ) ]
        public DTO_Common_PolozkaCiselniku DenzitaPrsniTkaneBirads { get; set; }

        [ XmlElement( ElementName = "denzitaprsnitkaneimplantaty" ) ]
        [ JsonProperty( "denzitaPrsniTkaneImplantaty", NullValueHandling = NullValueHandling.Ignore ) ]
        public DTO_Common_PolozkaCiselniku DenzitaPrsniTkaneImplantaty { get; set; }

        [ XmlElement( ElementName = "vysledekmamografie" ) ]
        [ JsonProperty( "vysledekMamografie", NullValueHandling = NullValueHandling.Ignore ) ]
        public DTO_Common_PolozkaCiselniku VysledekMamografie { get; set; }
    }
}
