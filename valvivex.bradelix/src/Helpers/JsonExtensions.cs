using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace valvivex.bradelix.Helpers
{

	[ComVisible(false)]
	public static class JsonExtensions
	{
		public static JObject ToJObjectRaw(this string json)
		{
			// Dates stay as raw strings so their text format survives loading.
			using (JsonTextReader reader = new JsonTextReader(new StringReader(json))
			{
				DateParseHandling = DateParseHandling.None
			})
			{
				return JObject.Load(reader);
			}
		}

		public static JArray ToJArrayRaw(this string json)
		{
			using (JsonTextReader reader = new JsonTextReader(new StringReader(json))
			{
				DateParseHandling = DateParseHandling.None
			})
			{
				return JArray.Load(reader);
			}
		}

		/// <summary>
		/// Turns the object into XML under rootName; the date handling keeps date strings from
		/// being reformatted.
		/// </summary>
		public static XDocument ToXDocumentRaw(this JObject value, string rootName, bool writeArrayAttribute = false)
		{
			XmlNodeConverter converter = new XmlNodeConverter
			{
				DeserializeRootElementName = rootName,
				WriteArrayAttribute = writeArrayAttribute
			};

			JsonSerializer serializer = new JsonSerializer
			{
				DateParseHandling = DateParseHandling.None
			};
			serializer.Converters.Add(converter);

			using (JTokenReader reader = new JTokenReader(value))
			{
				var result = serializer.Deserialize(reader, typeof(XDocument));
				return result as XDocument;
			}
		}

		public static string ToJsonValue(this string value, bool emptyAsNull = true, bool forceQuotes = false, bool convertToString = false)
		{
			// forceQuotes and convertToString keep the text as a string value, empty included.
			if (emptyAsNull && !forceQuotes && !convertToString)
			{
				// Empty strings become null so they are written as JSON null.
				return value.IsNotNullOrEmpty() ? $"{value}" : null;
			}
			else {
				return value;
			}
		}

		public static DateTime? ToDateTime(this JToken value, DateTime? defaultValue = default)
		{
			return value.ToString().TryToDateTime(defaultValue);
		}

		public static int? ToInt(this JToken value, int? defaultValue = default)
		{
			return value.ToString().ToInt(defaultValue);
		}

		/// <summary>
		/// A bare array is wrapped under rootNameWhenNeeded, e.g. "[1]" with "items" becomes {
		/// "items" : [1] }. Without a root name, or on other non-JSON text, an empty object is
		/// returned.
		/// </summary>
		public static JObject ToJson(this string value, string rootNameWhenNeeded = null)
		{
			var jObjNew = new JObject();
			if (value.IsNullOrEmpty()) return jObjNew;

			if (value.StartsWith("[") && value.EndsWith("]") && rootNameWhenNeeded.IsNotNullOrEmpty())
				value = "{ \"" + rootNameWhenNeeded + "\" : " + value + " }";

			// Only the first and last characters are checked, so malformed text can still throw in
			// the parser.
			if (!value.IsJson() || value.IsJsonArray()) return jObjNew;
			return value.ToJObjectRaw();
		}

		/// <summary>
		/// A cheap shape check that does not parse; surrounding whitespace makes it false.
		/// </summary>
		public static bool IsJson(this string value)
		{
			if (value.IsNullOrEmpty()) return false;
			return (value.StartsWith("{") && value.EndsWith("}")) || (value.StartsWith("[") && value.EndsWith("]"));
		}

		public static bool IsJsonArray(this string value)
		{
			if (value.IsNullOrEmpty()) return false;
			return value.StartsWith("[") && value.EndsWith("]");
		}

		public static JObject XmlToJson(this string s)
		{
			JObject result = null;
			try
			{
				// Any parse failure yields null rather than an exception.
				if (!s.IsXml()) return result;
				var doc = new XmlDocument();
				doc.LoadXml(s);
				result = JsonConvert.SerializeXmlNode(doc).ToJObjectRaw();
			}
			catch
			{
				return result;
			}

			return result;
		}

		public static bool ContentIsJson(this byte[] bytes, out string content)
		{
			if (bytes == null || bytes.Length == 0)
			{
				content = null;
				return false;
			}
			content = Encoding.UTF8.GetString(bytes);
			return content.IsJson();
		}
		public static bool ContentIsJson(this MemoryStream value)
		{
			if (value == null || value.Length == 0) return false;

			// The caller's position is restored so the stream can be read again afterwards.
			var originPos = value.Position;
			value.Position = 0;

			string jsonText;
			using (var reader = new StreamReader(value, Encoding.UTF8, true, 1024, leaveOpen: true))
			{
				jsonText = reader.ReadToEnd();
			}

			value.Position = originPos;
			try
			{
				jsonText = jsonText.Trim();
				if (jsonText.IsJson())
				{
					// Parsing confirms the content really is JSON beyond the bracket check.
					JToken.Parse(jsonText);
					return true;
				}
			}
			catch
			{
				return false;
			}
			return false;
		}


		public static string JsonTextNormalize(this string value)
		{
			// A "$" right before a quoted key becomes "_" and "$." prefixes are removed; then
			// array indexes like "[3]" that are not a JSON array become "_".
			var rawString = System.Text.RegularExpressions.Regex.Replace(value, @"\$(?=\w*"":)", "_").Replace("$.", "");
			return System.Text.RegularExpressions.Regex.Replace(rawString, @"(?<![\s:,\[])\[\d+\]", "_");
		}

	}






}
