/*
 * Holds a single VysledekPsa item, like DTO_SZZ_ScreeningProstatyPsa_Zaznam, but derives from no
 * base class, so it carries no DatumProvedeni or Samoplatce.
 */
namespace valvivex.bradelix.SZZ
{
    using System;
    using valvivex.bradelix.Helpers;
    using Newtonsoft.Json;
    using valvivex.bradelix.DTO;
    using System.Runtime.InteropServices;
    using System.Xml.Serialization;

    [Serializable]
    [ComVisible(false)]
    public class DTO_SZZ_ScreeningPsa
    {
        [XmlElement(ElementName = "vysledekpsa")]
        [JsonProperty("vysledekPsa", NullValueHandling = NullValueHandling.Ignore)]
        public DTO_Common_PolozkaCiselniku VysledekPsa { get; set; }
    }
}
