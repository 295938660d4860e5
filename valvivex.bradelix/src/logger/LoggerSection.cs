/*
 * Extension helpers that parse setting strings, measure elapsed time and append named parameters
 * to an array.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Runtime.InteropServices;

namespace valvivex.bradelix.logger;

[ComVisible(false)]
public static partial class LoggerHelpers
{
    public static bool TryParseBool(this string value, out bool stav)
    {
        stav = false;
        if (!string.IsNullOrEmpty(value))
        {
            // Only "1", "-1" or "true" in any case give true, and the method returns that value
            // rather than success, so "0" and "abc" both return false.
            stav = value.Equals("1") || value.Equals("-1") || value.ToLower().Equals($"{true}".ToLower());
        }
        return stav;
    }

    public static bool TryParseInt(this string value, out int stav)
    {
        // int.MinValue remains only for null or empty input; int.TryParse overwrites it with 0 for
        // non-numeric text.
        stav = int.MinValue;
        if (string.IsNullOrEmpty(value))
        {
            return false;
        }
        return int.TryParse(value, out stav);
    }

    public static bool TryParseString(this string value, out string returnString)
    {
        returnString = !string.IsNullOrEmpty(value) ? value : null;
        return returnString != null;
    }

    public static TimeSpan Duration(this DateTime value, DateTime? fromTime)
    {
        return !fromTime.HasValue ? TimeSpan.Zero : value - fromTime.Value;
    }

    /// <summary>
    /// A null object returns the same array; otherwise a copy one longer holds the new parameter
    /// last.
    /// </summary>
    public static LoggerParams[] Add(this LoggerParams[] pars, string name, object o)
    {
        if (o == null)
        {
            return pars;
        }

        var newParams = new LoggerParams[pars.Length + 1];
        pars.CopyTo(newParams, 0);
        newParams.SetValue(new LoggerParams(name, o), newParams.Length - 1);
        return newParams;
    }
}

[ComVisible(false)]
public class LoggerSection
{
}
