/*
 * The base for participation updates, with the record fields but without the create-only Rid.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace valvivex.bradelix.SZZ
{
    [Serializable]
    [ComVisible(false)]
    public abstract class DTO_SZZ_ScreeningUcast_Zmenit : DTO_SZZ_ScreeningUcast_Zaznam
    {
    }
}
