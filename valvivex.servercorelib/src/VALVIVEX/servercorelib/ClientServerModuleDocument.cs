/*
 * Collects hotfix descriptions from client packages. Every file ending in mxx under the client
 * application directory is checked for a zip signature, its zip comment is parsed as XML, and the
 * result is wrapped in a hotfixInfo element with the package's file name and size.
 * filterServerVersionCondition then decides, per package, whether it joins the returned
 * hotfixInfoCollection element. A package that fails to read or parse is traced and skipped, and
 * null is returned when no package qualifies.
 */
using valvivex.constants;
using valvivex.serverupdatelib;
using valvivex.update;
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Xml;

namespace valvivex.servercorelib
{
    public class ClientServerModuleDocument
    {
        /**
* vrací root element inner xml dokumentu pro hotfix mxx,
* valvivex=2013.12.11|hotfixInfoCollection|([hotfix|replacement|autofix]|not)
*/
        public static XmlElement GetUpdatesDocumentFromClientDir()
        {
            var clientDir = CgmserverInfo.GetMxxDirPath(CgmserverInfo.DirType.CgmserverUsersideApplication); // zdroj dat je v mxx kde jsou cache ostatni jako exe

            // Each hotfixInfo is built in its own temporary XmlDocument, so it must be imported
            // into this document before being appended; appending a node from another document
            // would throw.
            var retValXmlDoc = new XmlDocument();
            var hotfixInfoCollectionNode = retValXmlDoc.CreateElement("hotfixInfoCollection");

            // The pattern has no dot, so any name ending in mxx matches, in every subdirectory.
            // This call sits outside the per-package try, so a missing directory throws to the
            // caller.
            var mxxpackages = Directory.GetFiles(clientDir, "*mxx", SearchOption.AllDirectories);
            foreach (var clientPackage in mxxpackages)
            {
                try
                {
                    var hotfixInfoNode = getXmlOfHotfixInfo(clientPackage);
                    if (hotfixInfoNode != null)
                    {
                        bool addToHfCollections = false;
                        // The false passed in is only a starting value; the filter sets the result
                        // itself.
                        addToHfCollections = filterServerVersionCondition(hotfixInfoNode, addToHfCollections);

                        if (addToHfCollections)
                        {
                            hotfixInfoCollectionNode.AppendChild(retValXmlDoc.ImportNode(hotfixInfoNode, true));
                        }
                    }
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(string.Format("EXCEPTION|{0}|GetUpdatesDocumentFromClientDir:{1}", DateTime.Now.ToString("o"), clientPackage));
                    Trace.WriteLine(ex.ToString());
                }
            }
            // The returned element belongs to retValXmlDoc but is not attached as its document
            // element. Callers that place it in another document must import it.
            return hotfixInfoCollectionNode.HasChildNodes ? (XmlElement)hotfixInfoCollectionNode : null;
        }

        /// <summary>
        /// A package can be dropped only when all of these hold: its productCode is
        /// Constants.PCDOKTOR_PRODUCTCODE, the VendorProduct configuration file exists, and the
        /// reported net type is "2". Even then it is kept if it has no requiredServerVersion, if
        /// requiredServerVersion equals its own serverVersion, or if VersionComparer.compareVersion
        /// of the required and installed server versions is zero or less.
        /// </summary>
        private static bool filterServerVersionCondition(XmlElement hotfixInfoEl, bool addToHfCollections)
        {
            // The path is relative to the wrapper built in getXmlOfHotfixInfo, so the zip
            // comment's root element must be summaryInfo. Without a productCode text node this
            // line throws, and the caller's catch skips the package.
            string productCode = hotfixInfoEl.SelectSingleNode("summaryInfo/productCode/text()").Value;
            if (productCode == Constants.PCDOKTOR_PRODUCTCODE) {
                var pcDoktorCfgFileExist = System.IO.File.Exists(VendorProduct.CONFIGFILE_PATH);
                if (pcDoktorCfgFileExist)
                {
                    string nettype = "0";
                    string doktorsrvVersion = "";
                    PcdoktorInfoHelper.GetPcNettypeAndServerVersion(ref doktorsrvVersion, ref nettype);
                    Trace.WriteLine(string.Format("filterServerVersionCondition doktorsrvVersion {0} nettype {1}", doktorsrvVersion, nettype));
                    if (nettype == "2")
                    {
                        // PC DLF - Type C: VALVIVEX-DOKTORSRV-SERVERUPGRADE ==> podmínka na verzi VALVIVEX Serveru
                        // obdobně pro CYTOREPORT
                        Trace.WriteLine(string.Format("filterServerVersionCondition nettype 2"));
                        string serverVersion = null;
                        string requiredServerVersion = null;
                        // Missing serverVersion or requiredServerVersion nodes leave the value
                        // null rather than throwing, and a null or empty requiredServerVersion
                        // keeps the package.
                        var node = hotfixInfoEl.SelectSingleNode("summaryInfo/serverVersion/text()");
                        // <serverVersion>2014.03.13.0917.0005</serverVersion>
                        if (node != null) serverVersion = node.Value;
                        node = hotfixInfoEl.SelectSingleNode("summaryInfo/requiredServerVersion/text()");
                        // <requiredServerVersion>2014.03.12.0917.0001</requiredServerVersion>
                        if (node != null) requiredServerVersion = node.Value;
                        Trace.WriteLine(string.Format("serversion {0} requireserverVersion {1}", serverVersion, requiredServerVersion));

                        if (string.IsNullOrEmpty(requiredServerVersion))
                        {
                            addToHfCollections = true;
                        }
                        else if (requiredServerVersion == serverVersion)
                        {
                            addToHfCollections = true;
                        }
                        else if (VersionComparer.compareVersion(requiredServerVersion, doktorsrvVersion) <= 0)
                        {
                            // VALVIVEX server je v aktualni verzi nebo v novejsi
                            addToHfCollections = true;
                        }
                    }
                    else
                    {
                        addToHfCollections = true;
                    }
                }
                else
                { // je to doktor bez serveru
                    addToHfCollections = true;
                }
            } else
            {
                // nebyl to PCDOKTOR_PRODUCTCODE
                addToHfCollections = true;
            }
            Trace.WriteLine(string.Format("result {0}", addToHfCollections.ToString()));
            return addToHfCollections;
        }

        /// <summary>
        /// Returns the root element of the XML held in the package's zip comment and reports the
        /// package length through fileSize. The result is null when the file is shorter than two
        /// bytes, when its first two bytes differ from the two fixed values checked here, or when
        /// any step throws. fileSize is written only after that check passes.
        /// </summary>
        private static System.Xml.XmlElement getMxxSummaryInfo(string clientPackagepath, ref long fileSize)
        {
            Trace.WriteLine(string.Format(string.Format("{0} +getMxxSummaryInfo {1}", DateTime.Now.ToString("s"), clientPackagepath)));
            XmlElement retVal = null;
            try
            {
                using (
                    FileStream readingStream = new FileStream(clientPackagepath, FileMode.Open, System.IO.FileAccess.Read,
                                                              System.IO.FileShare.Read))
                {
                    byte[] twoFirstBytes = new byte[2];
                    if (readingStream.Read(twoFirstBytes, 0, twoFirstBytes.Length) == 2 && twoFirstBytes[0] == 80 &&
                        twoFirstBytes[1] == 75)
                    {
                        // Seeking to the end yields the length in bytes, and the stream is rewound
                        // before the zip reader takes it over.
                        long dummy = readingStream.Seek(0, SeekOrigin.End);
                        fileSize = dummy; // musim zjistit velikost filu
                        readingStream.Seek(0, SeekOrigin.Begin);
                        using (ICSharpCode.SharpZipLib.Zip.ZipFile zip = new ICSharpCode.SharpZipLib.Zip.ZipFile(readingStream))
                        {
                            string aComment = zip.ZipFileComment;
                            //string to bytes
                            var textEncoding = System.Threading.Thread.CurrentThread.CurrentCulture.TextInfo.OEMCodePage;
                            var encoding = Encoding.GetEncoding(textEncoding);
                            byte[] bytes = encoding.GetBytes(aComment);
                            //bytes to xml
                            XmlDocument xmlDoc = new XmlDocument();
                            // With no resolver set, external DTDs and entities referenced by the
                            // comment are not fetched.
                            xmlDoc.XmlResolver = null;
                            using (MemoryStream memstream = new MemoryStream(bytes))
                            {
                                xmlDoc.Load(memstream);
                                retVal = xmlDoc.DocumentElement;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
                return null;
            }
            return retVal;
        }

        /// <summary>
        /// Wraps the summary as hotfixInfo containing the summary root, then hotfixFullFileName
        /// (the file name without its directory), hotfixSize (the size in bytes) and an empty
        /// hotfixExeSize. Returns null when no summary could be read, so that package is not
        /// listed.
        /// </summary>
        private static XmlElement getXmlOfHotfixInfo(string clientPackagepath)
        {
            XmlElement hotfixInfoNode = null;
            long fileSize = 0;
            XmlElement summaryInfoHotfixInfoNode = getMxxSummaryInfo(clientPackagepath, ref fileSize);
            if (summaryInfoHotfixInfoNode != null)
            {
                var tmpDoc = new XmlDocument();
                hotfixInfoNode = tmpDoc.CreateElement("hotfixInfo");

                hotfixInfoNode.AppendChild(tmpDoc.ImportNode(summaryInfoHotfixInfoNode, true));

                // hotfix full link
                var fileNameElement = tmpDoc.CreateElement("hotfixFullFileName");
                var fileNameText = tmpDoc.CreateTextNode(Path.GetFileName(clientPackagepath));
                fileNameElement.AppendChild(fileNameText);
                hotfixInfoNode.AppendChild(fileNameElement);

                var sizeElement = tmpDoc.CreateElement("hotfixSize");
                var sizeText = tmpDoc.CreateTextNode(fileSize.ToString());
                sizeElement.AppendChild(sizeText);
                hotfixInfoNode.AppendChild(sizeElement);

                var hftef = tmpDoc.CreateElement("hotfixExeFullFileName");

                var hftefs = tmpDoc.CreateElement("hotfixExeSize");

                // jmeno exe hotfixu ve mxx je jiz v pridavane casti summaryInfoNode
                hotfixInfoNode.AppendChild(hftefs);
            }
            return hotfixInfoNode;
        }

    }
}
