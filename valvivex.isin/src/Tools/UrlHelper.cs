/*
 * Appends one name=value pair to a URL, returning the URL unchanged when Helper.IsNullOrEmpty
 * flags the URL, the name or the value.
 */
namespace valvivex.isin.Tools
{
    using System;

    internal class UrlHelper
    {
        internal static string AddQuery(string url, string queryName, string queryValue)
        {
            if (Helper.IsNullOrEmpty(queryValue))
            {
                return url;
            }

            if (Helper.IsNullOrEmpty(queryName))
            {
                return url;
            }

            if (Helper.IsNullOrEmpty(url))
            {
                return url;
            }

            // Uses '?' for the first pair and '&' after that, so 'a?x=1' with y and 2 gives
            // 'a?x=1&y=2'.
            url += url.IndexOf("?") == -1 ? "?" : "&";
            url = url + queryName + "=" + queryValue;
            return url;
        }
    }
}
