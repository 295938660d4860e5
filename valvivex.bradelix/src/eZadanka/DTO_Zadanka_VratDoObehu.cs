/*
 * Same shape as DTO_Zadanka_Stornovat. It inherits Id and VerzeZaznamu from DTO_Zadanka_Zaznam,
 * which stay out of the JSON body, and adds a code-list reason plus a free-text detail under the
 * data root.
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
    public class DTO_Zadanka_VratDoObehu : DTO_Zadanka_Zaznam
    {
        /// <summary>
        /// Nested code-list item that is omitted from JSON when null, so the detail string below
        /// can be sent on its own.
        /// </summary>
        [XmlElement(ElementName = "duvodvracenizadanky")]
        [JsonProperty("duvodVraceniZadanky", NullValueHandling = NullValueHandling.Ignore)]
        public DTO_Common_PolozkaCiselniku DuvodVraceniZadanky { get; set; }

        private string _duvodVraceniUpresneni;
        [XmlElement(ElementName = "duvodvraceniupresneni")]
        [JsonProperty("duvodVraceniUpresneni", NullValueHandling = NullValueHandling.Ignore)]
        public string DuvodVraceniUpresneni
        {
            get { return _duvodVraceniUpresneni.ToJsonValue(convertToString: true); }
            set { _duvodVraceniUpresneni = value; }
        }

        public DTO_Zadanka_VratDoObehu() : base()
        {
        }
    }
}
