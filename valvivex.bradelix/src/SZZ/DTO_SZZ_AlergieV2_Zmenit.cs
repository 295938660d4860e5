using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace valvivex.bradelix.SZZ
{
    /// <summary>
    /// Data vstup\vystup pro √∫pravu lok√°ln√≠ho z√°znamu o alergii pacienta (AlergieV2Zmenit)
    /// </summary>
    [Serializable, ComVisible(false), XmlRoot(ElementName = "data")]
    public class DTO_SZZ_AlergieV2_Zmenit : DTO_SZZ_AlergieV2_Zaznam
    {

    }
}
