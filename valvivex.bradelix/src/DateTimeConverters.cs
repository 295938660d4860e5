/*
 * Json.NET ISO date converters, each fixed to one text format: DateConverter uses a year-month-day
 * date, and TimeConverter uses a time of day with milliseconds and a literal Z.
 */
namespace valvivex.bradelix
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class DateConverter : Newtonsoft.Json.Converters.IsoDateTimeConverter
    {
        public DateConverter() : base()
        {
            base.DateTimeFormat = "yyyy-MM-dd";
        }
    }
    [System.Runtime.InteropServices.ComVisible(false)]
    public class TimeConverter : Newtonsoft.Json.Converters.IsoDateTimeConverter
    {
        public TimeConverter() : base()
        {
            base.DateTimeFormat = "HH:mm:ss.fffZ";
        }
    }
}
