using System;
using System.Configuration;
using System.Runtime.InteropServices;

namespace valvivex.isin.logger
{
	internal class ConfigHelper
	{
		public static string LoadString(string key, string defaultValue = null)
		{
			string v = null;
			try
			{
				// A missing key yields the default, but a configuration read error yields null
				// even when a default was given.
				v = ConfigurationManager.AppSettings[key] ?? defaultValue;
			}
			catch { v = null; }

			return v;
		}

	}// class ConfigHelper

	[ComVisible(false)]
	public static class LoggerEx
	{
		public static bool TryParseBool(this string value, out bool stav)
		{
			stav = false;
			if (!string.IsNullOrEmpty(value))
			{
				// Accepts "1", "-1" or "true" in any case; anything else gives false. The return
				// value is the parsed flag, not parse success.
				stav = value == "1" || value == "-1" || value.ToLower() == true.ToString().ToLower();
			}
			return stav;
		}

		public static bool TryParseInt(this string value, out int stav)
		{
			// On empty input the out value stays int.MinValue; otherwise TryParse sets it,
			// including 0 on failure.
			stav = int.MinValue;
			if (string.IsNullOrEmpty(value)) return false;

			return int.TryParse(value, out stav);
		}


		public static bool TryParseString(this string value, out string returnString)
		{
			returnString = (!string.IsNullOrEmpty(value)) ? value : null;
			return returnString != null;
		}


		/// <summary>
		/// datum, před kterým byla operace zahájena (pokud je zadáno, tak přepočítá Duration)
		/// </summary>
		/// <param name="value"></param>
		/// <param name="fromTime">datum, před kterým byla operace zahájena (pokud je zadáno, tak přepočítá Duration)</param>
		/// <returns></returns>
		public static TimeSpan Duration(this DateTime value, DateTime? fromTime)
		{
			// Without a start time the duration is zero rather than time since some default date.
			if (fromTime.HasValue)
				return value - fromTime.Value;

			return TimeSpan.Zero;
		}

		public static LoggerParams[] Add(this LoggerParams[] pars, string name, object o)
		{
			// Null values are skipped and the same array is returned; otherwise a new array one
			// longer is built, e.g. 3 entries become 4 with the new one last.
			if (o == null) return pars;

			LoggerParams[] ret = new LoggerParams[pars.Length + 1];
			pars.CopyTo(ret, 0);
			ret.SetValue(new LoggerParams(name, o), ret.Length - 1);
			return ret;
		}


	}//end: class LoggerEx
}
