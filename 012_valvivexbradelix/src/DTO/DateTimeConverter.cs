using System.Runtime.InteropServices;
using Newtonsoft.Json.Converters;

namespace valvivex.bradelix.DTO
{
    /// <inheritdoc />
    [ComVisibleAttribute(false)]
    public class DateTimeConverter : IsoDateTimeConverter
    {
        /// <inheritdoc />
        public DateTimeConverter()
        {
            // Writes milliseconds and a literal "Z" without converting the value to UTC.
            DateTimeFormat = "yyyy-MM-ddTHH:mm:ss.fffZ";
        }
    }
}
