using valvivex.bradelix.SZZ;
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace valvivex.bradelix.SZZ
{
    /// <summary>
    /// Data vstup\vystup pro vyhled√°n√≠ alergii dle kritrii (AlergieV2Vyhledat)
    /// </summary>
    [Serializable, ComVisible(false), XmlRoot(ElementName = "data")]
    public class DTO_SZZ_AlergieV2_Vyhledat : DTO_SZZ_Vyhledat
    {

    }

}
