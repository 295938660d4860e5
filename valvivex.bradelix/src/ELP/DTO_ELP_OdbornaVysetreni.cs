/*
 * Empty type that serializes as an empty XML root element named data.
 */
using System;
using System.Xml.Serialization;

namespace valvivex.bradelix.ELP
{
    [Serializable()]
    [System.Runtime.InteropServices.ComVisible(false)]
    [XmlRoot(ElementName = "data")]
    public class DTO_ELP_OdbornaVysetreni
    {
    }
}
