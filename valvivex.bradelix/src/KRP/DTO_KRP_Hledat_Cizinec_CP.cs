/*
 * Carries CisloPojistence and StatniObcanstvi as a request body under a "data" XML root; in JSON,
 * each field is left out when null.
 */
using System;
using System.Xml.Serialization;
using valvivex.bradelix.Helpers;
using Newtonsoft.Json;

namespace valvivex.bradelix.KRP
{
    [Serializable]
    [System.Runtime.InteropServices.ComVisible(false)]
    [XmlRoot(ElementName = "data")]
    public class DTO_KRP_Hledat_Cizinec_CP
    {
        /// <summary>
        /// Backing fields keep the text exactly as assigned. The public getters pass it through
        /// ToJsonValue on every read, so both serializers see the converted value.
        /// </summary>
        private string _cisloPojistence;
        private string _statniObcanstvi;

        [XmlElement(ElementName = "cislopojistence")]
        [JsonProperty(PropertyName = "cisloPojistence", NullValueHandling = NullValueHandling.Ignore)]
        public string CisloPojistence { get => _cisloPojistence.ToJsonValue(); set => _cisloPojistence = value; }

        [XmlElement(ElementName = "statniobcanstvi")]
        [JsonProperty(PropertyName = "statniObcanstvi", NullValueHandling = NullValueHandling.Ignore)]
        public string StatniObcanstvi { get => _statniObcanstvi.ToJsonValue(); set => _statniObcanstvi = value; }
    }
}
