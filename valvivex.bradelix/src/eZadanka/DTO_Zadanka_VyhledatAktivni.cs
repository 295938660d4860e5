/*
 * Narrower search filter under the data root. It has three string criteria read through
 * ToJsonValue(convertToString: true) and a nested DTO_Common_Strankovani, each left out of JSON
 * when null.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using Newtonsoft.Json;
using valvivex.bradelix.Common;
using valvivex.bradelix.Helpers;
using valvivex.bradelix.DTO;

namespace valvivex.bradelix.eZadanka
{
    /// <summary>
    /// DTO
    /// </summary>
    [ComVisible(false)]
    [Serializable]
    [XmlRoot("data")]
    public class DTO_Zadanka_VyhledatAktivni
    {
        private string _id;
        [XmlElement(ElementName = "id")]
        [JsonProperty("id", NullValueHandling = NullValueHandling.Ignore)]
        public string Id
        {
            get { return _id.ToJsonValue(convertToString: true); }
            set { _id = value; }
        }

        /// <summary>
        /// Here rid keeps the same name in XML and JSON, whereas DTO_Zadanka_Vyhledat sends its rid
        /// value under the JSON name pacient. Keep the two apart when editing either.
        /// </summary>
        private string _rid;
        [XmlElement(ElementName = "rid")]
        [JsonProperty("rid", NullValueHandling = NullValueHandling.Ignore)]
        public string RID
        {
            get { return _rid.ToJsonValue(convertToString: true); }
            set { _rid = value; }
        }

        private string _kodZadanky;
        [XmlElement(ElementName = "kodzadanky")]
        [JsonProperty("kodZadanky", NullValueHandling = NullValueHandling.Ignore)]
        public string KodZadanky
        {
            get { return _kodZadanky.ToJsonValue(convertToString: true); }
            set { _kodZadanky = value; }
        }

        /// <summary>
        /// Same nested type as in DTO_Zadanka_Vyhledat, under the same strankovani name in both
        /// formats.
        /// </summary>
        [XmlElement(ElementName = "strankovani")]
        [JsonProperty("strankovani", NullValueHandling = NullValueHandling.Ignore)]
        public DTO_Common_Strankovani Strankovani { get; set; }
    }
}
