/*
 * Turns a buffered HTTP response body into an XML string whose root element is RootElementName,
 * wrapping the received document when its root differs, and produces an error document from
 * ExceptionWriter whenever building the root, decoding or parsing fails. Bodies above 512 KiB are
 * decoded in chunks. JSON output is not supported.
 */
using valvivex.clickbox.logger;
using valvivex.clickbox.Tools;
using Newtonsoft.Json.Linq;
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml;

namespace valvivex.clickbox.Communication
{
    [ComVisible(false)]
    [ClassInterface(ClassInterfaceType.None)]
    internal class XmlResponseReader : ResponseReaderCustom, IResponse
    {
        private byte[] bytes { get; set; } = new byte[MAX_BUFFER_SIZE];
        /// <summary>
        /// 0x80000 bytes is 512 KiB; it is both the one-pass decoding limit and the chunk size of
        /// ReadFromBuffer.
        /// </summary>
        private const int MAX_BUFFER_SIZE = 0x80000;
        public string RootElementName { get; set; } = "result";
		
        public XmlResponseReader() : base()
        {
            ResponseDataLogging = true;
            Accept = "text/xml";
        }

        public JObject toJson()
        {
            throw new NotSupportedException();
        }

        public string toString()
        {
            Logger.Info(new LoggerParams("toString()", json?.ToString()));
            XmlDocument xmlDocument = new XmlDocument() { XmlResolver = null };
            try
            {
                // An empty root name falls back to <result />; a name that is not a valid XML
                // element name makes LoadXml throw and returns the error document.
                if (!Helper.IsNullOrEmpty(RootElementName))
                {
                    xmlDocument.LoadXml("<" + RootElementName + " />");
                }
                else
                {
                    xmlDocument.LoadXml("<result />");
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex, false);
                using (ExceptionWriter w = new ExceptionWriter(ex))
                {
                    xmlDocument = w.ToXml();
                    ErrorCode = w.ErrorCode;
                }
                return xmlDocument.OuterXml;
            }
            string responseString = string.Empty;
            if (IsWebResponse)
            {
                try
                {
                    if (_webResponseStream.Length <= MAX_BUFFER_SIZE)
                    {
                        responseString = Encoding.UTF8.GetString(_webResponseStream.ToArray());
                    }
                    else
                    {
                        responseString = ReadFromBuffer(_webResponseStream);
                    }
                }
                catch (Exception ex)
                {
                    Logger.Exception(ex, false);
                    using (ExceptionWriter w = new ExceptionWriter(ex))
                    {
                        xmlDocument = w.ToXml();
                        ErrorCode = w.ErrorCode;
                    }
                    return xmlDocument.OuterXml;
                }
                // With no body, or an empty one, the result is just the empty root element, such
                // as <result />.
                if (!Helper.IsNullOrEmpty(responseString))
                {
                    try
                    {
                        using (Xml xml = new Xml(responseString))
                        {
                            // The received document is returned unchanged when its root already
                            // has the expected name or no name is required; otherwise its root is
                            // copied under the empty root, so <data/> becomes <result><data
                            // /></result>.
                            if (xml.DocumentElement?.Name == RootElementName || Helper.IsNullOrEmpty(RootElementName))
                            {
                                xmlDocument = xml;
                            }
                            else
                            {
                                XmlNode element = xmlDocument.FirstChild;
                                element.AppendChild(element.OwnerDocument.ImportNode(xml.DocumentElement, true));
                            }
                        }
                    }
                    catch (Exception t)
                    {
                        Logger.Exception(t, false);
                        using (ExceptionWriter w = new ExceptionWriter(t))
                        {
                            xmlDocument = w.ToXml();
                            ErrorCode = w.ErrorCode;
                        }
                    }
                }
            }
            return xmlDocument.OuterXml;
        }

        private string ReadFromBuffer(MemoryStream stream)
        {
            string outString = string.Empty;
            Decoder decoder = Encoding.UTF8.GetDecoder();
            // Reading starts from the beginning whatever position earlier reads left.
            stream.Position = 0L;
            while(stream.Position < stream.Length)
            {
                int count = stream.Read(bytes, 0, bytes.Length);
                // One Decoder is kept across chunks so a multi-byte UTF-8 character split at a
                // chunk edge is completed on the next read; a 1,200,000-byte body is read as
                // 524288, 524288 and 151424 bytes.
                int charCount = decoder.GetCharCount(bytes, 0, count);
                char[] chars = new char[charCount];
                charCount = decoder.GetChars(bytes, 0, count, chars, 0);
                outString += new string(chars, 0, charCount);
            }

            return outString;
        }
    }
}
