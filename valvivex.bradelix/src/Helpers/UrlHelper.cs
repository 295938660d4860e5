/*
 * String helpers for building request URLs and headers: appending or updating query parameters,
 * recognising absolute http(s) addresses, and adding or overwriting WebHeaderCollection entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;

namespace valvivex.bradelix.Helpers
{
  internal static class UrlHelper
  {
    internal static string AddQuery(string url, string queryName, string queryValue)
    {
      if (queryValue.IsNullOrEmpty() || queryName.IsNullOrEmpty() || url.IsNullOrEmpty()) return url;
      // Picks '?' for the first parameter and '&' afterwards, e.g. 'a/b' becomes 'a/b?x=1' and
      // then 'a/b?x=1&y=2'; name and value are appended unescaped.
      url += url.IndexOf("?") == -1 ? "?" : "&";
      url += queryName + "=" + queryValue;
      return url;
    }

    internal static bool IsUri(this string uriString)
    {
      if (uriString.IsNullOrEmpty()) return false;

      Uri result;
      // Only absolute http or https addresses pass; relative paths and other schemes such as ftp
      // return false.
      return Uri.TryCreate(uriString, UriKind.Absolute, out result) &&
             (result.Scheme == Uri.UriSchemeHttp || result.Scheme == Uri.UriSchemeHttps);
    }

    internal static string AddOrUpdateQueryParameter(string urlPath, bool isRequired, string paramName, string paramValue)
    {
      // The fixed prefix lets a relative path be parsed as a Uri; urlPath is expected to start
      // with '/' or '?', since text before that would be read as part of the host and dropped.
      var uri = new Uri("http://dummy" + urlPath);
      var query = uri.Query;
      var queryParams = query.StartsWith("?") ? query.Substring(1) : query;

      var queryDictionary = new Dictionary<string, string>();
      foreach (var param in queryParams.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
      {
        var keyValue = param.Split(new[] { '=' }, 2);
        // A repeated key keeps its last value, and a key without '=' gets an empty value.
        queryDictionary[Uri.UnescapeDataString(keyValue[0])] = keyValue.Length == 2 ? Uri.UnescapeDataString(keyValue[1]) : "";
      }

      // An empty or null value is stored only when isRequired, and then as an empty string, e.g.
      // 'name='.
      if (paramValue.IsNotNullOrEmpty() | isRequired) queryDictionary[paramName] = paramValue ?? "";

      var updatedQueryParams = string.Join("&", queryDictionary.Select(kv => Uri.EscapeDataString(kv.Key) + "=" + Uri.EscapeDataString(kv.Value)));
      var builder = new UriBuilder
      {
        Path = uri.AbsolutePath,
        Query = updatedQueryParams
      };

      // The result is path plus query only, without any fragment; e.g. '/api?a=1' with b = 'x y'
      // gives '/api?a=1&b=x%20y'.
      return builder.Path + (string.IsNullOrEmpty(builder.Query) ? "" : builder.Query);
    }

    /// <summary>
    ///   Přidání headeru, pokud neexistuje, jinak aktualizace hodnoty
    /// </summary>
    internal static void TryAdd(this WebHeaderCollection header, string key, string value)
    {
      // The indexer returns null for a missing key, so Add is used for new headers and Set
      // replaces an existing value.
      if (header[key] == null)
        header.Add(key, value);
      else
        header.Set(key, value);
    }

    /// <summary>
    ///   Přidání nebo aktualizace hlaviček
    /// </summary>
    /// <param name="header">Sbírka</param>
    /// <param name="added">Sbírka k přidání</param>
    internal static void TryAdd(this WebHeaderCollection header, IDictionary<string, string> added)
    {
      foreach (var pair in added)
      {
        header.TryAdd(pair.Key, pair.Value);
      }
    }
  }
}
