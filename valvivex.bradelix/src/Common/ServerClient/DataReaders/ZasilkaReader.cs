/*
 * Turns a JSON response body into XML under a "response" root, while an XML body is returned
 * unchanged. It first rewrites characters that XML names cannot hold. It then passes each
 * "dokument" entry's inline "soubor.soubor" content to SouborInfo, which saves it to a file, and
 * writes the file's name, directory, hash and size back into the entry. When an "exception"
 * property exists, every "soubor" value in the tree whose content saves is replaced by the saved
 * file name.
 */
using System;
using System.Collections.Generic;
using System.Text;
using valvivex.bradelix.interfaces;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using System.IO;
using System.Xml.Linq;
using valvivex.bradelix.Helpers;
using System.Text.RegularExpressions;
using Path = System.IO.Path;

namespace valvivex.bradelix.Common.ServerClient.DataReaders
{
    class ZasilkaReader : IDataReader, IDataReaderClient
    {
        public string XmlRootName { get; } = "response";
        public bool WriteArrayAttribute { get; } = true;
        public string ArrayName { get; set; } = "data";

        public string ToContentData(byte[] data)
        {
            // Bytes are decoded as UTF-8 before the string overload handles them.
            string content = Encoding.UTF8.GetString(data);
            return ToContentData(content);
        }

        public string ToContentData(string jsonFormat)
        {
            if (Helper.IsXml(jsonFormat)) { return jsonFormat; }
            // XML element names cannot hold "$" or "[n]", so a "$" before a property name, each
            // "[digits]" that is not a JSON array and "$." become "_". For example "$ref": turns into "_ref":.
            string escappedJsonFormat = Regex.Replace(Regex.Replace(jsonFormat, @"\$(?=\w*\"":)", "_"), @"(?<![\s:,\[])\[\d+\]", "_").Replace("$.", "_");
            // The top level must be a JSON object; an array or malformed text throws here.
            var obj = JObject.Parse(escappedJsonFormat);
            // If "dokument" exists but is not an array, the cast throws.
            JArray dokument = (JArray)obj["dokument"];
            if (dokument != null)
            {
                foreach (var item in dokument)
                {
                    string hash = (string)item["hash"];
                    long? velikost = (long?)item["velikost"];
                    // The null-conditional access gives null when "soubor" is absent.
                    string hashContent = (string)item["soubor"]?["soubor"];
                    string fileName = null;
                    // fileName is filled through ref with the path the content was saved to.
                    var info = GetFileInfo(hashContent, ref fileName);
                    if (info != null)
                    {
                        // Hash and size are overwritten with values taken from the saved content.
                        item["hash"] = info.Hash;
                        item["velikost"] = info.LongSize;
                        // Only an object-valued "soubor" is rewritten: the inline content is
                        // dropped and replaced by the file name and directory, so C:\out\a.pdf
                        // gives file "a.pdf" and cesta "C:\out".
                        if (item["soubor"] != null && item["soubor"].Type == JTokenType.Object)
                        {
                            (item["soubor"] as JObject).Property("soubor")?.Remove();
                            (item["soubor"] as JObject).Add("file", System.IO.Path.GetFileName(fileName));
                            item["soubor"]["cesta"] = System.IO.Path.GetDirectoryName(fileName);
                        }
                    }
                }
            }
            if (obj["exception"] != null)
            {
                var souboryTokens = FindSouborTokens(obj);
                foreach (var exToken in souboryTokens)
                {
                    string saveHashSoubor = null;
                    var info = GetFileInfo(exToken.ToString(), ref saveHashSoubor);
                    if (info != null)
                    {
                        // Here the token becomes the full saved path, not the name alone.
                        exToken.Replace(new JValue(saveHashSoubor));
                    }
                }
            }
            // With the array attribute on, elements built from arrays carry json:Array, so a
            // one-item array stays distinguishable from a plain value.
            XNode xmlNode = JsonConvert.DeserializeXNode(obj.ToString(), XmlRootName, WriteArrayAttribute);
            return xmlNode.ToString();
        }

        /// <summary>
        /// Walks objects and arrays depth-first, collecting values of properties named "soubor"
        /// without descending into them, so a "soubor" nested in another is not listed separately.
        /// </summary>
        public List<JToken> FindSouborTokens(JToken token)
        {
            List<JToken> tokens = new List<JToken>();
            if (token == null) { return tokens; }

            if (token.Type == JTokenType.Object)
            {
                foreach (JProperty prop in ((JObject)token).Properties())
                {
                    if (prop.Name == "soubor") { tokens.Add(prop.Value); }
                    else tokens.AddRange(FindSouborTokens(prop.Value));
                }
            }
            else if (token.Type == JTokenType.Array)
            {
                foreach (JToken item in (JArray)token)
                {
                    tokens.AddRange(FindSouborTokens(item));
                }
            }
            return tokens;
        }


        internal static SouborInfo GetFileInfo(string hashContent, ref string fileName)
        {
            var info = SouborInfo.FromHashContent(hashContent);
            // Null means the content could not be read or saving failed, and callers then leave
            // the token as it was.
            if (info == null || !info.SaveToFile(ref fileName)) return null;
            return info;
        }

        public bool IsMine(string responseContentType, string content)
        {
            return false;
        }

        public IDataReader GetDataReader()
        {
            return this;
        }
    }
}
