/*
 * Data part with a single SapId string, bound to the case-sensitive "sapId" element.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using valvivex.lib.Adel;

namespace VALVIVEX.Tools.ADEL.Advert.DTO
{
    [Serializable()]
    [XmlRoot("data")]
    class AdelGetEnabledData : IAdelGetEnabledData
    {
        [XmlElement("sapId")]
        public string SapId
        { get; set; }
    }
}
