/*
 * Reads a buffered HTTP response body as JSON and can render it as XML under a configurable root
 * element, falling back to an error JSON object when parsing fails.
 */
using System;
using System.Runtime.InteropServices;
using valvivex.clickbox.logger;
using valvivex.Tools;
using Newtonsoft.Json.Linq;

namespace valvivex.clickbox.Communication
{
    [ComVisible(false)]
    [ClassInterface(ClassInterfaceType.None)]
    public class JsonResponseReader : ResponseReaderCustom, IResponse
    {
        public string RootElementName { get; set; } = "result";

        public JsonResponseReader() : base()
        {
            ResponseDataLogging = true;
            Accept = "application/json";
        }

        public JObject toJson()
        {
            // The body is decoded as UTF-8 from the stream's buffer, bounded by Length, and
            // reparsed on every call; without a body the inherited json, empty or set by
            // ExceptionToResult, is returned.
            if (IsWebResponse)
                responseFromServer(System.Text.Encoding.UTF8.GetString(_webResponseStream.GetBuffer(), 0,
                    (int) _webResponseStream.Length));

            return json;
        }


        public string toString()
        {
            this.toJson();
            return json.JsonToXml(RootElementName)?.OuterXml;
        }

        private void responseFromServer(string responseFromServer)
        {
            try
            {
                if (!string.IsNullOrEmpty(responseFromServer))
                    if (responseFromServer.StartsWith("["))
                    {
                        var items = JArray.Parse(responseFromServer);
                        json = new JObject(new JProperty("item", items));
                    }
                        else
                        {
                            json = JObject.Parse(responseFromServer);
                        }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex, false);
                using (ExceptionWriter w = new ExceptionWriter(ex))
                {
                    json = w.ToJson();
                    ErrorCode = w.ErrorCode;
                }
            }
        }
    }
}
