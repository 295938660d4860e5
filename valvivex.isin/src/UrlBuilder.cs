/*
 * Grows a URL string in place through ref parameters, first with path segments taken from
 * ReaderXml values and then with query parameters. The path has to be complete before the first
 * parameter, because AppendToUrl refuses a URL that already contains "?". Values are inserted
 * without further escaping; values from ReaderXml arrive already URI-escaped.
 */
using valvivex.isin.logger;
using System;
using System.Runtime.InteropServices;
using valvivex.isin.Tools;
using valvivex.isin.Tools.XmlAdaptor;

namespace valvivex.isin
{
    [ComVisible(false)]
    [Guid("09A7B266-D08C-42CD-8207-DA79B8FEF7F2")]
    static class UrlBuilder
    {
        public static void AppendToUrl(ref string url, ReaderXml reader, string xmlElementName, bool required = true)
        {
            // The element name must be non-empty. The value it points to is checked separately
            // below.
            if (!valvivex.isin.Tools.Helper.IsNotNullOrEmpty(xmlElementName)) throw new ArgumentNullException(nameof(xmlElementName), "Název XML elementu nesmí být prázdný.");

            var baseUrlValue = reader.XmlValue(xmlElementName, "");
            if (valvivex.isin.Tools.Helper.IsNullOrEmpty(baseUrlValue))
            {
                // A missing optional segment leaves the URL unchanged.
                if (!required) return;
                // A missing required segment is logged and the call fails.
                var ex = new ArgumentNullException(xmlElementName, "PathVariable není uveden nebo je prázdný.");
                Logger.Exception(ex);
                throw ex;
            }

            if (url.Contains("?"))
            {
                // narazeno na snahu manipulovaco se zakladni url
                throw new FormatException("Nelze již modifikovat základní URL, jsou již zadány rozšiřující parametry.");
            }

            url = url + (url.EndsWith("/") ? baseUrlValue : $"/{baseUrlValue}");
        }

        public static void AppendParam(ref string url, string paramName, string paramValue, bool required = false)
        {
            if (required && valvivex.isin.Tools.Helper.IsNullOrEmpty(paramValue))
            {
                var ex = new ArgumentNullException(paramName, "Povinný query parametr není uveden nebo je prázdný.");
                Logger.Exception(ex);
                throw ex;
            }
            // The first parameter is joined with "?" and every later one with "&". An empty
            // optional value still appends "name=".
            url += (url.Contains("?")? "&" : "?") + $"{paramName}={paramValue}";
        }
        public static void AppendParam(ref string uri, ReaderXml reader, string xmlElementName, string uriParameterName, bool required = false)
        {
            // Same as the overload above, but the value is read from the reader and sent under
            // uriParameterName rather than the element name.
            var param = reader.XmlValue(xmlElementName, "");
            if (required && valvivex.isin.Tools.Helper.IsNullOrEmpty(param))
            {
                var ex = new ArgumentNullException(uriParameterName, "Povinný query parametr není uveden nebo je prázdný.");
                Logger.Exception(ex);
                throw ex;
            }
            uri += (uri.Contains("?") ? "&" : "?") + $"{uriParameterName}={param}";
        }
    }
}
