using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace valvivex.bradelix.SZZ
{
    /// <summary>
    /// Data vstup\vystup pro obnovu alergie (strana Klient)
    /// </summary>
    [Serializable, ComVisible(false), XmlRoot(ElementName = "data")]
    public class DTO_SZZ_Alergie_Obnovit : DTO_SZZ_Ident
    {

    }
}
