/*
 * Checks whether a server answers on its health endpoint and returns the answer as XML. The two
 * public TestAlive overloads accept the request as a COM stream or as a string. Both pass it to
 * the private Stream overload, which runs ServerAliveServices.TestIt and turns the response body
 * into an XmlDocument. The result is then written to the COM output stream or returned as a
 * string. When an error is handled by starter.ProcessException, the output becomes the fallback
 * "<response />" and the result is false.
 */
using VALVIVEX.Tools.Converters;
using VALVIVEX.Tools.Helpers;
using Newtonsoft.Json;
using System;
using System.IO;
using System.Xml;
using System.Xml.Linq;

namespace VALVIVEX.Tools.ADEL
{
    class ServerAliveFactory : IDisposable
    {
        AdelComStarter starter;
        bool Disposed = false;
        public bool IsDisposed => Disposed;

        public ServerAliveFactory(AdelComStarter starter)
        {
            starter.WriteLog($"+{nameof(ServerAliveFactory)}", ".ctor");
            this.starter = starter;
        }

        #region Core
        public void Dispose()
        {
            if (Disposed)
                return;
            starter.WriteLog($"+{nameof(ServerAliveFactory)}", nameof(Dispose));
            Disposed = true;
            starter = null;
        }
        #endregion

        /// <summary>
        /// outputXml starts as an empty document. If the reply was neither JSON nor XML it stays
        /// empty, and only its empty OuterXml is written to outputStream.
        /// </summary>
        public bool TestAlive(System.Runtime.InteropServices.ComTypes.IStream inputStream, System.Runtime.InteropServices.ComTypes.IStream outputStream)
        {
            bool isAlive = false;
            starter.ResetLastError();

            starter.WriteLog($"+{nameof(ServerAliveFactory)}.{nameof(TestAlive)}Xml");
            try
            {
                StreamAdaptor sa = new StreamAdaptor(outputStream);
                XmlDocument outputXml = new XmlDocument();
                isAlive = TestAlive(new StreamAdaptor(inputStream), ref outputXml);
                using (Converter converter = new Converter())
                {
                    MemoryStream ms = new MemoryStream(converter.ToBytes(outputXml.OuterXml));
                    converter.ToIStream(outputStream, ms);
                }
            }
            catch (Exception ex)
            {
                // Fallback output, so the caller's stream still holds a well-formed root element
                // after a handled failure.
                outputStream.ToIStream("<response />");
                if (!starter.ProcessException($"!{nameof(ServerAliveFactory)}.{nameof(TestAlive)}Xml", ex))
                    throw;
            }
            starter.WriteLog($"-{nameof(ServerAliveFactory)}.{nameof(TestAlive)}Xml", isAlive.ToString());
            return isAlive;
        }

        /// <summary>
        /// outputStream is a string out parameter here. It is null until the test finishes, then
        /// holds the XML text or the fallback.
        /// </summary>
        public bool TestAlive(string inputStream, out string outputStream)
        {
            bool isAlive = false;
            starter.ResetLastError();

            starter.WriteLog($"+{nameof(ServerAliveFactory)}.{nameof(TestAlive)}Str");
            outputStream = null;
            try
            {
                XmlDocument outputXml = new XmlDocument();
                isAlive = TestAlive(new StringAdaptor(inputStream), ref outputXml);
                outputStream = outputXml.OuterXml;
            }
            catch (Exception ex)
            {
                outputStream = "<response />";
                if (!starter.ProcessException($"!{nameof(ServerAliveFactory)}.{nameof(TestAlive)}Str", ex))
                    throw;
            }
            starter.WriteLog($"+{nameof(ServerAliveFactory)}.{nameof(TestAlive)}Str", isAlive.ToString());
            return isAlive;
        }

        /// <summary>
        /// ref is needed because the JSON branch replaces the caller's document with the new one
        /// built by DeserializeXmlNode. The XML branch instead loads into the document it was
        /// given.
        /// </summary>
        bool TestAlive(Stream inputStream, ref XmlDocument outputXml)
        {
            starter.WriteLog($"+{nameof(ServerAliveFactory)}.{nameof(TestAlive)}");
            bool isAlive = false;

            try
            {
                using (ServerAliveServices inner = new ServerAliveServices(starter))
                {
                    isAlive = inner.TestIt(inputStream);
                    // DeserializeXmlNode without a root name needs JSON with exactly one top-level
                    // property, and throws otherwise. isAlive is already set at that point, so a
                    // reply with a Success status but two top-level properties still returns true
                    // once ProcessException handles the error.
                    if (JsonHelper.IsJson(inner.ResponseBody))
                        outputXml = JsonConvert.DeserializeXmlNode(inner.ResponseBody);
                    else if (XmlHelpers.IsXml(inner.ResponseBody))
                    {
                        outputXml.LoadXml(inner.ResponseBody);
                    }
                }
            }
            catch (Exception ex)
            {
                XDocument doc = new XDocument(new XElement("response", new XElement("exception", ex.Message)));
                new StringAdaptor(doc.Root.ToString());
                if (!starter.ProcessException($"!{nameof(ServerAliveFactory)}.Tested", ex))
                    throw;
            }
            starter.WriteLog($"-{nameof(ServerAliveFactory)}.{nameof(TestAlive)}Xml");
            return isAlive;
        }
    }
}
