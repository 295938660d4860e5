/*
 * Reads the "proxy" configuration flag (default false), stamps it on the request as a header, and
 * returns the system default proxy when enabled or null so the request connects directly.
 */
using valvivex.isin.Tools;
using System;
using System.Net;
using System.Runtime.InteropServices;

namespace valvivex.isin
{
    [ComVisible(false), Guid("E20FB713-16B2-4AE4-9790-825D9A1DBDAF")]
    class Proxy
    {
        public static IWebProxy IsProxy(WebRequest webRequest)
        {
            bool isProxy = ConfigurationHelper.LoadBool("proxy", false);
            if (null != webRequest)
            {
                webRequest.Headers.Add("X-VALVIVEX-ISPROXY", isProxy.ToString());
            }
            return !isProxy ? null : WebRequest.DefaultWebProxy;
        }
    }
}
