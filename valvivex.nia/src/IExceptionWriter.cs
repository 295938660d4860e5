/*
 * Contract for an error object that carries a numeric code and can render itself as a JObject or
 * as extended.Xml.
 */
using Newtonsoft.Json.Linq;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace valvivex.nia
{
    [ComVisible(false)]
    public interface IExceptionWriter
    {
        /// <summary>
        /// 1000 connection error
        /// </summary>
        int ErrorCode { get; }
        JObject ToJson();
        extended.Xml ToXml();
    }
}
