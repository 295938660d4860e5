/*
 * Reuses every DTO_SZZ_ScreeningKoloskopie_Zaznam field unchanged and only sets the XML root
 * element name to data.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace valvivex.bradelix.SZZ
{
    [Serializable]
    [ComVisible(false)]
    [XmlRoot(ElementName = "data")]
    public class DTO_SZZ_ScreeningKoloskopie_Zalozit : DTO_SZZ_ScreeningKoloskopie_Zaznam
    {
    }
}
