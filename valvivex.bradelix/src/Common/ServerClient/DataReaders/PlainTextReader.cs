/*
 * Turns plain-text responses into XML: text that is JSON goes through JsonDataReader, and anything
 * else is wrapped as <response><text>…</text></response>, with XElement escaping special
 * characters. Byte input is only decoded as UTF-8.
 */
using valvivex.bradelix.interfaces;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using System;
using System.Linq;
using System.Text;

using valvivex.bradelix.Helpers;
using valvivex.bradelix.Common.HttpSender.ResponseReaders;
using System.Xml.Linq;

namespace valvivex.bradelix.Common.ServerClient.DataReaders
{
    class PlainTextReader : IDataReader, IDataReaderClient
    {
        public string XmlRootName { get; } = "response";
        public string ArrayName { get; set;  } = "data";
        public bool WriteArrayAttribute { get; } = true;
        public string ToContentData(string jsonFormat)
        {
            // Unlike TextHtmlReader there is no XML pass-through, so XML text is wrapped as plain
            // text.
            if(jsonFormat.IsJson() )
            {
                var reader = new JsonDataReader();

                return reader.ToContentData(jsonFormat);
            }
            else
                return new XDocument(
                    new XElement(XmlRootName, new XElement("text", jsonFormat))).Root.ToString();
        }
        public string ToContentData(Byte[] data)
        {
            return System.Text.Encoding.UTF8.GetString(data);
        }

        public bool IsMine(string responseContentType, string content)
        {
            // Matches any type containing "text/plain", e.g. "text/plain; charset=utf-8"; a null
            // type does not match.
            return responseContentType?.Contains("text/plain") ?? false;
        }

        public IDataReader GetDataReader()
        {
            return this;
        }
    }
}
