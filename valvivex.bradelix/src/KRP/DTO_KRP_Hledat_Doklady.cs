/*
 * Reuses the fields of DTO_Common_Doklady as they are, and only adds a "data" root element for XML
 * serialization.
 */
using System;
using System.Xml.Serialization;
using valvivex.bradelix.DTO;
using Newtonsoft.Json;

namespace valvivex.bradelix.KRP
{
    [Serializable]
    [System.Runtime.InteropServices.ComVisible(false)]
    [XmlRoot(ElementName = "data")]
    public class DTO_KRP_Hledat_Doklady : DTO_Common_Doklady
    {

    }
}
