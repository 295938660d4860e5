/*
 * Adds no members; it gives the inherited DTO_SZZ_Ident fields an XML root element named data.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using valvivex.bradelix.DTO;

namespace valvivex.bradelix.SZZ
{
    [Serializable]
    [ComVisible(false)]
    [XmlRoot(ElementName = "data")]
    public class DTO_SZZ_ScreeningKoloskopie_ZmenaStavu : DTO_SZZ_Ident
    {
    }
}
