/*
 * Builds the https addresses of the remote update server's upgrade endpoints and posts XML to
 * them, and separately frames strings on a stream with a two-byte length prefix. RemoteServerUrl
 * composes its base address once, in its constructor, from protocol, server name and port, and
 * each Uri property appends a fixed path to it. invokeWebMethod is static and takes one of those
 * Uris together with the XML element to send. StreamString keeps no state beyond the wrapped
 * stream, so a ReadString on one side must match a WriteString on the other for the framing to
 * line up.
 */
using System;
using System.Configuration;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Text;
using System.Xml;
using System.Diagnostics;
using System.Security.Cryptography.X509Certificates;

namespace valvivex.update
{
    public class RemoteServerUrl
    {
        #region "konstanty"

        public readonly string serverPort;
        public readonly string serverProtocol = "https";

        #endregion

        #region "promenne"

        private string baseServerUrl;
        private string localServerName;

        #endregion

        /// <summary>
        /// url pro vzdaleny server valvivex.update
        /// protokol https
        /// </summary>
        /// <param name="serverName">jmeno serveru</param>
        /// <param name="serverport">port</param>
        /// <exception cref="ArgumentException">null</exception>
        public RemoteServerUrl(string serverName, string serverport)
        {
            if (String.IsNullOrEmpty(serverName)) throw new ArgumentException("serverName");
            if (String.IsNullOrEmpty(serverport)) throw new ArgumentException("serverport");
            serverPort = serverport;
            localServerName = serverName; 
            baseServerUrl = makeBaseServerUrl();
        }

        /// <summary>
        /// vrati url pro uklid logu instalace
        /// </summary>
        public Uri CleanUrl
        {
            get
            {
                return new Uri(String.Format("{0}upgrade/CleanInstallLogs", baseServerUrl));
            }
        }

        /// <summary>
        /// vrati url pro stažení souboru s dostupnými webovými balíčky
        /// </summary>
        public Uri GetServerUpdatesUrl
        {
            get
            {
                return new Uri(String.Format("{0}upgrade/GetServerUpdates", baseServerUrl));
            }
        }

        /// <summary>
        /// vrací url pro zahájení instalace na serveru, vstup xml package
        /// </summary>
        public Uri InstallUrl
        {
            get
            {
                return new Uri(String.Format("{0}upgrade/InstallServerUpdate", baseServerUrl));
            }
        }


        /// <summary>
        /// obsluha post http/https serveru;
        /// uzivatelem zvoleny upgrade
        /// </summary>
        /// <param name="input">vstup Document element (CustomSetting nebo HotfixInfo)</param>
        /// <param name="url">Url přístupu na path server</param>
        /// <returns>XmlWebPackage Element</returns>
        public static XmlElement invokeWebMethod(XmlElement input, Uri url)
        {
            try
            {
                var request = (HttpWebRequest) WebRequest.Create(url);
                var settingsReader = ConfigurationManager.AppSettings;
                var m_proxy = settingsReader["proxy"];
                // An appSetting "proxy" that is missing, blank or "0" makes the request go direct;
                // any other value uses the system default proxy.
                if (string.IsNullOrWhiteSpace(m_proxy) || "0".Equals(m_proxy))
                {
                    request.Proxy = null;
                }
                else
                {
                    request.Proxy = WebRequest.DefaultWebProxy;
                }
                // A null input is sent as an empty body, and the response body is then not parsed,
                // so the method returns the root of an empty XmlDocument, which is null.
                string profile = input != null ? input.OuterXml : "";
                byte[] bytedata = Encoding.UTF8.GetBytes(profile);
                request.Method = "POST";
                request.ContentType = "text/xml";
                request.ContentLength = bytedata.Length;
                // The body length is declared up front and sent in one piece; with
                // Expect100Continue off, the body follows the headers without waiting for an
                // interim 100 reply.
                request.SendChunked = false;

                request.ServicePoint.Expect100Continue = false;
                request.KeepAlive = false;
                using (Stream requestStream = request.GetRequestStream())
                {
                    requestStream.Write(bytedata, 0, bytedata.Length);
                }
                using (var response = (HttpWebResponse) request.GetResponse())
                {
                    var doc1 = new XmlDocument();
                    if (input != null)
                    {
                        using (Stream responseStream = response.GetResponseStream())
                        {
                            doc1.Load(responseStream);
                        }
                    }
                    return doc1.DocumentElement;
                }
            }
            catch (WebException ex)
            {
                // On an HTTP error the server's body is copied out and traced as UTF-8 text, then
                // the exception is rethrown with throw, so callers still get the original
                // WebException and its stack trace.
                if (ex.Response != null)
                {
                    Stream respStream = ex.Response.GetResponseStream();
                    if (respStream != null)
                    {
                        using (respStream)
                        {
                            using (var memStream = new MemoryStream())
                            {
                                respStream.CopyTo(memStream);
                                Trace.WriteLine(Encoding.UTF8.GetString(memStream.ToArray()));
                            }
                        }
                    }
                }
                Trace.WriteLine(ex.ToString());
                throw;
            }
            catch (Exception ex2)
            {
                Trace.WriteLine(ex2.ToString());
                throw;
            }
        }

        /// <summary>
        /// vytvoří url pro server v rámci prefixu http/https
        /// </summary>
        /// <returns>base url pro server</returns>
        private string makeBaseServerUrl()
        {
            return string.Format("{0}://{1}:{2}/", serverProtocol, localServerName, serverPort);
        }
    }

    /// <summary>
    /// Třida čtení a zápisu ze stream 
    /// </summary>
    public class StreamString
    {
        private Stream ioStream;
        private UnicodeEncoding streamEncoding;

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="ioStream"></param>
        public StreamString(Stream ioStream)
        {
            this.ioStream = ioStream;
            streamEncoding = new UnicodeEncoding();
        }

        /// <summary>
        /// načte string ze streamu
        /// </summary>
        /// <returns>string ze streamu</returns>
        public string ReadString()
        {
            int len;
            // The length prefix is two bytes, high byte first: the bytes 1 and 44 give 1*256+44 =
            // 300 bytes of UTF-16 text to read.
            len = ioStream.ReadByte() * 256;
            len += ioStream.ReadByte();
            var inBuffer = new byte[len];
            ioStream.Read(inBuffer, 0, len);

            return streamEncoding.GetString(inBuffer);
        }

        /// <summary>
        /// zapíše string do streamu
        /// </summary>
        /// <param name="outString">string pro zapis</param>
        /// <returns>pocet bytu zapsaných do streamu</returns>
        public int WriteString(string outString)
        {
            byte[] outBuffer = streamEncoding.GetBytes(outString);
            int len = outBuffer.Length;
            // The prefix can hold at most 65535, so a longer encoding is cut to that many bytes
            // and the rest of the buffer is not written.
            if (len > UInt16.MaxValue)
            {
                len = (int) UInt16.MaxValue;
            }
            // For a 300-byte buffer this writes 300/256 = 1 and 300 & 255 = 44, the pair
            // ReadString decodes back to 300.
            ioStream.WriteByte((byte) (len/256));
            ioStream.WriteByte((byte) (len & 255));
            ioStream.Write(outBuffer, 0, len);
            ioStream.Flush();

            // The count includes the two prefix bytes; "ab" encodes to 4 bytes and returns 6.
            return outBuffer.Length + 2;
        }
    }
}
