/*
 * Static helpers that read typed values from a JObject by JSONPath and convert between JSON, XML
 * and UTF-8 bytes. The SelectValue overloads never throw: they report success as a bool and leave
 * a default in the out value. The int overload goes through the string overload. The XML
 * converters log failures and return a document or object carrying an internalError entry instead
 * of throwing. The byte converters log and return null when serialization fails.
 */
using valvivex.nia.logger;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using System;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Xml;

namespace valvivex.nia
{
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(false)]
    public static class JsonTool
    {
        /// <summary>
        /// Catches invalid path syntax, and together with the null-conditional call turns both that
        /// and a null json into a null result.
        /// </summary>
        private static JToken SelectSingleToken(JObject json, string path)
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

        public static bool SelectValue(JObject json, string path, out string value)
        {
            bool returnResult = true;
            value = "";

            JToken node = null;
            try
            {
                node = SelectSingleToken(json, path);
                if (node != null)
                {
                    // A JSON null value casts to null and still returns true. An object or array
                    // value throws in the cast and is reported as false.
                    value = (string)node;
                }
                else
                {
                    returnResult = false;
                }
            }
            catch
            {
                returnResult = false;
            }
            finally
            {
                node = null;
            }

            return returnResult;
        }

        public static bool SelectValue(JObject json, string path, out DateTime value)
        {
            bool returnResult = true;
            // This preset is the fallback date kept whenever the method returns false.
            value = DateTime.Parse("1.1.1900");

            JToken node = null;
            try
            {
                node = SelectSingleToken(json, path);
                if (node != null)
                {
                    // Date tokens are taken as they are; other values are parsed with Czech culture,
                    // so "5.3.2024" is read as 5 March and not 3
                    // May.
                    value = node.Type == JTokenType.Date ? (DateTime)node : DateTime.Parse(node.ToString(), CultureInfo.CreateSpecificCulture("cs-CZ"));
                }
                else
                {
                    returnResult = false;
                }
            }
            catch
            {
                returnResult = false;
            }
            finally
            {
                node = null;
            }

            return returnResult;
        }

        public static bool SelectValue(JObject json, string path, out int value)
        {
            bool returnResult = true;
            value = 0;

            string svalue;
            if (SelectValue(json, path, out svalue))
            {
                // The text must be a whole number. For example, "12" gives 12, while "12.5" or ""
                // gives false and 0.
                returnResult = int.TryParse(svalue, out value);
            }
            else
            {
                returnResult = false;
            }

            return returnResult;
        }

        public static JToken SelectNode(JObject json, string path)
        {
            return SelectSingleToken(json, path);
        }

        public static JToken SelectNode(string json, string path)
        {
            try
            {
                // Invalid JSON, or JSON whose root is not an object, makes JObject.Parse throw,
                // and null is returned.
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

        public static System.Xml.XmlDocument JsonToXml(JObject json, string rootElement = "")
        {
            // A null json becomes a null string, which the string overload answers with a document
            // holding only the empty root element.
            var xml = JsonToXml(json?.ToString(), rootElement);

            Logger.Info(new LoggerParams("JsonToXml.res1", xml?.OuterXml));

            if (xml == null)
            {
                xml = new XmlDocument();
                xml.LoadXml("<" + rootElement + " />");
            }

            Logger.Info(new LoggerParams("JsonToXml.res2", xml?.OuterXml));

            return xml;
        }

        public static XmlDocument JsonToXml(string json, string rootElement)
        {
            // This empty-root document is returned as is for null, empty or "{}" input, without
            // conversion.
            XmlDocument outXml = new extended.Xml("<" + rootElement + " />");

            Logger.Info(new LoggerParams("JsonToXml.res", outXml?.OuterXml));

            if (string.IsNullOrEmpty(json) || "{}".Equals(json))
            {
                return outXml;
            }

            try
            {
                // DeserializeXmlNode wraps the JSON under an element named rootElement.
                outXml = JsonConvert.DeserializeXmlNode(json, rootElement);
            }
            catch (Exception x)
            {
                Logger.Exception(x, false, new LoggerParams("json", json), new LoggerParams("rootelement", rootElement));
                // The message is XML-escaped, so characters like < or & in it cannot break the
                // error document.
                var errorElement = "<protokoly><internalError>" + System.Security.SecurityElement.Escape(x.Message) + "</internalError></protokoly>";
                outXml = new XmlDocument();
                outXml.LoadXml(errorElement);
            }

            return outXml;
        }

        public static string XmlToJsonStr(string xml)
        {
            XmlDocument document = new XmlDocument();
            document.LoadXml(xml);

            return XmlToJsonStr(document);
        }

        public static string XmlToJsonStr(XmlDocument xml)
        {
            // The XML root element becomes the single top-level property of the JSON.
            return JsonConvert.SerializeXmlNode(xml);
        }

        public static JObject XmlToJson(string xml, bool removeRoot = false, bool? testServer = null)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);

            // Every converted document gets a server element under its root holding DEV or PROD. A
            // null testServer counts as false and gives PROD.
            XmlElement serverFlag = doc.CreateElement("server");
            serverFlag.InnerText = (testServer.GetValueOrDefault() ? "DEV" : "PROD");
            doc.DocumentElement.AppendChild(serverFlag);

            JObject outj = null;
            if (removeRoot)
            {
                // Needs the XML root to be named data. Its content, including the added server
                // flag, becomes the returned object. If conversion failed, the result holds only
                // internalError and the lookup of data fails.
                outj = JObject.Parse(XmlToJson(doc)["data"].ToString());
            }
            else
            {
                outj = XmlToJson(doc);
            }

            return outj;
        }

        public static JObject XmlToJson(XmlDocument xml)
        {
            try
            {
                return JObject.Parse(XmlToJsonStr(xml));
            }
            catch (Exception x)
            {
                Logger.Exception(x, false, new LoggerParams("xml", xml?.OuterXml));
                // Conversion errors come back as an object with a single internalError property
                // holding the exception message.
                return new JObject(new JProperty("internalError", x.Message));
            }
        }

        public static byte[] ConvertJsonToData(JObject sendingJson)
        {
            byte[] outbuf = null;
            JsonSerializer serializer = null;

            try
            {
                serializer = JsonSerializer.Create(new JsonSerializerSettings()
                {
                    Converters = new System.Collections.Generic.List<JsonConverter>() { new StringEnumConverter() },
                    Formatting = Newtonsoft.Json.Formatting.None
                });

                // The writers are disposed before ToArray so their buffered text is flushed into
                // the stream. MemoryStream.ToArray still works after the stream is closed.
                // StreamWriter writes UTF-8 without a byte order mark.
                using (MemoryStream ms = new MemoryStream())
                {
                    using (StreamWriter sw = new StreamWriter(ms))
                    using (JsonTextWriter writer = new JsonTextWriter(sw))
                    {
                        serializer.Serialize(writer, sendingJson);
                    }
                    outbuf = ms.ToArray();
                }
            }
            catch (Exception x)
            {
                Logger.Exception(x, true);
            }
            finally
            {
                serializer = null;
            }

            return outbuf;
        }

        public static byte[] ConvertJsonToData(JArray sendingJson)
        {
            byte[] outbuf = null;

            try
            {
                // Same as the JObject overload, but arrays are written indented.
                JsonSerializer serializer = JsonSerializer.Create(new JsonSerializerSettings()
                {
                    Converters = new System.Collections.Generic.List<JsonConverter>() { new StringEnumConverter() },
                    Formatting = Newtonsoft.Json.Formatting.Indented
                });

                using (MemoryStream ms = new MemoryStream())
                {
                    using (StreamWriter sw = new StreamWriter(ms))
                    using (JsonTextWriter writer = new JsonTextWriter(sw))
                    {
                        serializer.Serialize(writer, sendingJson);
                    }
                    outbuf = ms.ToArray();
                }
            }
            catch (Exception x)
            {
                Logger.Exception(x, true);
            }

            return outbuf;
        }
    }
}
