/*
 * Create request for a record: adds the rid, ico and krzpId identifiers and the record-type
 * code-list item to the common record fields.
 */
using valvivex.bradelix.DTO;
using valvivex.bradelix.Helpers;
using valvivex.bradelix.Modules;
using Newtonsoft.Json;
using System;
using System.Xml.Serialization;

namespace valvivex.bradelix.SZZ
{
    /// <summary>
    /// Marked obsolete like its base, pointing to the separate Prevence and Screeningy modules.
    /// </summary>
    [Serializable()]
    [System.Runtime.InteropServices.ComVisible(false)]
    [XmlRoot(ElementName = "data")]
    [Obsolete("Použijte v2 API – samostatné moduly Prevence a Screeningy.")]
    public class DTO_SZZ_ZZ_Zalozit : DTO_SZZ_ZZ_Zaznam
    {

        /// <summary>
        /// These identifiers set no NullValueHandling, so under default Json.NET settings a null
        /// getter result is written as JSON null instead of being omitted.
        /// </summary>
        private string _rid;
        [XmlElement(ElementName = "rid")]
        [JsonProperty(PropertyName = "rid")]
        public string RID
        {
            get
            {
                return _rid.ToJsonValue();
            }

            set
            {
                _rid = value;
            }
        }

        public string _ico;
        [XmlElement(ElementName = "ico")]
        [JsonProperty(PropertyName = "ico")]
        public string ICO
        {
            get
            {
                return _ico.ToJsonValue();
            }
            set
            {
                _ico = value;
            }
        }

        private string _krzpid;
        [XmlElement(ElementName = "krzpid")]
        [JsonProperty(PropertyName = "krzpId")]
        public string KRZPID
        {
            get
            {
                return _krzpid.ToJsonValue();
            }
            set
            {
                _krzpid = value;
            }
        }
        /// <summary>
        /// Starts as an empty item, so the typZdravotnihoZaznamu object is present in output even
        /// when the caller never assigns it.
        /// </summary>
        [XmlElement(ElementName = "typzdravotnihozaznamu")]
        [JsonProperty(PropertyName = "typZdravotnihoZaznamu")]
        public DTO_Common_PolozkaCiselniku TypZZ { get; set; } = new DTO_Common_PolozkaCiselniku();
    }
}
