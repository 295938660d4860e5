/*
 * Extends DTO_SZZ_ScreeningZaznam with one DTO_Common_PolozkaCiselniku value, VysledekCytologie.
 * It is written as "vysledekcytologie" in XML and "vysledekCytologie" in JSON, and left out of
 * JSON when null.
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
    public class DTO_SZZ_ScreeningDhcCytologie_Zaznam : DTO_SZZ_ScreeningZaznam
    {
        [ XmlElement( ElementName = "vysledekcytologie" ) ]
        [ JsonProperty( "vysledekCytologie", NullValueHandling = NullValueHandling.Ignore ) ]
        public DTO_Common_PolozkaCiselniku VysledekCytologie { get; set; }
    }
}
