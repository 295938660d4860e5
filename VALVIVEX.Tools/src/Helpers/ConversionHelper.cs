using System;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace VALVIVEX.Tools.Helpers
{
    /// <summary>
    /// Conversions of settings values between text and the types the callers keep (numbers, flags, dates,
    /// window states, geometry, JSON and XML). Text forms use the invariant culture.
    /// </summary>
    public static class ConversionHelper
    {
        public static void Between(ref int value, int minValue, int maxValue)
        {
            MinValue(ref value, minValue);
            MaxValue(ref value, maxValue);
        }

        public static void MaxValue(ref int value, int maxValue)
        {
            if (value > maxValue) value = maxValue;
        }

        public static void MinValue(ref int value, int minValue)
        {
            if (value < minValue) value = minValue;
        }

        /// <summary>
        /// "1", "true", "yes", "ano" (any case) are true; anything else is false.
        /// </summary>
        public static bool ToBoolean(string value)
        {
            var v = value?.Trim().ToLowerInvariant();
            return v == "1" || v == "true" || v == "yes" || v == "ano";
        }

        /// <summary>
        /// The flag the text names, or the default when it is empty or names none.
        /// </summary>
        public static bool ToBool(this string value, bool defaultVal = false)
        {
            var v = value?.Trim().ToLowerInvariant();
            if (v == "1" || v == "true" || v == "yes" || v == "ano") return true;
            if (v == "0" || v == "false" || v == "no" || v == "ne") return false;
            return defaultVal;
        }

        public static int ToInt(this string value, int defaultVal = 0)
        {
            return int.TryParse(value?.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out int result) ? result : defaultVal;
        }

        public static int ToInt32(string value)
        {
            return ToInt(value, 0);
        }

        /// <summary>
        /// The date written in the given format, or null when the text does not hold one.
        /// </summary>
        public static DateTime? ToDateTime(this string value, string format)
        {
            return DateTime.TryParseExact(value?.Trim(), format, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime result) ? result : (DateTime?)null;
        }

        public static float ToSingle(string value)
        {
            return float.TryParse(value?.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out float result) ? result : 0f;
        }

        public static FormWindowState ToFormWindowState(string value)
        {
            return Enum.TryParse(value?.Trim(), true, out FormWindowState result) ? result : FormWindowState.Normal;
        }

        private static float[] Numbers(string value, int count)
        {
            var parts = (value ?? string.Empty).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            var numbers = new float[count];
            for (int i = 0; i < count && i < parts.Length; i++)
                numbers[i] = ToSingle(parts[i]);
            return numbers;
        }

        /// <summary>Text "x;y".</summary>
        public static Point ToPoint(string value)
        {
            var n = Numbers(value, 2);
            return new Point((int)n[0], (int)n[1]);
        }

        /// <summary>Text "x;y;width;height".</summary>
        public static Rectangle ToRectangle(string value)
        {
            var n = Numbers(value, 4);
            return new Rectangle((int)n[0], (int)n[1], (int)n[2], (int)n[3]);
        }

        /// <summary>Text "width;height".</summary>
        public static SizeF ToSizeF(string value)
        {
            var n = Numbers(value, 2);
            return new SizeF(n[0], n[1]);
        }

        public static string ToString(bool value) => value ? "1" : "0";
        public static string ToString(float value) => value.ToString(CultureInfo.InvariantCulture);
        public static string ToString(int value) => value.ToString(CultureInfo.InvariantCulture);
        public static string ToString(FormWindowState windowState) => windowState.ToString();
        public static string ToString(Point value) => string.Join(";", ToString(value.X), ToString(value.Y));
        public static string ToString(Rectangle value) => string.Join(";", ToString(value.X), ToString(value.Y), ToString(value.Width), ToString(value.Height));
        public static string ToString(SizeF value) => string.Join(";", ToString(value.Width), ToString(value.Height));

        /// <summary>
        /// The JSON object the text holds, or null when it is empty.
        /// </summary>
        public static JObject ToJson(this string jsonString)
        {
            return string.IsNullOrWhiteSpace(jsonString) ? null : JObject.Parse(jsonString);
        }

        /// <summary>
        /// The JSON object an XML or JSON stream holds.
        /// </summary>
        public static JObject ToJson(this System.IO.Stream stream)
        {
            using (var reader = new System.IO.StreamReader(stream))
            {
                var text = reader.ReadToEnd().Trim();
                return text.StartsWith("<") ? text.XmlToJson() : text.ToJson();
            }
        }

        public static JArray ToJsonArray(string jsonString)
        {
            return string.IsNullOrWhiteSpace(jsonString) ? null : JArray.Parse(jsonString);
        }

        /// <summary>
        /// The JSON object as an XML document under the given root element.
        /// </summary>
        public static XmlDocument JsonToXml(this JObject json, string rootname)
        {
            return JsonConvert.DeserializeXmlNode((json ?? new JObject()).ToString(Newtonsoft.Json.Formatting.None), rootname);
        }

        /// <summary>
        /// A copy of the object whose property names, at every depth, are in lower case.
        /// </summary>
        public static JObject PropertyNamesToLower(this JObject json)
        {
            return (JObject)Lower(json);
        }

        private static JToken Lower(JToken token)
        {
            switch (token)
            {
                case JObject o:
                    return new JObject(o.Properties().Select(p => new JProperty(p.Name.ToLowerInvariant(), Lower(p.Value))));
                case JArray a:
                    return new JArray(a.Select(Lower));
                default:
                    return token?.DeepClone();
            }
        }

        public static XDocument ToXDocument(string xmlString)
        {
            return XDocument.Parse(xmlString);
        }

        public static XmlDocument ToXml(string xmlString)
        {
            var doc = new XmlDocument();
            doc.LoadXml(xmlString);
            return doc;
        }
    }
}
