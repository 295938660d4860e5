/*
 * Handles responses whose content type mentions html and turns their text into XML. XML text is
 * returned as is, and JSON text goes through JsonDataReader. Anything else becomes
 * <response><text>…</text></response>.
 */
using valvivex.bradelix.interfaces;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using System;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using valvivex.bradelix.Helpers;

namespace valvivex.bradelix.Common.ServerClient.DataReaders
{
    class TextHtmlReader : IDataReader, IDataReaderClient
    {
        public string XmlRootName { get; } = "response";
        public string ArrayName { get; set; } = "data";
        public bool WriteArrayAttribute { get; } = true;
        public string ToContentData(string jsonFormat)
        {
            // The XML check comes first, so text the helper accepts as XML is passed through
            // rather than wrapped.
            if(jsonFormat.IsXml())
            {
                return jsonFormat;
            }
            if (jsonFormat.IsJson())
            {
                var reader = new JsonDataReader();
                return reader.ToContentData(jsonFormat);
            }

            return new XDocument(
                            new XElement(XmlRootName, new XElement("text", jsonFormat))).Root.ToString();
        }
        public string ToContentData(Byte[] data)
        {
            return System.Text.Encoding.UTF8.GetString(data);
        }

        public bool IsMine(string responseContentType, string content)
        {
            // Any type containing "html" matches, including "application/xhtml+xml"; a null type
            // does not.
            return responseContentType?.Contains("html") ?? false;
        }

        public IDataReader GetDataReader()
        {
            return this;
        }
    }
}
