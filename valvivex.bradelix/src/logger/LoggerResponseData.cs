/*
 * Holds an optional response code and body, both null until set.
 */
using System;
using System.Runtime.InteropServices;

namespace valvivex.bradelix.logger
{
    [ComVisible(false)]
    public class LoggerResponseData
    {
        public Nullable<int> ResponseCode { get; set; } = null;
        public string ResponseBody { get; set; } = null;

    }
}
