using System;
using System.IO;
using System.Net;
using System.Text;

namespace valvivex.bradelix.logger;

public static partial class LoggerHelpers
{
    /// <summary>
    /// Reads the whole body of the response as UTF-8 text; false when there is none to read.
    /// </summary>
    public static bool NactiObsah(WebResponse response, out string body)
    {
        body = null;
        try
        {
            using (Stream stream = response?.GetResponseStream())
            {
                if (stream == null) return false;
                using (var reader = new StreamReader(stream, Encoding.UTF8))
                    body = reader.ReadToEnd();
            }
            return true;
        }
        catch (Exception)
        {
            return false;
        }
    }

    /// <summary>
    /// True for content types that are not text (no text/*, json or xml).
    /// </summary>
    public static bool IsBinary(string contentType)
    {
        if (string.IsNullOrEmpty(contentType)) return false;
        string ct = contentType.ToLowerInvariant();
        return !(ct.StartsWith("text/") || ct.Contains("json") || ct.Contains("xml"));
    }

    /// <summary>
    /// Tabs that follow a log prefix so that the values of the following lines line up.
    /// </summary>
    public static string ToTab(string prefix, int tabs)
    {
        return new string('\t', Math.Max(1, tabs - (prefix?.Length ?? 0) / 8));
    }
}
