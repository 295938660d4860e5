using System;
using System.Globalization;
using System.Xml;
using System.Xml.Linq;
using Newtonsoft.Json.Linq;
using valvivex.Tools;

namespace valvivex.isin.Tools
{
    /// <summary>
    /// Checks and conversions the isin services share on strings, XML nodes and streams.
    /// </summary>
    public static class Helper
    {
        public static bool IsNullOrEmpty(this string value) => string.IsNullOrEmpty(value);

        public static bool IsNotNullOrEmpty(this string value) => !string.IsNullOrEmpty(value);

        /// <summary>The number in value; defaultValue when it is missing or not an integer.</summary>
        public static int? ToInt(this string value, int? defaultValue = null)
        {
            return int.TryParse(value?.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out var result) ? result : defaultValue;
        }

        public static int? ToInt(this XmlNode node) => node?.InnerText.ToInt();

        /// <summary>Reads a number written with a decimal point or comma; 0 when there is none.</summary>
        public static double ToDouble(this string value)
        {
            if (string.IsNullOrWhiteSpace(value)) return 0;
            return double.TryParse(value.Trim().Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out var result) ? result : 0;
        }

        /// <summary>An ISO date or date-time; null when value is empty or no date.</summary>
        public static DateTime? ToDateTime(this string value)
        {
            if (string.IsNullOrWhiteSpace(value)) return null;
            try
            {
                return XmlConvert.ToDateTime(value.Trim(), XmlDateTimeSerializationMode.RoundtripKind);
            }
            catch (FormatException)
            {
                return DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.None, out var date) ? date : (DateTime?)null;
            }
        }

        public static DateTime? ToDateTime(this XmlNode node) => node?.InnerText.ToDateTime();

        /// <summary>True when value is bracketed as a JSON object or array; false for null.</summary>
        public static bool IsJson(string value) => value != null && JsonTool.IsJson(value.Trim());

        /// <summary>The JSON object in value; an empty object when value holds none (an array is put under "items").</summary>
        public static JObject ToJson(this string value)
        {
            if (!IsJson(value)) return new JObject();
            try
            {
                var token = JToken.Parse(value);
                return token as JObject ?? new JObject { ["items"] = token };
            }
            catch (Newtonsoft.Json.JsonException)
            {
                return new JObject();
            }
        }

        /// <summary>Appends name=value to the query of url; an empty value adds nothing.</summary>
        public static string AddQuery(this string url, string name, string value) => UrlHelper.AddQuery(url, name, value);

        /// <summary>Adds an element with the value under the root; a null value adds nothing.</summary>
        public static XElement AddElement(this XDocument document, string name, object value)
        {
            if (value == null) return null;
            var element = new XElement(name, value);
            document.Root.Add(element);
            return element;
        }

        public static XmlDocument ToXmlDocument(this XDocument document)
        {
            var result = new XmlDocument { XmlResolver = null };
            using (var reader = document.CreateReader())
                result.Load(reader);
            return result;
        }
    }
}
