/*
 * Downloads the update service's response for one upgrade entry and stores it as an XML file,
 * logging in with the entry's Serial and Key. The constructor rejects null arguments.
 * CreateXmlUpdateFile fetches, parses and saves the response, and Dispose drops the stored
 * references.
 */
using System;
using System.IO;
using System.Xml;
using System.Net;
using System.Diagnostics;

namespace SynchroniseUpdates
{
    internal class XmlCreatorUpdateDocument : IDisposable
    {
        private bool disposed;
        private string filePath;
        private AisUpgradeInfo productLicenceInfo;
        private string updateServiceUrl;

       private BooleanSwitch XmlCreatorUpdateDocumentCSwitch = new BooleanSwitch("XmlCreatorUpdateDocumentCSwitch", "vytvareni serial.xml", "1");

        public XmlCreatorUpdateDocument(AisUpgradeInfo prLicInfo, string filepath, string url)
        {
            if (prLicInfo == null)
            {
                throw new ArgumentNullException("Nebyl zadan AisUpgradeInfo");
            }

            if (filepath == null)
            {
                throw new ArgumentNullException("nebyl zadana filepath");
            }

            if (url == null)
            {
                throw new ArgumentNullException("nebyl zadana url updateservice");
            }

            this.productLicenceInfo = prLicInfo;
            this.updateServiceUrl = url;
            this.filePath = filepath;
        }

        public void CreateXmlUpdateFile()
        {
            // Errors in downloading, parsing or saving are traced and swallowed, so the calling
            // loop moves on to the next entry.
            try
            {
                Trace.WriteLineIf(this.XmlCreatorUpdateDocumentCSwitch.Enabled, string.Format("+CreateXmlUpdateFile {0} | {1} | filepath {2}", this.XmlCreatorUpdateDocumentCSwitch.DisplayName, DateTime.Now.ToString("s"), this.filePath));

                using (var client = new WebClient())
                {
                    // Serial and Key are sent as the user name and password of the request.
                    client.Credentials = new NetworkCredential(this.productLicenceInfo.Serial, this.productLicenceInfo.Key);
                    byte[] xml = client.DownloadData(this.updateServiceUrl);
                    using (MemoryStream ms = new MemoryStream(xml))
                    {
                        XmlDocument xmlDoc = new XmlDocument();
                        // A null resolver keeps the parser from fetching DTDs or other external
                        // resources that the response refers to.
                        xmlDoc.XmlResolver = null;
                        // Parsing before saving means a response that is not well-formed XML
                        // throws here and is never written to the file.
                        xmlDoc.Load(ms);
                        Trace.WriteLine(string.Format("CreateXmlUpdateFile {0} | filepath {1}", DateTime.Now.ToString("s"), this.filePath));
                        // Rewrites the parsed document, replacing any earlier file for this
                        // Serial.
                        xmlDoc.Save(this.filePath);
                    }
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine("Exception: " + ex.ToString());
            }

            Trace.WriteLineIf(this.XmlCreatorUpdateDocumentCSwitch.Enabled, string.Format("-CreateXmlUpdateFile {0} | {1} |filepath {2}", this.XmlCreatorUpdateDocumentCSwitch.DisplayName, DateTime.Now.ToString("s"), this.filePath));
        }

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// References are cleared only on the first call; later calls change nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    this.productLicenceInfo = null;
                    this.updateServiceUrl = null;
                    this.filePath = null;
                }
            }
            this.disposed = true;
        }
    }
}
