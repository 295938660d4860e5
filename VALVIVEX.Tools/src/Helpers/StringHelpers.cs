using System.Globalization;
using System.Text;
using System.Xml;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace VALVIVEX.Tools.Helpers
{
    /// <summary>
    /// String tests and conversions used across the library (null/empty tests, diacritics, XML to JSON).
    /// </summary>
    public static class StringHelpers
    {
        public static bool IsNullOrEmpty(this string value)
        {
            return string.IsNullOrEmpty(value);
        }

        public static bool IsNotNullOrEmpty(this string value)
        {
            return !string.IsNullOrEmpty(value);
        }

        /// <summary>
        /// The text with its accents removed ("Počítač" gives "Pocitac").
        /// </summary>
        public static string WithoutDiacritics(string value)
        {
            if (string.IsNullOrEmpty(value))
                return value;
            var sb = new StringBuilder(value.Length);
            foreach (char c in value.Normalize(NormalizationForm.FormD))
            {
                if (CharUnicodeInfo.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark)
                    sb.Append(c);
            }
            return sb.ToString().Normalize(NormalizationForm.FormC);
        }

        /// <summary>
        /// An XML text as a JSON object: the root element becomes the object's single property.
        /// </summary>
        public static JObject XmlToJson(this string xml)
        {
            var doc = new XmlDocument();
            doc.LoadXml(xml);
            return doc.XmlToJson();
        }

        public static JObject XmlToJson(this XmlDocument xml)
        {
            return JObject.Parse(JsonConvert.SerializeXmlNode(xml.DocumentElement));
        }

        /// <summary>
        /// The index-th piece (1-based) of the text split at the delimiter, or an empty string.
        /// </summary>
        public static string Piece(this string value, char delimiter, int index)
        {
            if (value == null || index < 1)
                return string.Empty;
            var pieces = value.Split(delimiter);
            return index <= pieces.Length ? pieces[index - 1] : string.Empty;
        }
    }
}
