/*
 * Empty abstract layer over DTO_SZZ_RecordWithContext, used as the base of several KrevniSkupina
 * requests.
 */
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using valvivex.bradelix.Helpers;
using Newtonsoft.Json;

namespace valvivex.bradelix.SZZ
{
    [ComVisible(false)]
    public abstract class DTO_SZZ_Ident : DTO_SZZ_RecordWithContext
    {
    }
}
