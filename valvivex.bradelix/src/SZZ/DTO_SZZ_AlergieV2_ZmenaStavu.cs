/*
 * Allergy V2 state-change payload: DTO_SZZ_Ident unchanged, serialized with XML root element data.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace valvivex.bradelix.SZZ
{
    [Serializable, ComVisible(false), XmlRoot(ElementName = "data")]
    public class DTO_SZZ_AlergieV2_ZmenaStavu : DTO_SZZ_Ident
    {

    }
}
