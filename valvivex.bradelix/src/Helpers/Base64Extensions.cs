using System;
using System.Runtime.InteropServices;
using System.Text;

namespace valvivex.bradelix.Helpers
{
	[ComVisible(false)]
	public static class Base64Extensions
	{
		public static string ToBase64(this string text)
		{
			string result = null;
			// Null or empty input returns null, not an empty string.
			if (text.IsNullOrEmpty()) return result;
			byte[] bytes = Encoding.UTF8.GetBytes(text);
			result = Convert.ToBase64String(bytes);
			return result;
		}

		public static string FromBase64(this string value)
		{
			var data = Convert.FromBase64String(value);
			return Encoding.UTF8.GetString(data);
		}

		/// <summary>
		/// Produces the URL-safe alphabet without padding; e.g. a 1-byte input gives 2 characters
		/// instead of "xx==".
		/// </summary>
		public static string ToBase64Url(this byte[] input)
		{
			return Convert.ToBase64String(input)
				.TrimEnd('=') // Optional padding
				.Replace('+', '-')
				.Replace('/', '_');
		}
	}
}
