/*
 * Builds and extends a feedback document that reports the server products recorded in deploy.xml.
 * The document travels as a URL-encoded, base64 text of BZip2-compressed XML.
 * CreateNewFeedbackDocument builds a fresh feedback root with machine details.
 * AppendToFeedbackDocument decodes an incoming document and adds a product section only if one is
 * not already there. Both get that section from InstalledProductInfos, which wraps one
 * InstalledProductInfo per deploy/product element, and each of those turns its s children into
 * installedInfoEx elements. A second namespace reads a version marker out of doktorsrv.exe.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using System.Text.RegularExpressions;
using System.Runtime.InteropServices;
using System.Xml;
using System.IO;
using ICSharpCode.SharpZipLib.BZip2;
using System.Web;
using valvivex.update;
using doktorsrvversionfinder;
using DialogUpgrade;


namespace feedbackDocument
{

    /// <summary>
    /// A class that append server succesfull installed packages in XML Document
    /// </summary>    
    public class FeedbackDocument
    {
        /// <summary>
        /// Appends product installed in given folder to given documetnement
        /// </summary>
        /// <param name="querystring">Unescaped querystring</param>
        /// <param name="serverdeploypath">Deploy.xml path</param>       
        /// <returns>Updated documentement</returns>
        public static string AppendToFeedbackDocument(string querystring, string serverdeploypath,OriginEnum origin)
        {
            // These argument checks run outside the try block, so they throw to the caller; any
            // later failure instead returns the input unchanged.
            if (string.IsNullOrEmpty(serverdeploypath))
                throw new ArgumentException("serverdeploypath");
            if (string.IsNullOrEmpty(querystring))
                throw new ArgumentException("querystring");


            string result = null;
            try
            {
                XmlDocument resultDoc = new XmlDocument();
                // With no resolver, loading does not fetch external DTDs or entities referenced by
                // the incoming XML.
                resultDoc.XmlResolver = null;


                // Decoding runs URL-decode, then base64, then BZip2, then XML parse, the exact
                // reverse of convertXmlDocumentToQueryString.
                string base64Data = HttpUtility.UrlDecode(querystring);
                byte[] compresseddata = Convert.FromBase64String(base64Data);
                using (MemoryStream ms = new MemoryStream(compresseddata))
                using (BZip2InputStream uc = new BZip2InputStream(ms))
                {
                    resultDoc.Load(uc);
                }
                // The version attribute is forced to "1" whatever the incoming document carried.
                resultDoc.DocumentElement.SetAttribute("version", "1");
                InstalledProductInfos infos = new InstalledProductInfos(serverdeploypath);
                XmlNode cgmserverProductUpdate = infos.ToFeedbackFormat(origin);
                if (cgmserverProductUpdate != null)
                {
                    // The lookup expects the root to be named feedback. If a child with the
                    // section's name (ServerProducts) already exists, it is left as is, so
                    // repeated calls add no duplicate and never refresh it.
                    XmlNode existing = resultDoc.SelectSingleNode(string.Format("feedback/{0}", cgmserverProductUpdate.Name));
                    if (existing == null)
                        resultDoc.DocumentElement.AppendChild(resultDoc.ImportNode(cgmserverProductUpdate, true).CloneNode(true));
                }


                // The document is re-encoded the same way so the caller gets a query-string value
                // again.
                result = convertXmlDocumentToQueryString(resultDoc);

            }
            catch (Exception ex)
            {

                System.Diagnostics.Trace.WriteLine(ex.ToString());
                // Any decode, parse or deploy.xml failure returns the original string, so the
                // caller still has something to send.
                return querystring;
            }

            return result;
        }

        
        /// <summary>
        /// Creates new documentement with given product informations
        /// </summary>
        /// <param name="serverdeploypath">deploy.xml path</param>
        /// <returns>Update documentement</returns>
        public static string CreateNewFeedbackDocument(string serverdeploypath, OriginEnum origin)
        {
            // On failure the method returns this initial null.
            string result= null;
            if(string.IsNullOrEmpty(serverdeploypath))
                throw new ArgumentException("serverdeploypath");

            try
            {
                XmlDocument resultDoc = new XmlDocument
                                            {XmlResolver = null};
                XmlElement feedbackel = resultDoc.CreateElement("feedback");



                feedbackel.SetAttribute("os", Environment.OSVersion.ToString());
                feedbackel.SetAttribute("computer", Environment.MachineName);
                feedbackel.SetAttribute("version", "1");
                InstalledProductInfos infos = new InstalledProductInfos(serverdeploypath);
                XmlNode cgmserverProductUpdate = infos.ToFeedbackFormat(origin);
                // Null comes back when no product in deploy.xml has s entries; the feedback then
                // carries no product section.
                if (cgmserverProductUpdate != null)
                    feedbackel.AppendChild(resultDoc.ImportNode(cgmserverProductUpdate, true).CloneNode(true));

                // A separate try keeps a failing MachineId lookup from discarding the whole
                // document; the attribute is simply omitted.
                try
                {
                    string machineId = MachineId.ID;
                    if (machineId!=null)
                        feedbackel.SetAttribute("machineId", machineId);
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(ex.ToString());
                }

                resultDoc.AppendChild(feedbackel);

                result = convertXmlDocumentToQueryString(resultDoc);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
                // The result is assigned only as the last step of the try, so any failure here
                // returns null.
                return result;
            }
            
            return result;
        }

        private static string convertXmlDocumentToQueryString(XmlDocument resultDoc)
        {
            string result;
            using (MemoryStream ms = new MemoryStream())
            {
                // Disposing the BZip2 stream writes its final compressed block; reading the buffer
                // before this block ends would give truncated data.
                using (BZip2OutputStream outs = new BZip2OutputStream(ms))
                {
                    resultDoc.Save(outs);
                    outs.Flush();
                }
                ms.Close();
                // ToArray still returns the written bytes after the MemoryStream is closed.
                byte[] compresseddata = ms.ToArray();

                string buf = Convert.ToBase64String(compresseddata);
                byte[] ascii = Encoding.ASCII.GetBytes(buf);
                // URL-encoding turns base64's '+', '/' and '=' into percent escapes so the text
                // survives inside a query string.
                result = HttpUtility.UrlEncode(ascii);
            }
            return result;
        }

    }

   
    

    #region anotherk

    /// <summary>
    /// Represents information about information that is stored in setup component msi
    /// </summary>
    public class InstalledProductInfo
    {
        /// <summary>
        /// Holds one entry per s element of the product node, in document order.
        /// </summary>
        private List<InstalledInfo> hfinfos = new List<InstalledInfo>();

        /// <exception cref="ArgumentException">productnode is null</exception>
        /// <exception cref="NullReferenceException"></exception>
        /// <exception cref="InvalidCastException"></exception>
        /// <exception cref="ArgumentNullException"></exception>
        /// <exception cref="FormatException"></exception>
        /// <exception cref="OverflowException"></exception>
        /// <exception cref="XmlException"></exception>
        public InstalledProductInfo(XmlNode productnode)
        {
            if (productnode == null)
                throw new ArgumentException("productnode");

            // Each s child must be an element, and parsing is delegated to InstalledInfo; its
            // exceptions leave the constructor.
            foreach (XmlNode sNode in productnode.SelectNodes("s"))
            {
                InstalledInfo ipi = InstalledInfo.LoadFromDeployXmlElement((XmlElement)sNode);
                hfinfos.Add(ipi);
            }
        }

        /// <summary>
        /// Returns informations in format for sending informations to update web service
        /// </summary>
        /// <exception cref="InvalidCastException"></exception>
        /// <exception cref="NullReferenceException"></exception>
        /// <exception cref="XmlException"></exception>
        public XmlNode ToFeedbackFormat()
        {
            XmlNode result = null;
            // A product with no s entries yields null, and InstalledProductInfos then leaves it
            // out.
            if (hfinfos.Count > 0)
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml("<productInstalledInfos/>");
                // The product code on the wrapper is taken from the first entry only.
                doc.DocumentElement.SetAttribute("productCode", hfinfos[0].ProductCode);


                foreach (InstalledInfo ipi in hfinfos)
                {
                    XmlElement installedInfoEx = IInstalledInfoExToXml(doc, ipi);
                    doc.DocumentElement.AppendChild(installedInfoEx);
                }
                result = doc.DocumentElement;
            }


            return result;
        }

        private XmlElement IInstalledInfoExToXml(XmlDocument doc, IInstalledInfoEx installedInfoEx)
        {
            XmlElement result = doc.CreateElement("installedInfoEx");

            // The install date is written in XML date format with the local time offset.
            result.SetAttribute("installedDate", XmlConvert.ToString(installedInfoEx.InstalledDate, XmlDateTimeSerializationMode.Local));
            result.SetAttribute("lastSaveDateString", installedInfoEx.LastSaveDateString);
            result.SetAttribute("name", installedInfoEx.Name);
            result.SetAttribute("productCode", installedInfoEx.ProductCode);
            result.SetAttribute("revision", installedInfoEx.Revision);
            result.SetAttribute("version", installedInfoEx.Version);

            return result;
        }



    }

    /// <summary>
    /// Represents informations about installed products located in some place on disk. Based on deploy.xml
    /// </summary>
    public class InstalledProductInfos
    {
        //pribyvaje instance tykajici se jednotlivych produkto u nacitani z dep.xml
        private List<InstalledProductInfo> installedProductsInfo = new List<InstalledProductInfo>();

        /// <summary>
        /// Constructor
        /// </summary>
        /// <exception cref="ArgumentException">deployxmlpath is null or empty</exception>
        /// <exception cref="ArgumentException"></exception>
        /// <exception cref="XmlException"></exception>
        /// <exception cref="FileNotFoundException"></exception>
        public InstalledProductInfos(string deployxmlpath)
        {
            // Both an empty path and a missing file throw ArgumentException before any XML is
            // read.
            if (string.IsNullOrEmpty(deployxmlpath))
                throw new ArgumentException("deployxmlpath");

            if (!File.Exists(deployxmlpath))
                throw new ArgumentException("deployxmlpath");

            XmlDocument bufferdoc = new XmlDocument();
            bufferdoc.Load(deployxmlpath);
            // Every product element directly under the deploy root becomes one
            // InstalledProductInfo; none are filtered here.
            foreach (XmlNode prodel in bufferdoc.SelectNodes("deploy/product"))
            {
                InstalledProductInfo productInfo = new InstalledProductInfo(prodel);
                installedProductsInfo.Add(productInfo);
            }


        }

        /// <summary>
        /// Returns documenent in format for sending to update web service
        /// </summary>
        public XmlNode ToFeedbackFormat(OriginEnum origin)
        {
            XmlNode result = null;

            XmlDocument doc = new XmlDocument();
            doc.LoadXml("<ServerProducts/>");
            // The origin is written as the enum member's name.
            doc.DocumentElement.SetAttribute("originFrom", origin.ToString());

            foreach (InstalledProductInfo installedProductInfo in installedProductsInfo)
            {
                XmlNode product = installedProductInfo.ToFeedbackFormat();
                if (product != null)
                {                   
                    // Each product node belongs to its own document, so it is imported before
                    // appending.
                    doc.DocumentElement.AppendChild(doc.ImportNode(product, true));
                    
                }
            }
            // The method returns null when every product was empty, even though the root element
            // was built.
            if (doc.DocumentElement.HasChildNodes)
                result = doc.DocumentElement;
                

            return result;
        }
    }



    #endregion anotherk
}

namespace doktorsrvversionfinder
{
    #region doktorsrv find version
    /// <summary>
    /// Finds a version string embedded in doktorsrv.exe inside the setup component's folder.
    /// </summary>
    internal class DoktorsrvHelper
    {
        public static string GetdoktorsrvVersion()
        {
            string result = null;

            // Matches text between "***DIALOGUPGRADE***|" and "|***DIALOGUPGRADE***"; VER cannot
            // contain '|'. For example "***DIALOGUPGRADE***|1.2.3|***DIALOGUPGRADE***" gives
            // "1.2.3".
            Regex regex = new Regex(@"\*\*\*DIALOGUPGRADE\*\*\*\|(?<VER>[^\|]*)\|\*\*\*DIALOGUPGRADE\*\*\*");

            string doktorsrvPath = getDoktorsrvPath();
             
            // The whole executable is read as ASCII text so the marker can be found among its
            // bytes.
            using(StreamReader reader=new StreamReader(doktorsrvPath, Encoding.ASCII))
            {
                string doktorsrvCode = reader.ReadToEnd();
                // Only the first occurrence is used; a missing marker throws ApplicationException
                // naming the file.
                Match matchres= regex.Match(doktorsrvCode);
                if (!matchres.Success)
                    throw new ApplicationException(string.Format("Soubor {0} neobsahuje informace o verzi ***DIALOGUPGRADE***|v.e.r|***DIALOGUPGRADE***",doktorsrvPath));

                if (result == null)
                    result = matchres.Groups["VER"].Value;

            }

            return result;
        }

        private static string getDoktorsrvPath()
        {
            string compopath = valvivex.update.UpgradeTool.GetSetupComponentDirectory(valvivex.constants.Constants.PCDOKTOR_PRODUCTCODE, valvivex.constants.Constants.SETUP_COMPONENT_GUID);
            string doktorsrvPath = Path.Combine(compopath, "doktorsrv.exe");
            return doktorsrvPath;
        }
    }
    #endregion doktorsrv find version
}
