/*
 * Two transformers turn server JSON text into an XML document string under a "response" root.
 * JsonContentTransformer wraps top-level arrays under ArrayName and claims responses whose content
 * type mentions json and whose content is JSON. ZasilkaContentTransformer first rewrites "$" and
 * "[n]" in names. It then saves the hash content of every "dokument" entry to a file, converts
 * FHIR JSON attachments to PDF when a server core service exists, and rewrites hash, size and path
 * fields to describe the saved file. When an "exception" property is present, it also replaces
 * each "soubor" token with a saved file name.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reactive.Linq;
using System.Text.RegularExpressions;
using valvivex.bradelix.Common;
using valvivex.bradelix.Helpers;
using valvivex.bradelix.Interfaces;
using valvivex.bradelix.Modules.Common.Data;
using valvivex.lib;
using valvivex.bradelix.Common;

namespace valvivex.bradelix.ServerClient
{
    /// <summary>
    /// Formátovací objekt formátu JSON
    /// </summary>
    class JsonContentTransformer : IContentTransformer, IContentTransformerProvider
    {
        /// <summary>
        /// Root element name passed to ToXDocumentRaw; it cannot be changed.
        /// </summary>
        public string XmlRootName => "response";
        /// <summary>
        /// Key used to wrap a top-level JSON array before conversion.
        /// </summary>
        public string ArrayName { get; set; } = "item";
        /// <summary>
        /// This has no setter and no initializer, so it stays false.
        /// </summary>
        public bool WriteArrayAttribute { get; }
        
        /// <summary>
        /// The bytes are decoded as UTF-8 and then follow the string path.
        /// </summary>
        public string ToContentData(byte[] data)
        {
            return ToContentData(System.Text.Encoding.UTF8.GetString(data));
        }
        
        public string ToContentData(string jsonFormat)
        {
            // Null, empty or already-XML input is returned unchanged.
            if (jsonFormat.IsNullOrEmpty() || jsonFormat.IsXml())
                return jsonFormat;
            string result = jsonFormat.JsonTextNormalize();
            JObject jsonObject;
            // Arrays are wrapped, for example "[1,2]" becomes {"item":[1,2]}. Only the object
            // branch replaces "$." with "_".
            if (result.IsJsonArray())
            {
                JArray array = result.ToJArrayRaw();
                jsonObject =  new JObject { [ArrayName] = array };
            }
            else
                jsonObject = result.Replace("$.", "_").ToJObjectRaw();
            return jsonObject.ToXDocumentRaw(XmlRootName, WriteArrayAttribute).ToString();
        }

        /// <summary>
        /// The transformer serves as its own reader.
        /// </summary>
        IContentTransformer IContentTransformerProvider.GetDataReader()
        {
            return this;
        }

        bool IContentTransformerProvider.IsMine(string responseContentType, string content)
        {
            // Both checks must pass. JSON text under a non-JSON content type, or null content, is
            // not claimed.
            if (responseContentType?.Contains("json") == true)
            {
                return content?.IsJson() == true;
            }

            return false;
        }
    }
    
    /// <summary>
    /// Transformuje data z JSON do XML bez validace
    /// </summary>
    class ZasilkaContentTransformer : IContentTransformer, IContentTransformerProvider
    {
        public string XmlRootName => "response";
        public string ArrayName { get; set; } = "data";
        public bool WriteArrayAttribute {get;}
        /// <summary>
        /// Passed to GetConvertMetadata when FHIR attachments are converted.
        /// </summary>
        private int serverId { get; set; }

        /// <summary>
        /// Defaults to server 1 when no id is given.
        /// </summary>
        public ZasilkaContentTransformer(int serverId =1)
        {
            this.serverId = serverId;
        }
        
        public string ToContentData(byte[] data)
        {
            return ToContentData(System.Text.Encoding.UTF8.GetString(data));
        }
        
        /// <summary>
        /// Transformuje data z JSON do XML bez validace
        /// </summary>
        public string ToContentData(string jsonFormat)
        {
            // XML input skips all rewriting and file handling.
            if (jsonFormat.IsXml())
                return jsonFormat;
            // Prepares property names for XML: a "$" just before a property name and any "[n]"
            // index that is not a JSON array become "_", e.g. "$ref" becomes "_ref" and "a[0]" becomes "a_".
            string result = Regex.Replace(Regex.Replace(jsonFormat, @"\$(?=\w*\"":)", "_"), @"(?<![\s:,\[])\[\d+\]", "_").Replace("$.", "_");
            // Parsed after the name rewrite, so the property names in the tree are already
            // XML-friendly.
            JObject jsonObject = result.ToJObjectRaw();
            // Najde dokumenty
            var documentTokens = FindDocumentTokens(jsonObject);
            // pokud dokumenty existují
            if (documentTokens != null)
            {
                // SelectMany enumerates the children of each "dokument" value, so an array of
                // documents yields each document in turn.
                foreach (var dokuments in documentTokens.SelectMany<JToken, JToken>(token => token))
                {
                    // pokud obsahuje atribut soubor (tj. převod přílohy na hash)
                    var hash = (string) dokuments["hash"];
                    var size = (long?) dokuments["velikost"];
                    // The nested soubor.soubor string is the hash content that ToFileInfo decodes
                    // and saves.
                    var soubor = (string) dokuments["soubor"]?["soubor"];
                    string fileName = null;
                    // Returns null when the content cannot be decoded or saved, and the document
                    // is then left unchanged. On success fileName holds the saved path.
                    var fileInfo = ToFileInfo(soubor, ref fileName);
                    // načte soubor
                    if (fileInfo != null)
                    {
                        var mime = (string) dokuments["mime"]?["kod"];
                        var fileObject = dokuments["soubor"] as JObject;
                        // Marked "success" before any conversion; a conversion error below
                        // switches it to "fail".
                        fileObject["status"] = "success";
                        // Conversion runs only for an exact, case-insensitive
                        // "application/fhir+json" mime code. For example, "application/fhir+json;
                        // charset=utf-8" does not match.
                        if (IsFhirMime(mime) && ComStarterCore.ServerCoreService != null)
                        {
                            var fhirTransformer = new SimpleFhirTransformer(soubor);
                            DTO_Common_ConvertMetadata md = fhirTransformer.GetConvertMetadata(serverId);
                            string pdfResult;
                            string conversionDest = null;
                            try
                            {
                                //Zde nekonvertujeme FHIR json,xml na Zásilku!
                                pdfResult = FhirConverterAdapter.ConvertToPdf(fileInfo.Content, md, ref conversionDest);

                                // Saving the JSON copy has its own try, so a failure here is
                                // recorded in "fhirJsonFileError" without discarding the PDF
                                // result.
                                try
                                {
                                    // Each copy gets a new GUID name under the temp path in
                                    // VALVIVEX\FHIR_JSON.
                                    string fileFhirJson = Path.Combine(Path.GetTempPath(), "VALVIVEX", "FHIR_JSON", System.Guid.NewGuid().ToString() + ".json");
                                    var fileJsonSoubor = new Soubor(fileFhirJson);
                                    fileJsonSoubor.AutoSave = true;
                                    fileJsonSoubor.Value = fileInfo.Content;
                                    fileObject["fhirJsonFile"] = fileFhirJson;
                                }
                                catch (System.Exception ex)
                                {
                                    fileObject["fhirJsonFile"] = null;
                                    fileObject["fhirJsonFileError"] = ex.Message;
                                }
                            }
                            catch (System.Exception ex)
                            {
                                // After a failed conversion the originally saved file is reloaded
                                // below, and fileName stays the same.
                                pdfResult = fileName;
                                fileObject["status"] = "fail";
                                fileObject["convertMessage"] = ex.Message;
                            }

                            // From here on, hash and size describe the PDF, or the original file
                            // after a failure.
                            if (pdfResult != null)
                            {
                                fileInfo = new DetectedFileInfo(pdfResult);
                                fileName = pdfResult;
                            }
                        }

                        // The values read earlier are replaced by those of the file actually on
                        // disk.
                        dokuments["hash"] = fileInfo.Hash;
                        dokuments["velikost"] = fileInfo.LongSize;
                        // The nested "soubor" is removed and re-added as a full path. For example,
                        // C:\Temp\x.pdf gives file "x.pdf", cesta "C:\Temp" and soubor
                        // "C:\Temp\x.pdf".
                        if (fileObject != null && dokuments["soubor"].Type == JTokenType.Object)
                        {
                            ((JToken) fileObject.Property("soubor"))?.Remove();
                            fileObject.Add("file", Path.GetFileName(fileName));
                            fileObject["cesta"] = Path.GetDirectoryName(fileName);
                            fileObject["soubor"] =
                                Path.Combine(Path.GetDirectoryName(fileName), Path.GetFileName(fileName));
                        }
                    }
                }
            }
            // pokud jsou v záznamu exceptions, pak se zde převádí soubor do hash mode 
            if (jsonObject["exception"] != null)
            {
                // najde soubory - tj. obálky
                var soubors = FindSouborTokens(jsonObject);
                // A nested "soubor" is preferred. Tokens whose content cannot be saved keep their
                // original value.
                foreach (var soubor in soubors)
                {
                    string fileName = null;
                    var souborToken = soubor["soubor"] ?? soubor;
                    var fileInfo = ToFileInfo(souborToken.ToString(), ref fileName);
                    if (fileInfo!=null)
                        souborToken.Replace(new JValue(fileName));
                }
            }
            // Runs for every non-XML input, whether or not documents or exceptions were found.
            return jsonObject.ToXDocumentRaw(XmlRootName, WriteArrayAttribute).ToString();
        }
        
        /// <summary>
        /// Najde soubory
        /// </summary>
        public List<JToken> FindSouborTokens(JToken token)
        {
            // A null token gives an empty list.
            List<JToken> tokens = new List<JToken>();

            if (token == null)
                return tokens;
            
            if (token.Type == JTokenType.Object)
            {
                foreach (JProperty child in ((JObject)token).Properties())
                {
                    // A matched value is collected and not searched further. Other values are
                    // searched recursively through objects and arrays.
                    if (child.Name == "soubor")
                    {
                        tokens.Add(child.Value);
                    }
                    else
                    {
                        tokens.AddRange(FindSouborTokens(child.Value));
                    }
                }
            }
            else if (token.Type == JTokenType.Array)
            {
                foreach (JToken child in (JArray)token)
                {
                    tokens.AddRange(FindSouborTokens(child));
                }
            }

            return tokens;
        }
        
        /// <summary>
        /// Same walk as FindSouborTokens but keyed on "dokument". It returns an empty list, never
        /// null, when nothing matches.
        /// </summary>
        public List<JToken> FindDocumentTokens(JToken token)
        {
            List<JToken> tokens = new List<JToken>();

            if (token == null)
                return tokens;
            
            if (token.Type == JTokenType.Object)
            {
                foreach (JProperty child in ((JObject)token).Properties())
                {
                    if (child.Name == "dokument")
                    {
                        tokens.Add(child.Value);
                    }
                    else
                    {
                        tokens.AddRange(FindDocumentTokens(child.Value));
                    }
                }
            }
            else if (token.Type == JTokenType.Array)
            {
                foreach (JToken child in (JArray)token)
                {
                    tokens.AddRange(FindDocumentTokens(child));
                }
            }

            return tokens;
        }
        
        /// <summary>
        /// Načte obsah souboru ze serveru a převede jej do struktury DetectedFileInfo
        /// </summary>
        /// <param name="hashContent">název souboru</param>
        /// <param name="fileName">název uloženého souboru</param>
        internal static DetectedFileInfo ToFileInfo(string hashContent, ref string fileName)
        {
            // FromHashContent decodes the content. SaveToFile writes it to disk and reports the
            // path through fileName.
            DetectedFileInfo fileInfo = DetectedFileInfo.FromHashContent(hashContent);
           
            if (fileInfo == null || !fileInfo.SaveToFile(ref fileName))
                return null;
            return fileInfo;
        }


        /// <summary>
        /// Null or empty codes return false.
        /// </summary>
        private bool IsFhirMime(string mimeKod)
        {
            return !string.IsNullOrEmpty(mimeKod) &&
                   mimeKod.Equals("application/fhir+json", System.StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Always returns false, so this transformer is never claimed through this check.
        /// </summary>
        public bool IsMine(string responseContentType, string content)
        {
            return false;
        }

        /// <summary>
        /// The transformer serves as its own reader.
        /// </summary>
        public IContentTransformer GetDataReader()
        {
            return this;
        }
    }
}
