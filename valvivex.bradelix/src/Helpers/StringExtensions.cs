using System;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text;

namespace valvivex.bradelix.Helpers
{
	[ComVisible(false)]
	public static class StringExtensions
	{
		public static bool IsNullOrEmpty(this string value)
		{
			return String.IsNullOrEmpty(value);
		}

		public static bool IsNotNullOrEmpty(this string value)
		{
			return !String.IsNullOrEmpty(value);
		}

		public static string WithoutDiacritics(this string value)
		{
			StringBuilder formatted = new StringBuilder();
			// Decomposing first separates accents into combining marks, so "é" becomes "e" once
			// the marks are dropped.
			value = value.Normalize(NormalizationForm.FormD);
			for (int i = 0; i < value.Length; i++)
			{
				if (CharUnicodeInfo.GetUnicodeCategory(value[i]) != UnicodeCategory.NonSpacingMark)
				{
					formatted.Append(value[i]);
				}
			}
			return formatted.ToString();
		}

		/// <summary>
		/// A format error returns the template unchanged instead of throwing; null or empty returns
		/// an empty string.
		/// </summary>
		public static string Format(this string value, params object[] args)
		{
			if (IsNullOrEmpty(value))
				return string.Empty;
			try
			{
				return string.Format(value, args);
			}
			catch
			{
				return value;
			}
		}

		public static string Format(this string value, IFormatProvider provider, params object[] args)
		{
			if (IsNullOrEmpty(value))
				return string.Empty;
			try
			{
				return string.Format(provider, value, args);
			}
			catch
			{
				return value;
			}
		}

		/// <summary>
		/// Splitting on space, underscore and dash drops the separators, e.g. "first_name" gives
		/// "FirstName".
		/// </summary>
		public static string ToPascalCase(this string input, bool removeSpaces = false)
		{
			if (String.IsNullOrEmpty(input))
				return input;

			char[] delimiters = new[] { ' ', '_', '-' };
			string[] tokens = input.Split(delimiters, StringSplitOptions.RemoveEmptyEntries);

			var sb = new StringBuilder();
			foreach (string token in tokens)
			{
				string t = CultureInfo.CurrentCulture.TextInfo.ToTitleCase(token.ToLower());
				sb.Append(t);
			}
			return removeSpaces ? sb.ToString().Replace(" ", "") : sb.ToString();
		}

	}

}
