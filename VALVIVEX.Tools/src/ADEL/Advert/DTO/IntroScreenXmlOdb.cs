/*
 * Maps an element's "value" attribute into Odbornost.
 */
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace VALVIVEX.Tools.ADEL.Advert.DTO
{
    [ComVisible(false)]
    public class IntroScreenXmlOdb
    {
        [XmlAttribute(AttributeName = "value")]
        public string Odbornost { get; set; }
    }
}
