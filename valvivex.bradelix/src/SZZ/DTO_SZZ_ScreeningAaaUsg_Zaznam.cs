/*
 * Extends DTO_SZZ_ScreeningZaznam with one DTO_Common_PolozkaCiselniku value, VysledekUsg. It is
 * written as "vysledekusg" in XML and "vysledekUsg" in JSON, and left out of JSON when null.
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
    public class DTO_SZZ_ScreeningAaaUsg_Zaznam : DTO_SZZ_ScreeningZaznam
    {
        [ XmlElement( ElementName = "vysledekusg" ) ]
        [ JsonProperty( "vysledekUsg", NullValueHandling = NullValueHandling.Ignore ) ]
        public DTO_Common_PolozkaCiselniku VysledekUsg { get; set; }
    }
}
