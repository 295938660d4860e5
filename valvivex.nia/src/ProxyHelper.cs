/*
 * Chooses a web proxy from the appSettings key "proxy" and marks the request with an
 * X-VALVIVEX-ISPROXY header. A missing, blank or "0" setting means no proxy and returns null. Any
 * other value returns the system default proxy. The header gets the text "False" or "True", and is
 * added only when a request is passed.
 */
using System;
using System.Configuration;
using System.Net;
using System.Runtime.InteropServices;

namespace valvivex.nia
{
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(false)]
    internal static class ProxyHelper
    {
        public static IWebProxy IsProxy(WebRequest webRequest)
        {
            string proxySetting = ConfigurationManager.AppSettings["proxy"];
            if (string.IsNullOrWhiteSpace(proxySetting) || "0".Equals(proxySetting))
            {
                if (webRequest != null)
                {
                    webRequest.Headers.Add("X-VALVIVEX-ISPROXY", false.ToString());
                }
                return null;
            }
            else
            {
                if (webRequest != null)
                {
                    webRequest.Headers.Add("X-VALVIVEX-ISPROXY", true.ToString());
                }
                // Any other setting, such as "1" or "yes", turns the proxy on.
                return WebRequest.DefaultWebProxy;
            }
        }
    }
}
