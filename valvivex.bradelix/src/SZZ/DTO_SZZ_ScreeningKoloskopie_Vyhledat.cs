/*
 * Adds no members; it gives the search fields inherited from DTO_SZZ_Vyhledat an XML root element
 * named data.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace valvivex.bradelix.SZZ
{
    [Serializable]
    [ComVisible(false)]
    [XmlRoot(ElementName = "data")]
    public class DTO_SZZ_ScreeningKoloskopie_Vyhledat : DTO_SZZ_Vyhledat
    {
    }
}
