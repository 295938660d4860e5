/*
 * Request wrapper under a "request" root, with a config part and a data part.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using valvivex.lib.Adel;

namespace VALVIVEX.Tools.ADEL.Advert.DTO
{
    [Serializable()]
    [XmlRoot("request")]
    class AdelGetEnabled : IAdelGetEnabled
    {
        [XmlElement("config")]
        public IAdelConfig config
        {
            // Each read returns a new empty object and there is no setter, so changes made to a
            // returned instance are lost.
            get
            {
                return new AdelConfig();
            }
        }

        [XmlElement("data")]
        public IAdelGetEnabledData data
        {
            get
            {
                return new AdelGetEnabledData();
            }
        }
    }
}
