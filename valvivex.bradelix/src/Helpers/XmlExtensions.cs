using Newtonsoft.Json.Linq;
using System;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Xml;
using System.Xml.Linq;

namespace valvivex.bradelix.Helpers
{
	[ComVisible(false)]
	public static class XmlExtensions
	{
		public static int? ToInt(this XmlNode value, int? defaultValue = default)
		{
			return (value?.InnerText).ToInt(defaultValue);
		}

		public static DateTime? ToDateTime(this XmlNode value)
		{
			return (value?.InnerText).TryToDateTime();
		}

		public static void AddElement(this XDocument xmlDoc, string key, string value)
		{
			// Null or empty values add no element; the document must have a root.
			if (value.IsNullOrEmpty()) return;
			xmlDoc.Root.Add(new XElement(key, value));
		}

		/// <summary>
		/// Only the trimmed first and last characters are checked; no parsing is done.
		/// </summary>
		public static bool IsXml(this string value)
		{
			if (value.IsNullOrEmpty()) return false;
			value = value.Trim();
			return value.StartsWith("<") && value.EndsWith(">");
		}

		/// <summary>
		/// Only the two angle-bracket entities are decoded; other entities are left as they are.
		/// </summary>
		public static string UnescapeXml(this string value)
		{
			return value
					.Replace("&lt;", "<")
					.Replace("&gt;", ">");
		}
	}
}
