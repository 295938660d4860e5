/*
 * Abstract base that adds ico and krzpId, but not rid, to DTO_Common_RecordIdent, and
 * DTO_SZZ_Ident builds on it. Both properties match those in DTO_SZZ_PacientContext: stored raw,
 * read through JsonExtensions.ToJsonValue, omitted from JSON when null, and named ico and krzpid
 * in XML.
 */
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using valvivex.bradelix.Helpers;
using Newtonsoft.Json;

namespace valvivex.bradelix.SZZ
{
    /// <summary>
    /// Extend <see cref="T:valvivex.bradelix.DTO.DTO_Common_RecordIdent" /> with ico and krzpId informations
    /// </summary>
    [ComVisible(false)]
    public abstract class DTO_SZZ_RecordWithContext : DTO.DTO_Common_RecordIdent
    {
        /// <summary>
        /// This class and DTO_SZZ_PacientContext share no code, so any change to naming or null
        /// handling here must be repeated there to keep them alike.
        /// </summary>
        private string _ico;
        private string _krzpId;

        /// <summary>
        /// Předávaný ico, nevaliduje se!
        /// </summary>
        [XmlElement(ElementName = "ico"),
         JsonProperty(PropertyName = "ico", NullValueHandling = NullValueHandling.Ignore)]
        public string Ico
        {
            get
            {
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
