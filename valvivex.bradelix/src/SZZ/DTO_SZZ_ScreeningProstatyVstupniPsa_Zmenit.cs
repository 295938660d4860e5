/*
 * Reuses every DTO_SZZ_ScreeningProstatyVstupniPsa_Zaznam field unchanged, adding only the XML
 * root element name data.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace valvivex.bradelix.SZZ
{
    [Serializable]
    [ComVisible(false)]
    [XmlRoot(ElementName = "data")]
    public class DTO_SZZ_ScreeningProstatyVstupniPsa_Zmenit : DTO_SZZ_ScreeningProstatyVstupniPsa_Zaznam
    {
    }
}
