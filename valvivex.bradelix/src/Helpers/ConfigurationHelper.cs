using System;
using System.Configuration;
using System.Runtime.InteropServices;

namespace valvivex.bradelix.Helpers
{
	/// <summary>
	/// App.config helper class.
	/// </summary>
	[ComVisible(false)]
	internal static class ConfigurationHelper
	{

		/// <summary>
		/// A missing key gives defaultValue; an exception while reading gives null, not the
		/// default.
		/// </summary>
		public static string ReadString(string key, string defaultValue = null)
		{
			string retVal = null;

			try
			{
				retVal = ConfigurationManager.AppSettings[key] ?? defaultValue;
			}
			catch
			{
				retVal = null;
			}

			return retVal;
		}

		public static bool ReadBool(string key, bool defaultValue)
		{
			string v = ConfigurationManager.AppSettings[key];
			if (!v.IsNullOrEmpty())
			{
				// Only "1" or "true" in any letter case counts as true; any other value is false.
				if (v == "1") return true;
				else return string.Equals(v, bool.TrueString, StringComparison.OrdinalIgnoreCase);
			}

			return defaultValue;
		}

		internal static int ReadInt(string key, int defaultValue)
		{
			// A missing or non-numeric value gives defaultValue.
			return int.TryParse(ConfigurationManager.AppSettings[key], out int value) ? value : defaultValue;
		}
	}
}
