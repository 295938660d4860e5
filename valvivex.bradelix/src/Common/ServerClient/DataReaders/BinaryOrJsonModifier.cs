/*
 * Accepts a response that is either JSON or a binary attachment and exposes it as a JSON object in
 * json. The stream overload of ResponseFromServer reads all the bytes and sends JSON text on to
 * the string overload. Any other content is saved to a new file in the temp folder, and its path
 * is recorded as {"item":{"soubor":path}}. The string overload does the same "item" wrapping as
 * JsonResponseModifier. Both overloads turn failures into ExceptionWriter JSON with an error code.
 * FromResponseData and AssignHttpWebResponseWrapper choose the route from the content type or the
 * content.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using System.Text;
using Newtonsoft.Json.Linq;

using valvivex.bradelix.interfaces;
using valvivex.bradelix.logger;
using valvivex.bradelix.Helpers;
using valvivex.bradelix.HttpSender;
using valvivex.bradelix.Common.HttpSender.ResponseReaders;
using valvivex.lib;

namespace valvivex.bradelix.Common.ServerClient.DataReaders
{
    class BinaryOrJsonModifier : IResponseModifier
    {
        /// <summary>
        /// The default lists both a PDF type and a problem+json type, the two outcomes this class
        /// handles; any assignment replaces the whole string.
        /// </summary>
        private string _contentType = "application/pdf,application/problem+json;charset=UTF-8";
        /// <summary>
        /// Starts as an empty array rather than null.
        /// </summary>
        byte[] _contentBytes = new byte[0];
        WebResponse _webResponse = null;
        public event EventHandler<ExceptionMessageEvent> OnExceptionMessage;

        public bool Disposing
        {
            get;
            private set;
        }

        public string ContentType
        {
            get
            {
                return this._contentType;
            }
            set
            {
                this._contentType = value;         
            }
        }

        public string Content
        {
            get;
            set;
        }

        public byte[] ContentBytes
        {
            get
            {
                return _contentBytes;
            }
            set
            {
                this._contentBytes = value;
            }
        }

        public Int32? ErrorCode { get; set; } = 0;      

        public HttpWebResponseWrapper HttpWrapper { get; private set; }

        public WebResponse WebResponse
        {
            get
            {
                return _webResponse;
            }
            set
            {
                if (value != null)
                {
                    _webResponse = value;
                    HttpWrapper = new HttpWebResponseWrapper(value);
                    if (value != null)
                    {
                        _contentBytes = HttpWrapper.ContentBytes;
                        ContentType = HttpWrapper.ContentType;

                        // The wrapper's stream, not its bytes, is parsed here, so _contentBytes
                        // keeps the wrapper's bytes even when the body turns into a file path.
                        ResponseFromServer(HttpWrapper.ResponseStream);
                    }
                }
            }
        }
        public JObject json { get; private set; } = new JObject();

        public BinaryOrJsonModifier() { }
        public void Dispose()
        {
            if (Disposing)
                return;
            Disposing = true;

            json.RemoveAll();
            json = null;
        }

        public void ParseJson(string jsonAsString)
        {
            json = new JObject();
            // Text is normalised by JsonTextNormalize first; a top-level array goes under
            // "response", and empty or non-JSON text leaves an empty object.
            jsonAsString = jsonAsString.JsonTextNormalize();
            if (Helper.IsNotNullOrEmpty(jsonAsString))
            {
                if (Helper.IsJson(jsonAsString))
                {
                    if (Helper.IsJsonArray(jsonAsString))
                    {
                        var dataArray = JArray.Parse(jsonAsString);
                        json = new JObject()
                        {
                            ["response"] = dataArray
                        };
                    }
                    else
                    {
                        json = JObject.Parse(jsonAsString);
                    }
                }
            }
        }

        public void ParseXml(string xmlAsString)
        {
            if (Helper.IsXml(xmlAsString))
            {
                json = Helper.XmlToJson(xmlAsString);
            }
        }


        /// <summary>
        /// Reads the whole stream into memory first, since both the JSON check and the file save
        /// need the complete bytes.
        /// </summary>
        private void ResponseFromServer(Stream responseFromServer)
        {
            try
            {
                // An unreadable stream ends up as ExceptionWriter JSON in the catch below.
                if (!responseFromServer.CanRead)
                    throw new Exception("Stream responseFromServer nelze číst.");
                
                byte[] data;
                using (MemoryStream ms = new MemoryStream())
                {
                    responseFromServer.CopyTo(ms);
                    data = ms.ToArray();
                }
                string jsonContent;
                // ContentIsJson both tests and decodes; on success the decoded text goes through
                // the string overload and no file is written.
                if(data.ContentIsJson(out jsonContent))
                {
                    ResponseFromServer(jsonContent);
                    return;
                }

                string fname = null;
                // SouborInfo is built from the bytes and supplies the extension; the name is a
                // fresh GUID in the temp folder for each save.
                using (SouborInfo si = new SouborInfo(data))
                    fname = Path.Combine(Path.GetTempPath(), $"{Guid.NewGuid()}.{si.Extension}");
               
                // Comparing with true folds both conditions into one test: a null name or a failed
                // save goes to the exception branch.
                if ((fname != null 
                    && data.SaveToFile(fname)) == true)
                {
                    // Only the path is passed on, so json becomes {"item":{"soubor":"<path>"}} and
                    // Content holds that small JSON, not the file data.
                    var jsonObj = new JObject(new JProperty("soubor", fname));
                    ResponseFromServer(jsonObj.Root.ToString());
                }
                else
                {
                    throw new Exception($"Příloha se nepodařila uložit do souboru '{fname}'.");
                }
            }
            catch (Exception err)
            {
                Logger.Exception(err, false);

                using (IExceptionWriter ew = new ExceptionWriter(err))
                {
                    ew.OnUserMessageModify += new EventHandler<ExceptionMessageEvent>((s, e) =>
                    {
                        OnExceptionMessage?.Invoke(s, e);
                    });
                    // Unlike the string overload, this catch leaves Content and ContentBytes as
                    // they were before the failure.
                    this.json = ew.ToJson();
                    this.ErrorCode = ew.ErrorCode.Value;                 
                }
            }
        }

        private void ResponseFromServer(string responseFromServer)
        {
            try
            {
                this.Content = responseFromServer;
                // Null or empty text sets Content but leaves json unchanged.
                if (!String.IsNullOrEmpty(responseFromServer))
                {
                    if (responseFromServer.StartsWith("["))
                    {
                        var rr = JArray.Parse(responseFromServer);
                        json = new JObject(new JProperty("item", rr));
                    }
                    else
                    {
                        json = JObject.Parse("{\"item\": " + responseFromServer + "}");
                    }
                }
            }
            catch (Exception err)
            {
                Logger.Exception(err, false);

                using (IExceptionWriter ew = new ExceptionWriter(err))
                {
                    ew.OnUserMessageModify += new EventHandler<ExceptionMessageEvent>((s, e) =>
                    {
                        OnExceptionMessage?.Invoke(s, e);
                    });

                    // Here Content and ContentBytes are rebuilt from the error JSON, so a failure
                    // on the JSON path replaces the original bytes.
                    this.json = ew.ToJson();
                    this.ErrorCode = ew.ErrorCode.Value;

                    Content = json.Root.ToString();
                    ContentBytes = System.Text.Encoding.UTF8.GetBytes(this.Content);
                }
            }
        }

        /// <summary>
        /// An existing non-zero ErrorCode wins, then the writer's code, then Int32.MinValue. Unlike
        /// JsonResponseModifier, no "code" property is added to the JSON, and the handler does not
        /// change ErrorCode.
        /// </summary>
        public void ExceptionToResult(Exception exception)
        {
            using (IExceptionWriter ew = new ExceptionWriter(new Exception(exception.Message, new Exception(this.Content))))
            {
                ew.OnUserMessageModify += new EventHandler<ExceptionMessageEvent>((s, e) =>
                    {
                        OnExceptionMessage?.Invoke(s, e);
                    });

                json = ew.ToJson();
                ErrorCode = (ErrorCode ?? 0) != 0 ? ErrorCode : (ew.ErrorCode ?? Int32.MinValue);
                Content = json.Root.ToString();
                ContentBytes = System.Text.Encoding.UTF8.GetBytes(this.Content);
            }
        }

        public void FromResponseData(IResponseData data)
        {
            ErrorCode = data.ErrorCode;
            // A content type decides when present: one containing "json" takes the text path and
            // any other takes the stream path. Only a null type falls back to checking whether the
            // content itself is JSON.
            if(data.ContentType?.Contains("json") ?? data.Content.IsJson())
            {
                ResponseFromServer(data.Content);
            }
            else
            {
                // The UTF-8 bytes of the text are what the stream path inspects and, if not JSON,
                // saves to the file.
                MemoryStream ms = new MemoryStream(Encoding.UTF8.GetBytes(data.Content));
                ResponseFromServer(ms);
            }
        }

        public void AssignHttpWebResponseWrapper(HttpWebResponseWrapper httpWebResponseWrapper)
        {
            this.HttpWrapper = httpWebResponseWrapper;
            // ContentBytes comes from the wrapper's text via ToBytes, while parsing below uses the
            // wrapper's raw ContentBytes.
            ContentBytes = httpWebResponseWrapper.Content.ToBytes();
            ErrorCode = (int)httpWebResponseWrapper.StatusCode.Value;
            ContentType = httpWebResponseWrapper.ContentType;
            using (MemoryStream ms = new MemoryStream(httpWebResponseWrapper.ContentBytes))
                ResponseFromServer(ms);
        }

        /// <summary>
        /// Trace switch named after the lowercased class name with default value "1", so it is on
        /// unless configuration sets it otherwise.
        /// </summary>
        internal static BooleanSwitch ssIntf = new BooleanSwitch(typeof(BinaryOrJsonModifier).Name.ToLowerInvariant(), String.Format("Protokoluje rozhraní {0}", typeof(BinaryOrJsonModifier)), "1");

    }
}
