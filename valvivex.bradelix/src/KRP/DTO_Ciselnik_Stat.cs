/*
 * Declares an empty serializable type with XML root element data; Service_Stat deserializes
 * request XML into it.
 */
using System;
using System.Xml.Serialization;
using System.Runtime.InteropServices;

namespace valvivex.bradelix.KRP
{
    [XmlRoot(ElementName = "data")]
    [Serializable]
    [ComVisible(false)]
    public class DTO_Ciselnik_Stat
    {

    }

}
