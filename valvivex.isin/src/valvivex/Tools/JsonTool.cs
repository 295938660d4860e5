/*
 * Extension helpers around Newtonsoft JSON: read a value by JSONPath into a string, DateTime or
 * int, convert between JSON and XML, and serialize a JObject or JArray to a byte array. Every
 * value lookup goes through SelectSingleToken, which turns a path error into null, so the
 * SelectValue overloads report both "not found" and "bad path" as false. JsonToXml cleans the JSON
 * text, converts it and returns an error XML instead of throwing. XmlToJson does the reverse and
 * reports failure as an object with an internalError property. The class holds no state, so the
 * calls need no order.
 */
using System;
using System.Runtime.InteropServices;
using System.Globalization;
using System.Xml;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using System.Linq;
using valvivex.isin;
using valvivex.isin.Tools;
using valvivex.isin.logger;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using valvivex.isin.Tools.XmlAdaptor;

namespace valvivex.Tools
{
    [ComVisible(false)]
    [Guid("970A4B0D-D6CF-43AD-B1D2-1AD60565A0F5")]
    [ClassInterface(ClassInterfaceType.None)]
    public static class JsonTool
    {
        /// <summary>
        /// A null json gives null through the ?. operator, and SelectToken can throw on a malformed
        /// path or on a path matching several tokens; the catch maps both to null, so callers only
        /// ever see "not found".
        /// </summary>
        private static JToken SelectSingleToken(this JObject json, string path)
        {
            try
            {
                return json?.SelectToken(path);
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// Metoda, která vybere hodnotu z JSONu
        /// </summary>
        /// <param name="json">Zdrojový JSON</param>
        /// <param name="path">Cesta k hodnotě (JSONPath)</param>
        /// <param name="value">Vybraná hodnota</param>
        /// <returns>Vrací true, pokud byla hodnota nalezena, jinak false</returns>
        public static bool SelectValue(this JObject json, string path, out string value)
        {
            bool result = true;
            value = "";
            JToken token = null;
            try
            {
                token = SelectSingleToken(json, path);
                if (token != null)
                {
                    // The explicit cast throws for an object or array token; the catch below then
                    // returns false and value stays "". A JSON null converts to a null string
                    // while result stays true.
                    value = (string)token;
                }
                else
                {
                    result = false;
                }
            }
            catch
            {
                result = false;
            }
            finally
            {
                token = null;
            }

            return result;
        }
        public static bool SelectValue(this JObject json, string path, out DateTime value)
        {
            bool result = true;
            // value keeps this default whenever the path is missing or the text cannot be parsed,
            // so callers must check the returned bool instead of the value.
            value = DateTime.Parse("1.1.1900");
            JToken token = null;
            try
            {
                token = SelectSingleToken(json, path);
                if (token != null)
                {
                    // The token text is parsed with Czech culture rules, so a numeric date is read
                    // in day, month, year order whatever the thread culture is.
                    value = DateTime.Parse(token.ToString(), CultureInfo.CreateSpecificCulture("cs-CZ"));
                }
                else
                {
                    result = false;
                }
            }
            catch
            {
                result = false;
            }
            finally
            {
                token = null;
            }

            return result;
        }
        public static bool SelectValue(this JObject json, string path, out int value)
        {
            value = 0;
            string tmp;
            // The && short-circuits, so a missing path returns false with value 0. "42" gives true
            // and 42, while "4.2" fails int.TryParse, which sets value to 0 and returns false.
            return SelectValue(json, path, out tmp) && int.TryParse(tmp, out value);
        }
        public static JToken SelectNode(this JObject json, string path)
        {
            return SelectSingleToken(json, path);
        }
        public static JToken SelectNode(string json, string path)
        {
            try
            {
                // Malformed text, or text whose top level is an array, makes JObject.Parse throw,
                // and the catch returns null.
                return SelectSingleToken(JObject.Parse(json), path);
            }
            catch
            {
                return null;
            }
            finally
            {
            }
        }

        /// <summary>
        /// Převod JSONu na XML [Deprecated: JsonToXml]
        /// </summary>
        /// <param name="json">Převáděný Json</param>
        /// <returns>XMLDocument s převedeným JSONem</returns>
        public static XmlDocument JsonToXmlDoc(this JObject json, string rootElement = "")
        {
            // A null json becomes a null string, and JsonToXml returns null for it without
            // converting anything.
            return JsonToXmlDoc(json?.ToString(), rootElement);
        }
        /// <summary>
        /// Převod JSONu na XML [Deprecated: JsonToXml]
        /// </summary>
        /// <param name="json">Převáděný json</param>
        /// <returns>XMLDocument s převedeným JSONem</returns>
        public static XmlDocument JsonToXmlDoc(string json, string rootElement)
        {
            return JsonToXml(json, rootElement);
        }
        public static Xml JsonToXml(string json, string rootElement)
        {
            Logger.Method(new LoggerParams[2] { new LoggerParams("json", json), new LoggerParams("rootElement", rootElement) });
            Xml result = null;
            // Null or empty input returns null, not an error document.
            if (string.IsNullOrEmpty(json))
            {
                return result;
            }
            try
            {
                // Every "$." in the text is removed, in keys and values alike, so a key "$.name"
                // becomes the element name. The result is then wrapped under rootElement.
                XDocument xml = JsonConvert.DeserializeXNode(json.Replace("$.", ""), rootElement);
                // XElement.Value joins all descendant text, so an element whose children are all
                // empty, or one that carries only attributes, is removed as well.
                xml.Root.Descendants().Where(delegate (XElement e) { return string.IsNullOrEmpty(e.Value); }).Remove();
                result = new Xml(xml.Root.ToString());
            }
            catch (Exception ex)
            {
                // On failure the caller gets the XML built by ExceptionWriter instead of an
                // exception, so a non-null result does not by itself mean the conversion
                // succeeded.
                using (ExceptionWriter ew = new ExceptionWriter(ex))
                    result = ew.ToXml();
            }
            return result;
        }
        /// <summary>
        /// Převod XML na JSON [Deprecated: MessageTool.XmlToJson]
        /// </summary>
        /// <param name="xml">XML řetězec, správně formátovaný</param>
        /// <returns>Json do string</returns>
        public static string XmlToJsonStr(this string xml)
        {
            Logger.Method(new LoggerParams("xml", xml));
            XmlDocument xmlDoc = new XmlDocument();
            // LoadXml throws on malformed XML, and nothing here catches that exception.
            xmlDoc.LoadXml(xml);
            return XmlToJsonStr(xmlDoc);
        }
        /// <summary>
        /// Převod XML na JSON [Deprecated: MessageTool.XmlToJson]
        /// </summary>
        /// <param name="xml">XMLDokument s XMLem</param>
        /// <returns>Json do string</returns>
        public static string XmlToJsonStr(this XmlDocument xml)
        {
            Logger.Method(new LoggerParams("xml", xml?.OuterXml));
            // SerializeXmlNode keeps the root element as the single top-level property, so
            // <data><a>1</a></data> becomes {"data":{"a":"1"}}.
            return JsonConvert.SerializeXmlNode(xml);
        }
        /// <summary>
        /// Metoda pro konverzi XML na JSON
        /// </summary>
        /// <param name="xml">XML</param>
        /// <param name="removeRoot">true pokud se má odstranit kořenový element, jinak false</param>
        /// <returns>Vrací konvertovaný JSON</returns>
        public static JObject XmlToJson(string xml, bool removeRoot = false)
        {
            Logger.Method(new LoggerParams("xml", xml));
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(xml);
            JObject result = null;
            if (removeRoot)
            {
                // removeRoot expects a root element named data. The content under that root
                // becomes the result, so the example above yields {"a":"1"}.
                result = JObject.Parse(XmlToJson(xmlDoc).SelectToken("data").ToString());
            }
            else
            {
                result = XmlToJson(xmlDoc);
            }
            return result;
        }
        /// <summary>
        /// Metoda pro konverzi XML na JSON
        /// </summary>
        /// <param name="xml">XMLDocument</param>
        /// <returns>Vrací konvertovaný JSON</returns>
        /// <remarks>Pokud při serializaci dojde k chybě, vrací se JSON s textem zachycené výjimky</remarks>
        public static JObject XmlToJson(this XmlDocument xml)
        {
            Logger.Method(new LoggerParams("xml", xml?.OuterXml));

            try
            {
                return JObject.Parse(XmlToJsonStr(xml));
            }
            catch (Exception ex)
            {
                Logger.Exception(ex, false);
                // Errors are returned, not thrown. Callers must look for the internalError
                // property to tell a failure from a converted document.
                return new JObject(new JProperty("internalError", ex.Message));
            }
        }
        /// <summary>
        /// Zjistí, zda řetězec vypadá jako JSON objekt nebo pole
        /// </summary>
        public static bool IsJson(this string value)
        {
            // Only the first and last characters are checked, with no trimming or parsing. " {}"
            // with a leading space gives false, "{x}" gives true, and a null value throws
            // NullReferenceException.
            return (value.StartsWith("{") && value.EndsWith("}")) ||
                   (value.StartsWith("[") && value.EndsWith("]"));
        }

        /// <summary>
        /// Metoda pro konverzi z JSON do bajtového pole
        /// </summary>
        /// <param name="sendingJson">JSON</param>
        /// <returns>Vrací bajtové pole s převedeným JSONem</returns>
        public static byte[] ConvertJsonToData(this JObject sendingJson)
        {
            Logger.Method(new LoggerParams("sendingJson", sendingJson?.ToString()));
            byte[] result = null;
            JsonSerializer serializer = null;
            try
            {
                // Enums are written as their names, and Formatting.None makes the output compact,
                // with no whitespace.
                serializer = JsonSerializer.Create(new JsonSerializerSettings()
                {
                    Converters = new List<JsonConverter>() { new StringEnumConverter() },
                    Formatting = Newtonsoft.Json.Formatting.None
                });
                using (MemoryStream ms = new MemoryStream())
                {
                    // StreamWriter writes UTF-8 without a byte order mark by default. Disposing
                    // the JsonTextWriter and then the StreamWriter flushes every buffered byte
                    // into ms before ToArray reads it, which is why ToArray sits outside the inner
                    // usings. ToArray still works after the MemoryStream has been closed.
                    using (StreamWriter sw = new StreamWriter(ms))
                    {
                        using (JsonTextWriter jsonTextWriter = new JsonTextWriter(sw))
                        {
                            serializer.Serialize(jsonTextWriter, sendingJson);
                        }
                    }
                    result = ms.ToArray();
                }
            }
            catch (Exception e)
            {
                // The exception is logged and then rethrown unchanged, so the caller still sees
                // the original error.
                Logger.Exception(e, false);
                throw;
            }

            finally
            {
                serializer = null;
            }
            return result;
        }
        public static byte[] ConvertJsonToData(this JArray sendingJson)
        {
            Logger.Method(new LoggerParams("sendingJson", sendingJson?.ToString()));
            byte[] result = null;
            try
            {
                JsonSerializer serializer = JsonSerializer.Create(new JsonSerializerSettings()
                {
                    Converters = new List<JsonConverter>() { new StringEnumConverter() },
                    Formatting = Newtonsoft.Json.Formatting.Indented
                });
                using (MemoryStream ms = new MemoryStream())
                {
                    using (StreamWriter sw = new StreamWriter(ms))
                    {
                        using (JsonTextWriter jsonTextWriter = new JsonTextWriter(sw))
                        {
                            serializer.Serialize(jsonTextWriter, sendingJson);
                        }
                    }
                    result = ms.ToArray();
                }
            }
            catch
            {
                throw;
            }

            return result;
        }
    }
}
