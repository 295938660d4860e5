/*
 * Extends DTO_Zadanka_Zaznam, whose Id and VerzeZaznamu are JsonIgnore and tagged for the path and
 * the If-Match header. The JSON body therefore carries only the reason code-list item and its
 * free-text detail, each dropped when null. XML puts all four members under a data root.
 */
using valvivex.bradelix.Common;
using valvivex.bradelix.DTO;
using valvivex.bradelix.Helpers;
using Newtonsoft.Json;
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace valvivex.bradelix.eZadanka
{
    [ComVisible(false)]
    [Serializable]
    [XmlRoot("data")]
    public class DTO_Zadanka_Stornovat : DTO_Zadanka_Zaznam
    {
        [XmlElement(ElementName = "duvodstornazadanky")]
        [JsonProperty("duvodStornaZadanky", NullValueHandling = NullValueHandling.Ignore)]
        public DTO_Common_PolozkaCiselniku DuvodStornaZadanky { get; set; }

        private string _duvodStornaUpresneni;
        [XmlElement(ElementName = "duvodstornaupresneni")]
        [JsonProperty("duvodStornaUpresneni", NullValueHandling = NullValueHandling.Ignore)]
        public string DuvodStornaUpresneni
        {
            get { return _duvodStornaUpresneni.ToJsonValue(convertToString: true); }
            set { _duvodStornaUpresneni = value; }
        }

        public DTO_Zadanka_Stornovat() : base()
        {
        }
    }
}
