/*
 * Extension helpers for parsing strings, measuring elapsed time and growing LoggerParams arrays.
 * The parse helpers differ from the framework pattern: TryParseBool returns the parsed value
 * itself, not whether parsing worked, so an unparsable string and "0" both give false.
 */
using System;
using System.Runtime.InteropServices;

namespace valvivex.clickbox.logger
{
    [ComVisible(false)]
    public static class LoggerEx
    {
        public static bool TryParseBool(this string value, out bool stav)
        {
            stav = false;
            if (!string.IsNullOrEmpty(value))
            {
                // Example: "1", "-1", "TRUE" and "true" give true, because true.ToString() is
                // "True", which is lowered to "true"; "yes" and "0" give false.
                stav = value == "1" || value == "-1" || value.ToLower() == true.ToString().ToLower();
            }
            return stav;
        }

        public static bool TryParseInt(this string value, out int stav)
        {
            // On null or empty input the out value stays int.MinValue; on other failures
            // int.TryParse sets it to 0.
            stav = int.MinValue;
            if (string.IsNullOrEmpty(value))
            {
                return false;
            }
            return int.TryParse(value, out stav);
        }

        public static bool TryParseString(this string value, out string returnString)
        {
            // An empty string is treated like null, so both yield null and false.
            returnString = !string.IsNullOrEmpty(value) ? value : null;
            return returnString != null;
        }

        public static TimeSpan Duration(this DateTime value, DateTime? fromTime)
        {
            // The result is negative when fromTime is later than value, and zero when fromTime is
            // null.
            if (fromTime.HasValue)
            {
                return value - fromTime.Value;
            }
            return TimeSpan.Zero;
        }

        /// <summary>
        /// Builds a new array one element longer with the pair appended, leaving the input
        /// untouched. Example: two entries plus ("id", 5) give three, with the new one last. A null
        /// o returns the same array instance.
        /// </summary>
        public static LoggerParams[] Add(this LoggerParams[] pars, string name, object o)
        {
            if (o == null)
            {
                return pars;
            }

            LoggerParams[] newPars = new LoggerParams[pars.Length + 1];

            pars.CopyTo(newPars, 0);
            newPars.SetValue(new LoggerParams(name, o), newPars.Length - 1);

            return newPars;
        }
    }
}
