using Newtonsoft.Json.Linq;
using System.Runtime.InteropServices;

namespace valvivex.clickbox
{
    /// <summary>An error turned into the JSON answer that a job hands back, with its error code.</summary>
    [ComVisible(false)]
    internal interface IExceptionWriter
    {
        int ErrorCode { get; }

        JObject ToJson();
    }
}
