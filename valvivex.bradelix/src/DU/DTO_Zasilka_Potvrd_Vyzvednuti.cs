/*
 * Input for confirming a pickup, read from a "data" XML root. Neither field goes into JSON; both
 * are tagged as required query values with ChangeKeyToValue off.
 */
using System;
using System.Xml.Serialization;
using Newtonsoft.Json;
using valvivex.bradelix.Common;

namespace valvivex.bradelix.DU
{
    [Serializable()]
    [System.Runtime.InteropServices.ComVisible(false)]
    [XmlRoot(ElementName = "data")]
    public class DTO_Zasilka_Potvrd_Vyzvednuti
    {
        [XmlElement(ElementName = "id")]
        [JsonIgnore]
        [QueryProperty(QueryName = "Id", ChangeKeyToValue = false, IsRequired = true)]
        public string Id { get; set; }

        /// <summary>
        /// The XML element is "verze", while the query name is "VerzeRadku".
        /// </summary>
        [XmlElement(ElementName = "verze")]
        [JsonIgnore]
        [QueryProperty(QueryName = "VerzeRadku", ChangeKeyToValue = false, IsRequired = true)]
        public string Verze { get; set; }
    }
}
