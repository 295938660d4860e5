/*
 * Holds a response's optional numeric code and its body text.
 */
using System.Runtime.InteropServices;

namespace valvivex.isin.logger
{
    [ComVisible(false)]
    public class ResponseData
    {
        public int? ResponseCode { get; set; }
        public string ResponseBody { get; set; }
    }
}
