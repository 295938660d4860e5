/*
 * Offers JSON helpers: a recursive copy with lower-cased property names, a cheap shape check used
 * before parsing, and conditional additions to a JObject.
 */
using System;
using System.Diagnostics;
using Newtonsoft.Json.Linq;

namespace VALVIVEX.Tools.Helpers
{
    static class JsonHelper
    {
        internal static BooleanSwitch ssIntf = new BooleanSwitch(typeof(JsonHelper).Name.ToLowerInvariant(), $"Protokoluje rozhraní {typeof(JsonHelper)}", "1");
        public static JObject PropertyNamesToLower(JObject jsonObject)
        {
            JObject result = new JObject();
            try
            {
                // Each property has exactly one child, its value, so the inner loop adds each name
                // once. Nested objects are recursed into, while arrays are copied as they are,
                // with the names inside them unchanged.
                foreach (JProperty property in jsonObject.Properties())
                {
                    foreach (var child in property.Children())
                    {
                        if (child is JObject o)
                        {
                            result.Add(property.Name.ToLower(), PropertyNamesToLower(o));
                        }
                        else
                        {
                            result.Add(new JProperty(property.Name.ToLower(), property.Value));
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Trace.WriteIf(ssIntf.Enabled, $"[valvivex.tools.{ssIntf.DisplayName}]|{DateTime.Now:o}|*JsonHelper.PropertyNamesToLower|{e}");
                // For example, names "Id" and "ID" both become "id", so Add throws, and the
                // original object is returned with none of its names lowered.
                result = jsonObject;
            }
            return result;
        }

        public static bool IsJson(this string value)
        {
            // Only the first and last characters are checked, without trimming, so " {}" counts as
            // not JSON.
            return !StringHelpers.IsNullOrEmpty(value) && ((value.StartsWith("{") && value.EndsWith("}")) || (value.StartsWith("[") && value.EndsWith("]")));
        }

        public static JObject TryParse(this string value)
        {
            try
            {
                // "[1]" passes IsJson, but JObject.Parse rejects arrays, so the catch returns
                // null.
                return IsJson(value) ? JObject.Parse(value) : null;
            }
            catch
            {
                return null;
            }
        }

        public static void AddIf(this JObject json, bool condition, object content)
        {
            if (condition)
                json.Add(content);
        }

        public static void AddIf(this JObject json, bool condition, string propertyName, object value)
        {
            // The value is stored as its string form, so it must not be null whenever the
            // condition is true.
            if (condition)
                json.Add(propertyName, value.ToString());
        }
    }
}
