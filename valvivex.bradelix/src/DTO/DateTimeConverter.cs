using System;
using System.Runtime.InteropServices;
using Newtonsoft.Json;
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
            // Writes milliseconds and a literal "Z"; only a local time (e.g. the request date) is
            // converted to UTC first, a date given without a zone is written as given.
            DateTimeFormat = "yyyy-MM-ddTHH:mm:ss.fffZ";
        }

        /// <inheritdoc />
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            base.WriteJson(writer, value is DateTime d && d.Kind == DateTimeKind.Local ? d.ToUniversalTime() : value, serializer);
        }
    }
}
