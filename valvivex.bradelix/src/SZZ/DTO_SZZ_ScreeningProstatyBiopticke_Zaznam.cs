/*
 * The shared record for prostate biopsy screening, used by the create and update requests. It adds
 * two code-list items, the biopsy type and the result, to DTO_SZZ_ScreeningZaznam. Each goes
 * straight into XML and into JSON, where nulls are omitted.
 */
using valvivex.bradelix.DTO;
using valvivex.bradelix.Helpers;
using Newtonsoft.Json;
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace valvivex.bradelix.SZZ
{
    [Serializable]
    [ComVisible(false)]
    public class DTO_SZZ_ScreeningProstatyBiopticke_Zaznam : DTO_SZZ_ScreeningZaznam
    {
        // Typ provedené biopsie
        [XmlElement(ElementName = "typprovedenebiopsie")]
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, PropertyName = "typProvedeneBiopsie")]
        public DTO_Common_PolozkaCiselniku TypProvedeneBiopsie { get; set; }

        // Výsledek vyšetření
        [XmlElement(ElementName = "vysledekvysetreni")]
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, PropertyName = "vysledekVysetreni")]
        public DTO_Common_PolozkaCiselniku VysledekVysetreni { get; set; }
    }
}
