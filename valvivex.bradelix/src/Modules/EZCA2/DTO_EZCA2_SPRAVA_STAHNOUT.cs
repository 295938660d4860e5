/*
 * Holds the two request values Id and SerioveCislo under the XML root "data", as the elements
 * "externiid" and "seriovecislo". JsonIgnore hides both from Newtonsoft's JSON output, and
 * QueryProperty names each as a query key.
 */
using valvivex.bradelix.Common;
using Newtonsoft.Json;
using System;
using System.Xml.Serialization;

namespace valvivex.bradelix.Modules.EZCA2
{
    /*
     * 
     *        Structure of request data passed to external program
     * 
     */

    [Serializable]
    [System.Runtime.InteropServices.ComVisible(false)]
    [XmlRoot(ElementName = "data")]
    public class DTO_EZCA2_SPRAVA_STAHNOUT
    {
        [XmlElement("externiid")]
        [JsonIgnore]
        [QueryProperty(QueryName = "ExterniIdentifikator", ChangeKeyToValue = false)]
        public string Id { get; set; }

        [XmlElement("seriovecislo")]
        [JsonIgnore]
        [QueryProperty(QueryName = "SerioveCislo", ChangeKeyToValue = false)]
        public string SerioveCislo { get; set; }
    }
}
