/*
 * Handles responses whose content type contains html and prepares their text for the caller. XML
 * passes through unchanged, JSON goes to JsonContentTransformer, and any other text is wrapped as
 * the text of a response element.
 */
using System;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using valvivex.bradelix.Helpers;
using valvivex.bradelix.Interfaces;

namespace valvivex.bradelix.ServerClient
{
    internal class TextHtmlContentTransformer : IContentTransformer, IContentTransformerProvider
    {
        public string XmlRootName { get; } = "response";
        public string ArrayName { get; set; } = "data";
        public bool WriteArrayAttribute { get; }

        public string ToContentData(string jsonFormat)
        {
            // Text that IsXml accepts is returned unchanged, checked before the JSON test and
            // without the response wrapper.
            if (jsonFormat.IsXml())
            {
                return jsonFormat;
            }

            return jsonFormat.IsJson()
                ? new JsonContentTransformer().ToContentData(jsonFormat)
                : new XDocument(new XElement(XmlRootName, new XElement("text", jsonFormat))).Root.ToString();
        }

        public string ToContentData(byte[] data)
        {
            return Encoding.UTF8.GetString(data);
        }

        public bool IsMine(string responseContentType, string content)
        {
            // Any type containing html matches, for example text/html; charset=utf-8, and a null
            // type gives false.
            return responseContentType?.Contains("html") ?? false;
        }

        public IContentTransformer GetDataReader()
        {
            return this;
        }
    }
}
