using System;
using System.IO;
using System.Runtime.InteropServices;

namespace valvivex.bradelix.Helpers
{
	/// <summary>
	/// Utility helper functions.
	/// </summary>
	[ComVisible(false)]
	public static partial class Helper
	{
		public static string SanitizePath(this string path)
		{
			if (string.IsNullOrWhiteSpace(path))
				return null;

			// Surrounding quotes are stripped, as in pasted paths like "C:\dir".
			path = path.Trim().Trim('"').Trim();
			if (String.IsNullOrEmpty(path))
				return null;

			// Invalid characters are removed, not rejected, so the result can be a different path;
			// only path characters are checked, not file-name characters.
			foreach (var invalidPathChar in Path.GetInvalidPathChars())
			{
				path = path.Replace(invalidPathChar.ToString(), String.Empty);
			}

			return String.IsNullOrEmpty(path) ? null : path;
		}

		/// <summary>
		/// Both bounds are inclusive, e.g. 5.Between(1, 5) is true.
		/// </summary>
		public static bool Between<T>(this T value, T min, T max) where T : IComparable<T>
		{
			return value.CompareTo(min) >= 0
				&& value.CompareTo(max) <= 0;
		}
	}
}
