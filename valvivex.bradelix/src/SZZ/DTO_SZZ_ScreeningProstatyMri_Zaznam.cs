/*
 * Extends DTO_SZZ_ScreeningZaznam with three DTO_Common_PolozkaCiselniku values: TypMriVysetreni,
 * VysledekMri and ZonaNalezuPirads3. Each is serialized directly under a lowercase XML element and
 * a camel-case JSON name, and JSON leaves out any value that is null.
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
    public class DTO_SZZ_ScreeningProstatyMri_Zaznam : DTO_SZZ_ScreeningZaznam
    {
        [ XmlElement( ElementName = "typmrivysetreni" ) ]
        [ JsonProperty( "typMriVysetreni", NullValueHandling = NullValueHandling.Ignore ) ]
        public DTO_Common_PolozkaCiselniku TypMriVysetreni { get; set; }

        [ XmlElement( ElementName = "vysledekmri" ) ]
        [ JsonProperty( "vysledekMri", NullValueHandling = NullValueHandling.Ignore ) ]
        public DTO_Common_PolozkaCiselniku VysledekMri { get; set; }



        /// <summary>
        /// The XML element name is all lowercase, "zonanalezupirads3", while JSON keeps the
        /// camel-case "zonaNalezuPirads3".
        /// </summary>
        [ XmlElement( ElementName = "zonanalezupirads3" ) ]
        [ JsonProperty( "zonaNalezuPirads3", NullValueHandling = NullValueHandling.Ignore ) ]
        public DTO_Common_PolozkaCiselniku ZonaNalezuPirads3 { get; set; }

    }
}
