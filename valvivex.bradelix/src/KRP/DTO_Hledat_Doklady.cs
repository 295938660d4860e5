/*
 * Reuses DTO_Doklady unchanged as a search request, adding no members; only its XML root element,
 * named data, is set here.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using Newtonsoft.Json;
using valvivex.bradelix.DTO;
using valvivex.bradelix.Helpers;

namespace valvivex.bradelix.KRP

{
    [Serializable]
    [ComVisible(false)]
    [XmlRoot(ElementName = "data")]
    public class DTO_Hledat_Doklady : DTO_Doklady
    {

    }// class DTO_Hledat_Doklady
}// namespace
