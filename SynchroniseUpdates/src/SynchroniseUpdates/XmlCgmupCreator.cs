/*
 * Builds, for one upgrade entry, an XML file whose updateInfos root gathers the applicable-package
 * elements that UpgradeTool returns for each of the entry's product codes. The constructor only
 * checks and stores the entry, the target path and the update service URL. CreateValvivexUpXmlFile
 * does all the work and writes the target path on every call.
 */
using System;
using System.Diagnostics;
using System.Xml;
using valvivex.lib;
using valvivex.serverupdatelib;
using valvivex.update;
namespace SynchroniseUpdates
{
    internal class XmlCgmupCreator : IDisposable
    {
        private bool disposed;
        private string filePath;
        private AisUpgradeInfo productLicenceInfo;
        private string updateServiceUrl;

        /// <summary>
        /// Enabled by default through its "1" default value unless configuration overrides it.
        /// </summary>
        private BooleanSwitch xmlValvivexCreatorSwitch = new BooleanSwitch("xmlValvivexCreatorSwitch", "vytvareni dbidCgmup.xml", "1");

        public XmlCgmupCreator(AisUpgradeInfo productLicInfo, string filepath, string url)
        {
            if (productLicInfo == null)
            {
                throw new System.ArgumentNullException("nebyl zadan productlicenceinfo");
            }

            if (filepath == null)
            {
                throw new System.ArgumentNullException("Nebyl zadan filepath");
            }

            if (url == null)
            {
                throw new System.ArgumentNullException("nebyla zadana url updateservice");
            }

            this.updateServiceUrl = url;
            this.filePath = filepath;
            this.productLicenceInfo = productLicInfo;
        }

        /// <summary>
        /// Product codes with no applicable packages add nothing, and an entry with no product
        /// codes yields a file holding only the empty root. Any failure is traced and rethrown,
        /// which also ends the calling createXmlCgmups pass.
        /// </summary>
        public void CreateValvivexUpXmlFile()
        {
            try
            {
                Trace.WriteLineIf(this.xmlValvivexCreatorSwitch.Enabled, string.Format("+{0}|{1}|", this.xmlValvivexCreatorSwitch.Enabled, DateTime.Now.ToString("s")));
                IUpgradeTool upgradeTools = new UpgradeTool();
                XmlDocument dbidcgmupDocument = new XmlDocument();
                dbidcgmupDocument.LoadXml("<updateInfos/>");
                foreach (string productCode in this.productLicenceInfo.ProductCodes)
                {
                    // These defaults go with every product code; only the PCDOKTOR code replaces
                    // them with the locally reported net type and version, and it keeps them when
                    // that lookup throws.
                    string valvivexNettype = "";
                    string valvivexVersion = "0";

                    if (productCode == valvivex.constants.Constants.PCDOKTOR_PRODUCTCODE)
                    {
                        try
                        {
                            PcdoktorInfoHelper.GetPcNettypeAndServerVersion(ref valvivexNettype, ref valvivexVersion);
                        }
                        catch (Exception exInfo)
                        {
                            Trace.WriteLine(exInfo.ToString());
                        }
                    }
                    Trace.WriteLineIf(this.xmlValvivexCreatorSwitch.Enabled, string.Format("+CreateValvivexUpXmlFile productcode {2}  nettype {0} version {1}", valvivexVersion, valvivexNettype, productCode), DateTime.Now.ToString("s"));
                    // Asks with the entry's Serial and Key; the two null arguments and the final
                    // false are the same for every product code.
                    XmlElement xmlCmgupElement = upgradeTools.GetXmlDocumentOfApplicablePackages(productCode, this.productLicenceInfo.Serial, this.productLicenceInfo.Key, null, null, valvivexNettype, this.updateServiceUrl, valvivexVersion, false);

                    if (xmlCmgupElement != null)
                    {
                        // ImportNode copies the element into this document, because XmlDocument
                        // refuses to append a node owned by another document.
                        dbidcgmupDocument.DocumentElement.AppendChild(dbidcgmupDocument.ImportNode(xmlCmgupElement, true));
                    }
                }

                Trace.WriteLine(string.Format("+cgmupscreator{0}|{1}|", DateTime.Now.ToString("s"), this.filePath));
                // Writes even when no product contributed, replacing any earlier file at this
                // path.
                dbidcgmupDocument.Save(this.filePath);
                Trace.WriteLineIf(this.xmlValvivexCreatorSwitch.Enabled, string.Format("-{0}|{1}|", this.xmlValvivexCreatorSwitch.Enabled, DateTime.Now.ToString("s")));
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine("exception: " + ex.ToString());
                throw;
            }
        }

        public void Dispose()
        {
        }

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
