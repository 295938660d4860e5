using System;
using System.Runtime.InteropServices;
namespace valvivex.nia.logger
{
    /// <summary>
    /// Extended funkcionality of standart classes
    /// </summary>
    [ComVisible(false)]
    public static class LoggerEx
    {

        /// <summary>
        /// Bool from text value , if not convert to bool return false
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static bool TryParseBool(this string value, out bool stav)
        {
            stav = false;
            if (!string.IsNullOrEmpty(value))
            {
                // Accepts "1", "-1" or any casing of "true". The return value equals the parsed
                // flag, so "0" returns false even though it is a valid input.
                stav = value == "1" || value == "-1" || value.ToLower() == true.ToString().ToLower();
            }
            return stav;
        }

        /// <summary>
        /// Retun bool if attribute is not null or empty is return if return item is not empty.
        /// Value is out of int value
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static bool TryParseInt(this string value, out int stav)
        {
            // On empty input stav stays Int32.MinValue. On failed parsing, Int32.TryParse sets
            // stav to 0.
            stav = Int32.MinValue;
            if (string.IsNullOrEmpty(value)) return false;
            return Int32.TryParse(value, out stav);
        }

        /// <summary>
        /// Retun bool if attribute is not null or empty is return if return item is not empty.
        /// Value is out of String value
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static bool TryParseString(this string value, out string returnString)
        {
            // An empty string is treated the same as null.
            returnString = !string.IsNullOrEmpty(value) ? value : null;
            return returnString != null;
        }

        public static TimeSpan Duration(this DateTime value, DateTime? fromTime)
        {
            // With no start time the duration is zero. A start time later than value gives a
            // negative span.
            if (fromTime.HasValue)
            {
                return value - fromTime.Value;
            }
            return TimeSpan.Zero;
        }

        public static LoggerParams[] Add(this LoggerParams[] pars, string name, object o)
        {
            // A null value is skipped and the same array is returned. Otherwise a new array one
            // element longer is created, so pars is never changed.
            if (o == null) return pars;

            LoggerParams[] buffer = new LoggerParams[pars.Length + 1];
            pars.CopyTo(buffer, 0);
            buffer.SetValue(new LoggerParams(name, o), buffer.Length - 1);
            return buffer;
        }
    }
}
