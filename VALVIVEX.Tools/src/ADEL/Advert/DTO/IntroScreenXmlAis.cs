/*
 * Maps the "value" attribute of an ais element, the attribute Lottery's XPath filters on.
 */
using VALVIVEX.Tools.Helpers;
using System;
using System.Runtime.InteropServices;
using System.Xml;
using System.Xml.Serialization;

namespace VALVIVEX.Tools.ADEL.Advert.DTO
{
    [Serializable()]
    [ComVisible(false)]
    public class IntroScreenXmlAis
    {
        [XmlAttribute(AttributeName = "value")]
        public string Name { get; set; }
    }
}
