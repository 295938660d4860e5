/*
 * Create request with no members of its own: it reuses DTO_ELP_RidickeOpravneni and only fixes the
 * XML root as "data".
 */
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace valvivex.bradelix.ELP
{
    [Serializable]
    [ComVisible(false)]
    [XmlRoot(ElementName="data")]
    public class DTO_ELP_Zalozit : DTO_ELP_RidickeOpravneni
    {
    }
}
