/*
 * Decides from the "proxy" app setting whether outgoing requests use the system default proxy or
 * no proxy at all.
 */
using valvivex.bradelix.Helpers;
using System;
using System.Configuration;
using System.Net;
using System.Runtime.InteropServices;

namespace valvivex.bradelix.HttpSender
{
    [ComVisible(false)]
    class Proxy
    {
        public static IWebProxy IsProxy()
        {
            var proxy_definition = ConfigurationManager.AppSettings["proxy"];
            // An empty setting or the literal "0" disables the proxy and yields null. Any other
            // value, such as "1" or "yes", enables it.
            if (!proxy_definition.IsNullOrEmpty() && !"0".Equals(proxy_definition))
                return WebRequest.DefaultWebProxy;
            return null;
        }
    }
}
