/*
 * Wraps a list of DTO_KRP_Notifikace_Zadost_Predmet items. Because XmlElement sits on the list,
 * each item is written as a repeated <predmet> element with no wrapper. JSON writes an array, or
 * drops it when the list is null.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Newtonsoft.Json;

namespace valvivex.bradelix.KRP
{
    [Serializable]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class DTO_KRP_Notifikace_Zadost_Data
    {
        [XmlElement(ElementName = "predmet")]
        [JsonProperty(PropertyName = "predmet", NullValueHandling = NullValueHandling.Ignore)]
        public List<DTO_KRP_Notifikace_Zadost_Predmet> Predmet { get; set; }
    }
}
