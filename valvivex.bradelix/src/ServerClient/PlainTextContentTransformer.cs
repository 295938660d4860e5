/*
 * Handles responses whose content type contains text/plain: IsMine selects it and GetDataReader
 * returns the same instance. ToContentData passes JSON text to JsonContentTransformer and wraps
 * any other text in a small XML document.
 */
using System;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using valvivex.bradelix.Helpers;
using valvivex.bradelix.Interfaces;

namespace valvivex.bradelix.ServerClient
{
    internal class PlainTextContentTransformer : IContentTransformer, IContentTransformerProvider
    {
        public string XmlRootName { get; } = "response";
        public string ArrayName { get; set; } = "data";
        public bool WriteArrayAttribute { get; }
        public string ToContentData(string jsonFormat)
        {
            // Non-JSON text becomes a response element with a text child; for example hello gives
            // an indented <response><text>hello</text></response>, and XElement escapes markup, so
            // a<b is stored as a&lt;b.
            return jsonFormat.IsJson() ?
                new JsonContentTransformer().ToContentData(jsonFormat)
                : new XDocument(new XElement(XmlRootName, new XElement("text", jsonFormat))).Root.ToString();
        }

        public string ToContentData(byte[] data)
        {
            return Encoding.UTF8.GetString(data);
        }

        public bool IsMine(string responseContentType, string content)
        {
            // The match is a case-sensitive substring test, and a null content type gives false.
            return responseContentType?.Contains("text/plain") ?? false;
        }

        public IContentTransformer GetDataReader()
        {
           return this;
        }
    }
}
