/*
 * A urological prostate screening search request. It inherits every field from DTO_SZZ_Vyhledat
 * and has "data" as its XML root.
 */
using valvivex.bradelix.Common;
using valvivex.bradelix.DTO;
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace valvivex.bradelix.SZZ
{
    [XmlRootAttribute(ElementName = "data")]
    [Serializable]
    [ComVisible(false)]
    public class DTO_SZZ_ScreeningProstatyUrologicke_Vyhledat : DTO_SZZ_Vyhledat
    {
    }
}
