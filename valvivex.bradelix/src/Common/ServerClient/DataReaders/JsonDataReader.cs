/*
 * Converts JSON response text into XML under a "response" root; byte input is only decoded as
 * UTF-8. PlainTextReader and TextHtmlReader delegate JSON content to it, and IsMine claims
 * responses whose content type mentions json and whose content is JSON.
 */
using valvivex.bradelix.interfaces;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using System;
using System.Linq;
using System.Text;
using valvivex.bradelix.logger;
using valvivex.bradelix.Common.HttpSender.ResponseReaders;
using valvivex.bradelix.Helpers;

namespace valvivex.bradelix.Common.ServerClient.DataReaders
{
    class JsonDataReader : IDataReader, IDataReaderClient
    {
        public string XmlRootName { get; } = "response";
        public string ArrayName { get; set; } = "data";
        public bool WriteArrayAttribute { get; } = true;
        public string ToContentData(byte[]data)
        {
            return System.Text.Encoding.UTF8.GetString(data);
        }
        public string ToContentData(string jsonFormat)
        {
            // Empty text and text already in XML are returned unchanged.
            if (jsonFormat.IsNullOrEmpty() || jsonFormat.IsXml())
            {
                return jsonFormat;
            }
            string textOrJson = jsonFormat.JsonTextNormalize();
            JObject target;
            // A top-level array becomes a property named by ArrayName, e.g. [1,2] turns into
            // {"data":[1,2]}, so the converter gets a single object to put under the root.
            if (textOrJson.IsJsonArray())
            {
                var dataArray = JArray.Parse(textOrJson);
                target = new JObject()
                {
                    [ArrayName] = dataArray
                };
            }
            else
            {
                // The text-wide replace turns "$." into "_", so "$.id" becomes "_id" before
                // parsing.
                target = JObject.Parse(textOrJson.Replace("$.", "_"));
            }

            // WriteArrayAttribute marks array elements with a json:Array attribute, so a one-item
            // array can still be read back as an array.
            return Newtonsoft.Json.JsonConvert.DeserializeXNode(target.ToString(), XmlRootName, WriteArrayAttribute).ToString();
        }

        IDataReader IDataReaderClient.GetDataReader()
        {
            return this;
        }

        /// <summary>
        /// Null content is rejected even when the type matches.
        /// </summary>
        bool IDataReaderClient.IsMine(string responseContentType, string content)
        {
            if (responseContentType?.Contains("json") == true)
            {
                if (content != null)
                    return content.IsJson();
                return false;
            }
            return false;
        }
    }
}
