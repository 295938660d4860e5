/*
 * Extends DTO_SZZ_ScreeningZaznam with two DTO_Common_PolozkaCiselniku values, TypBiopsie and
 * VysledekBiopsie. Both are serialized directly, without string companions.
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
    public class DTO_SZZ_ScreeningPrsuBiopsie_Zaznam : DTO_SZZ_ScreeningZaznam
    {
        [ XmlElement( ElementName = "typbiopsie" ) ]
        [ JsonProperty( "typBiopsie", NullValueHandling = NullValueHandling.Ignore ) ]
        public DTO_Common_PolozkaCiselniku TypBiopsie { get; set; }

        /// <summary>
        /// Independent of TypBiopsie; either one can be null, and a null one is then omitted from
        /// JSON.
        /// </summary>
        [ XmlElement( ElementName = "vysledekbiopsie" ) ]
        [ JsonProperty( "vysledekBiopsie", NullValueHandling = NullValueHandling.Ignore ) ]
        public DTO_Common_PolozkaCiselniku VysledekBiopsie { get; set; }




    }
}
