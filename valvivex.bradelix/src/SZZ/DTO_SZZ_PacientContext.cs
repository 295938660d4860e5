/*
 * Abstract base that adds rid, ico and krzpId to DTO_Common_RecordIdent for the Zaznam records in
 * this folder. Each value is stored as assigned and returned through JsonExtensions.ToJsonValue,
 * and no setter checks or changes it. In JSON, rid uses NullValueHandling.Include, while ico and
 * krzpId are left out when null.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using valvivex.bradelix.Helpers;
using Newtonsoft.Json;

namespace valvivex.bradelix.SZZ
{
    /// <summary>
    /// Extend <see cref="T:valvivex.bradelix.DTO.DTO_Common_RecordIdent" /> with rid, ico and krzpId informations
    /// </summary>
    [Serializable]
    [ComVisible(false)]
    public abstract class DTO_SZZ_PacientContext : DTO.DTO_Common_RecordIdent
    {
        /// <summary>
        /// These fields keep the assigned value unchanged; only the getters apply
        /// JsonExtensions.ToJsonValue.
        /// </summary>
        private string _rid;
        private string _ico;
        private string _krzpId;

        /// <summary>
        /// Předávaný rid, nevaliduje se!
        /// </summary>
        [XmlElement(ElementName = "rid"),
         JsonProperty(PropertyName = "rid", NullValueHandling = NullValueHandling.Include)]
        public string Rid
        {
            get
            {
                // Because of NullValueHandling.Include, the rid key appears in the JSON as null
                // even when no value was supplied.
                return JsonExtensions.ToJsonValue(_rid);
            }
            set
            {
                _rid = value;
            }
        }
        /// <summary>
        /// Předávaný ico, nevaliduje se!
        /// </summary>
        [XmlElement(ElementName = "ico"),
         JsonProperty(PropertyName = "ico", NullValueHandling = NullValueHandling.Ignore)]
        public string Ico
        {
            get
            {
                // The JSON name is camelCase krzpId, while the XML element is all lowercase
                // krzpid, so the two forms do not share a spelling.
                return JsonExtensions.ToJsonValue(_ico);
            }
            set
            {
                _ico = value;
            }
        }
        /// <summary>
        /// Předávaný krzpId, nevaliduje se!
        /// </summary>
        [XmlElement(ElementName = "krzpid"),
         JsonProperty(PropertyName = "krzpId", NullValueHandling = NullValueHandling.Ignore)]
        public string KrzpId
        {
            get
            {
                return JsonExtensions.ToJsonValue(_krzpId);
            }
            set
            {
                _krzpId = value;
            }
        }
    }
}
