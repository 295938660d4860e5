/*
 * Request body holding a single count under a "data" XML root: JSON reads and writes the int Pocet
 * directly, while XML goes through its string mirror PocetStr.
 */
using System;
using valvivex.bradelix.Helpers;
using valvivex.bradelix.DTO;
using Newtonsoft.Json;
using System.Xml;
using System.Xml.Serialization;

namespace valvivex.bradelix.KRP
{
    [Serializable()]
    [System.Runtime.InteropServices.ComVisible(false)]
    [System.Xml.Serialization.XmlRoot(ElementName = "data")]
    public class DTO_Generovat_Docasny_RID
    {
        [XmlIgnore()]
        [JsonProperty(PropertyName = "pocet")]
        public int Pocet { get; set; }

        [XmlElement(ElementName = "pocet")]
        [JsonIgnore()]
        public string PocetStr
        {
            get { return Pocet.ToString(); }
            // XML only sees this string form, so every XML count passes through Helper.ToInt, with
            // 10 as the second argument, and takes its Value.
            set { Pocet = Helper.ToInt(value, 10).Value; }
        }

    }
}
