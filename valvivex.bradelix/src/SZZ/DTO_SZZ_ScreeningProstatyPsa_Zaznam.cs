/*
 * Extends DTO_SZZ_ScreeningZaznam with one DTO_Common_PolozkaCiselniku value, VysledekPsa. It is
 * written as "vysledekpsa" in XML and "vysledekPsa" in JSON, and left out of JSON when null.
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
    public class DTO_SZZ_ScreeningProstatyPsa_Zaznam : DTO_SZZ_ScreeningZaznam
    {
        [ XmlElement( ElementName = "vysledekpsa" ) ]
        [ JsonProperty( "vysledekPsa", NullValueHandling = NullValueHandling.Ignore ) ]
        public DTO_Common_PolozkaCiselniku VysledekPsa { get; set; }
    }
}
