using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace valvivex.bradelix.SZZ
{
    /// <summary>
    /// Data vstup\vystup pro zpochybnƒõn√≠ alergie (Xml soubor Zneplatnit v tomto nodu m√° stejn√° parametry jako *Zpochybnit*, tr√©bvaze≈æe V1 ji≈æ nepou≈æ√≠v√°, ale zalo≈æeny tyto dotazy jsou) (strana Klient)
    /// </summary>
    [Serializable, ComVisible(false), XmlRoot(ElementName = "data")]
    public class DTO_SZZ_Alergie_Zpochybnit : DTO_SZZ_Ident
    {

    }
}
