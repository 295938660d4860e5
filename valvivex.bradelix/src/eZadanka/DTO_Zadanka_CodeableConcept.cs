/*
 * A list of codings plus an optional free text. DTO_Zadanka_Diagnoza, DTO_Zadanka_Ft and
 * DTO_Zadanka_K all reuse this shape for diagnoses, body parts and requested examinations.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Security.Permissions;

using valvivex.bradelix.Helpers;

using System.Xml.Serialization;
using Newtonsoft.Json;

namespace valvivex.bradelix.eZadanka
{
    [Serializable]
    [ComVisible(false)]
    public class DTO_Zadanka_CodeableConcept
    {
        /// <summary>
        /// In XML each item becomes its own repeated coding element with no wrapper. In JSON the
        /// list is a single array, left out when the list is null.
        /// </summary>
        [XmlElement(ElementName = "coding")]
        [JsonProperty(PropertyName = "coding", NullValueHandling = NullValueHandling.Ignore)]
        public List<DTO_Zadanka_Coding> CodingList { get; set; }

        private string _text;
        [XmlElement(ElementName = "text")]
        [JsonProperty(PropertyName = "text", NullValueHandling = NullValueHandling.Ignore)]
        public string Text
        {
            get { return this._text.ToJsonValue(true); }
            set { this._text = value; }
        }
    }
}
