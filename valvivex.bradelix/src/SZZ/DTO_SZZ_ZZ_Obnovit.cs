/*
 * Request body for the Obnovit state change under an XML root named data; every field comes from
 * DTO_SZZ_ZZ_ZmenaStavu.
 */
using valvivex.bradelix.DTO;
using valvivex.bradelix.Helpers;
using valvivex.bradelix.Modules;
using Newtonsoft.Json;
using System;
using System.Xml.Serialization;

namespace valvivex.bradelix.SZZ
{
    [Serializable()]
    [System.Runtime.InteropServices.ComVisible(false)]
    [XmlRoot(ElementName = "data")]
    public class DTO_SZZ_ZZ_Obnovit : DTO_SZZ_ZZ_ZmenaStavu { }
}
