using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace valvivex.bradelix.SZZ
{
    /// <summary>
    /// Data vstup\vystup pro deaktivaci alergie (Zpochybnit podobn√Ω dotaz nese stejn√Ω xml tag pro datovou ƒç√°st) (pou≈æ√≠v√° se pouze u V2 alergi√≠, V1 alergie pou≈æ√≠vala podobn√Ω xml tag pro zaps√°n√≠ *Zpochbnit* i *Zneplatnit*) (strana Klient)
    /// </summary>
    [Serializable, ComVisible(false), XmlRoot(ElementName = "data")]
    public class DTO_SZZ_Alergie_Zneplatnit : DTO_SZZ_Ident
    {

    }
}
