/*
 * Change request for an existing record: the common record fields plus an id and a version, both
 * kept out of the JSON body.
 */
using valvivex.bradelix.Common;
using valvivex.bradelix.DTO;
using valvivex.bradelix.Helpers;
using Newtonsoft.Json;
using System;
using System.Xml.Serialization;

namespace valvivex.bradelix.SZZ
{
    [Serializable()]
    [System.Runtime.InteropServices.ComVisible(false)]
    [XmlRoot(ElementName = "data")]
    [Obsolete("Použijte v2 API – samostatné moduly Prevence a Screeningy.")]
    public class DTO_SZZ_ZZ_Zmenit : DTO_SZZ_ZZ_Zaznam
    {
        private string _id;
        /// <summary>
        /// Tagged as the id path value instead of being a body field.
        /// </summary>
        [XmlElement(ElementName = "id")]
        [JsonIgnore]
        [PathProperty(PathName = "id")]
        public string Id
        {
            get
            {
                return _id.ToJsonValue();
            }
            set
            {
                _id = value;
            }
        }

        private string _version;
        /// <summary>
        /// Tagged with the If-Match header key, which carries this version value.
        /// </summary>
        [XmlElement(ElementName = "version")]
        [JsonIgnore]
        [HeaderProperty(HeaderKey = "If-Match")]
        public string Version
        {
            get
            {
                return _version.ToJsonValue();
            }
            set
            {
                _version = value;
            }
        }
    }
}
