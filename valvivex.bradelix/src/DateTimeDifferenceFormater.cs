/*
 * Formats TimeSpan arguments as short elapsed-time text in seconds, minutes, hours or days with a
 * suffix, when this object is passed as the provider to string.Format. GetFormat returns itself
 * only for ICustomFormatter, and any other argument falls back to its own formatting.
 */
using valvivex.bradelix.logger;
using System;

namespace valvivex.bradelix {
    /// <summary>
    /// Represents a formatter for rozdily mezi časy
    /// </summary>
    internal class DateTimeDifferenceFormater : IFormatProvider, ICustomFormatter {
        public object GetFormat(Type formatType) {
            return formatType == typeof(ICustomFormatter) ? this : null;
        }

        public string Format(string format, object arg, IFormatProvider formatProvider) {
            if(arg is TimeSpan ts) {
                // Spans under 300 seconds print whole seconds, for example 125.7 s gives "125 sec"
                // and 7 s gives "07 sec".
                if(ts.TotalSeconds < 300) {
                    return $"{(int) ts.TotalSeconds:D2} sec";
                }

                if(ts.TotalMinutes < 60) {
                    // For example, 754 s gives TotalMinutes 12.57, printed as "12:34 min".
                    return $"{(int) ts.TotalMinutes}:{ts.Seconds:D2} min";
                }

                if(ts.TotalHours < 24) {
                    return $"{(int) ts.TotalHours}:{ts.Minutes:D2} hod";
                }

                // For example, 1 day 3 h 5 min gives "1d 3:05 hod"; the hour is not padded.
                return $"{(int) ts.TotalDays}d {ts.Hours}:{ts.Minutes:D2} hod";
            }

            return HandleOtherFormats(format, arg);
        }

        string HandleOtherFormats(string format, object arg) {
            // IFormattable values use the current culture, and a null argument yields an empty
            // string.
            return arg is IFormattable ? ((IFormattable) arg).ToString(format, System.Globalization.CultureInfo.CurrentCulture) : arg?.ToString() ?? string.Empty;
        }
    }
}
