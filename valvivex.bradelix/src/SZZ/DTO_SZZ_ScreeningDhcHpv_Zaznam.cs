/*
 * Extends DTO_SZZ_ScreeningZaznam with a DTO_Common_PolozkaCiselniku value, VysledekHpv, and a
 * plain string, GenotypyHpvTestu. Both are serialized directly in XML and JSON, and each is left
 * out of JSON when null.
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
    public class DTO_SZZ_ScreeningDhcHpv_Zaznam : DTO_SZZ_ScreeningZaznam
    {
        [ XmlElement( ElementName = "vysledekhpv" ) ]
        [ JsonProperty( "vysledekHpv", NullValueHandling = NullValueHandling.Ignore ) ]
        public DTO_Common_PolozkaCiselniku VysledekHpv { get; set; }


        [ XmlElement( ElementName = "genotypyhpvtestu" ) ]
        [ JsonProperty( "genotypyHpvTestu", NullValueHandling = NullValueHandling.Ignore ) ]
        public String GenotypyHpvTestu { get; set; }
    }
}
