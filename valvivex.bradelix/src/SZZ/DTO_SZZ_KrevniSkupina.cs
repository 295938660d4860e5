/*
 * Defines DTO_SZZ_KrevniSkupina_Zaznam, which adds a name and one code-list item to the patient
 * context. It also defines empty request classes that share the XML root name data and differ only
 * in their base type. Zalozit and Zmenit carry the full record. Obnovit, Zneplatnit and Zpochybnit
 * derive from DTO_SZZ_Ident, so they get ico and krzpId from DTO_SZZ_RecordWithContext but no rid
 * and no record fields. Vyhledat takes all its fields from DTO_SZZ_Vyhledat.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using valvivex.bradelix.DTO;
using valvivex.bradelix.Helpers;
using Newtonsoft.Json;

namespace valvivex.bradelix.SZZ
{
    [Serializable]
    [ComVisible(false)]
    public class DTO_SZZ_KrevniSkupina_Zaznam : DTO_SZZ_PacientContext
    {
        /// <summary>
        /// The stored name stays raw, and the getter returns it through JsonExtensions.ToJsonValue.
        /// </summary>
        private string _nazev;
        [XmlElement(ElementName = "nazev")]
        [JsonProperty(PropertyName = "nazev", NullValueHandling = NullValueHandling.Ignore)]
        public string Nazev
        {
            get
            {
                return JsonExtensions.ToJsonValue(_nazev);
            }
            set
            {
                _nazev = value;
            }
        }

        /// <summary>
        /// The item is omitted from JSON when null. XML uses the lowercase krevniskupina element.
        /// </summary>
        [JsonProperty(PropertyName = "krevniSkupina",
                      NullValueHandling = NullValueHandling.Ignore)]
        [XmlElement(ElementName = "krevniskupina")]
        public DTO_Common_PolozkaCiselniku KrevniSkupina { get; set; }
    }

    /// <summary>
    /// Vyhledat inherits all its fields from DTO_SZZ_Vyhledat; only the XML root is set here.
    /// </summary>
    [Serializable]
    [ComVisible(false)]
    [XmlRoot(ElementName = "data")]
    public class DTO_SZZ_KrevniSkupina_Vyhledat : DTO_SZZ_Vyhledat
    { }

    [Serializable]
    [ComVisible(false)]
    [XmlRoot(ElementName = "data")]
    public class DTO_SZZ_KrevniSkupina_Obnovit : DTO_SZZ_Ident
    { }

    [Serializable]
    [ComVisible(false)]
    [XmlRoot(ElementName = "data")]
    public class DTO_SZZ_KrevniSkupina_Zalozit : DTO_SZZ_KrevniSkupina_Zaznam
    { }

    [Serializable]
    [ComVisible(false)]
    [XmlRoot(ElementName = "data")]
    public class DTO_SZZ_KrevniSkupina_Zmenit : DTO_SZZ_KrevniSkupina_Zaznam
    { }

    [Serializable]
    [ComVisible(false)]
    [XmlRoot(ElementName = "data")]
    public class DTO_SZZ_KrevniSkupina_Zneplatnit : DTO_SZZ_Ident
    { }

    [Serializable]
    [ComVisible(false)]
    [XmlRoot(ElementName = "data")]
    public class DTO_SZZ_KrevniSkupina_Zpochybnit : DTO_SZZ_Ident
    { }
}
