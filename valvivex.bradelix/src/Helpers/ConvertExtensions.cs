using System;
using System.Globalization;
using valvivex.bradelix.logger;

namespace valvivex.bradelix.Helpers
{
	/// <summary>
	/// Conversions of the text values that the XML requests carry (dates, numbers, flags).
	/// </summary>
	public static class ConvertExtensions
	{
		private static readonly string[] DateFormats = { "yyyy-MM-ddTHH:mm:ss.fffK", "yyyy-MM-ddTHH:mm:ssK", "yyyy-MM-ddTHH:mm:ss", "yyyy-MM-dd", "d.M.yyyy H:mm:ss", "d.M.yyyy H:mm", "d.M.yyyy" };

		public static DateTime? TryToDateTime(this string value, DateTime? defaultValue = null)
		{
			if (value.IsNullOrEmpty()) return defaultValue;
			if (DateTime.TryParseExact(value.Trim(), DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var exact)) return exact;
			return DateTime.TryParse(value.Trim(), CultureInfo.InvariantCulture, DateTimeStyles.None, out var parsed) ? parsed : defaultValue;
		}

		public static int? ToInt(this string value, int? defaultValue = null)
		{
			return int.TryParse(value?.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out var result) ? result : defaultValue;
		}

		public static double? ToDouble(this string value, double? defaultValue = null)
		{
			return double.TryParse(value?.Trim().Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out var result) ? result : defaultValue;
		}

		/// <summary>
		/// True for "true", "1", "ano", "a", "yes", "y" (any case); anything else is false.
		/// </summary>
		public static bool ToBool(this string value)
		{
			switch (value?.Trim().ToLowerInvariant())
			{
				case "true": case "1": case "ano": case "a": case "yes": case "y": return true;
				default: return false;
			}
		}

		public static string RemoveNewLine(this string value)
		{
			return value?.Replace("\r", "").Replace("\n", "");
		}

		/// <summary>
		/// Logger parameter with this text as its name.
		/// </summary>
		public static LoggerParams AsParam(this string name, object value)
		{
			return new LoggerParams(name, value);
		}
	}

	public static partial class Helper
	{
		public static bool IsNullOrEmpty(string value) => string.IsNullOrEmpty(value);

		public static bool IsNotNullOrEmpty(string value) => !string.IsNullOrEmpty(value);

		public static string ToJsonValue(string value, bool emptyAsNull = true) => value.ToJsonValue(emptyAsNull);

		public static bool ToBool(string value) => value.ToBool();

		public static int? ToInt(string value, int? defaultValue = null) => value.ToInt(defaultValue);

		public static DateTime? TryToDateTime(string value, DateTime? defaultValue = null) => value.TryToDateTime(defaultValue);

		public static string ToPascalCase(string input, bool removeSpaces) => input.ToPascalCase(removeSpaces);
	}
}
