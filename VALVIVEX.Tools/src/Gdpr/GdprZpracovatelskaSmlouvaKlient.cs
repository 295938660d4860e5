/*
 * Client for a SOAP agreement service that checks whether a customer has signed a processing
 * agreement and, if not, shows the agreement to sign. Both public methods start from a fixed
 * response skeleton, read the identifier type, serial number and product from the customer XML in
 * GetVarFromXML, and ask the service through a client built for each call by
 * CreateWebServiceClient. Any exception becomes MsgError content instead of being thrown, and the
 * response is serialized by XmlDocument2String, indented or not according to FormatResult.
 * SignAgreement also merges customer data returned by the service, turns the service's XSLT
 * template into an HTML page and opens it from the temp folder.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.Text;
using System.Xml;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Xml.Linq;
using System.Xml.Xsl;
using System.IO;
using TestZprSml.PAGA;
using valvivex.lib.Gdpr;

namespace VALVIVEX.Tools.Gdpr
{
    public class GdprZpracovatelskaSmlouvaKlient : IGdprZpracovatelskaSmlouvaKlient
    {
        private const string WS_ENDPOINT_URL = "https://agreements.example/csp/cds/PAG.Agreement.cls";

        /// <summary>
        /// Picks indented output in both public methods when true; by default the response is
        /// written on a single line.
        /// </summary>
        private bool bFormatResult = false;

        public bool FormatResult
        {
            get { return bFormatResult; }
            set { bFormatResult = value; }
        }

        public string IsAgreementSignedX(string sXMLCustomerData)
        {
            // Every element is created empty up front so that callers get the same shape whether
            // the call succeeds or fails.
            XDocument docResponse =
                new XDocument(
                    new XDeclaration("1.0", Encoding.UTF8.WebName, "no"),
                    new XElement("IsAgreementSignedResponse",
                        new XElement("IsAgreementSigned", ""),
                        new XElement("URLpath", ""),
                        new XElement("MsgError", ""),
                        new XElement("MsgInfo", ""),
                        new XElement("MsgWarn", "")
                    )
                );

            try
            {
                typeID pTypeID;
                product pTypeAIS;
                string sSerNum;

                // Throws when the customer XML is malformed or lacks typeID, Licence or TypAIS,
                // and the catch below turns that into MsgError.
                GetVarFromXML(sXMLCustomerData, out pTypeID, out sSerNum, out pTypeAIS);

                pagSigned pagAgreementSigned = CreateWebServiceClient().getSigned(pTypeID, sSerNum);

                // The value is inverted: to_sign true means signing is still needed, so it gives
                // "0", and false gives "1".
                docResponse.Element("IsAgreementSignedResponse").SetElementValue("IsAgreementSigned", pagAgreementSigned.to_sign ? "0" : "1");
                // Null service values are replaced with empty strings so that the element keeps
                // text.
                docResponse.Element("IsAgreementSignedResponse").SetElementValue("URLpath", pagAgreementSigned.pdfagreementref == null ? "" : pagAgreementSigned.pdfagreementref);
                docResponse.Element("IsAgreementSignedResponse").SetElementValue("MsgInfo", pagAgreementSigned.reason == null ? "" : pagAgreementSigned.reason);
            }
            catch (Exception exc)
            {
                docResponse = AddExceptionToResponse(docResponse, "IsAgreementSignedResponse", exc);
            }

            return XmlDocument2String(docResponse, bFormatResult ? Formatting.Indented : Formatting.None);
        }
      
        public string SignAgreement(string sXMLCustomerData)
        {
            string sResultXML = string.Empty;

            XDocument docResponse =
            new XDocument(
                new XDeclaration("1.0", Encoding.UTF8.WebName, "no"),
                new XElement("SignAgreementResponse",
                    new XElement("IsAgreementSigned", ""),

                    new XElement("AgreementVersion", ""),

                    new XElement("URLpath", ""),

                    new XElement("MsgError", ""),

                    new XElement("MsgInfo", ""),

                    new XElement("MsgWarn", "")
                )
            );

            try
            {
                typeID pTypeID;
                product pTypeAIS;
                string sSerNum;

                // The same parsing and status check as in IsAgreementSignedX, but here the client
                // is kept because a second call may follow.
                GetVarFromXML(sXMLCustomerData, out pTypeID, out sSerNum, out pTypeAIS);

                PAGAgreementSoapClient pagAgreement = CreateWebServiceClient();
                pagSigned pagAgreementSigned = pagAgreement.getSigned(pTypeID, sSerNum);

                docResponse.Element("SignAgreementResponse").SetElementValue("IsAgreementSigned", pagAgreementSigned.to_sign ? "0" : "1");

                // Only an unsigned agreement is generated and opened; for a signed one the stored
                // PDF reference and the reason are returned instead.
                if (pagAgreementSigned.to_sign)
                {
                    if (pagAgreementSigned.customer != null)
                    {
                        // The service's customer bytes are decoded as UTF-8 and their non-empty
                        // values override four fields of the caller's XML before the transform.
                        sXMLCustomerData = MergeXML(System.Text.Encoding.UTF8.GetString(pagAgreementSigned.customer), sXMLCustomerData);
                    }

                    // The template requested is the "GDPR" kind for the parsed product; its text
                    // is an XSLT stylesheet, and its version is reported back to the caller.
                    agreementtemplate pagAgreementtemplate = pagAgreement.getAgreement(pTypeAIS, "GDPR");

                    docResponse.Element("SignAgreementResponse").SetElementValue("AgreementVersion", pagAgreementtemplate.version);

                    string xslt = System.Text.Encoding.UTF8.GetString(pagAgreementtemplate.text);
                    string res = XSLTransform(xslt, sXMLCustomerData);

                    // The page is written to a fixed name in the temp folder, so each call
                    // overwrites the previous page, and the path is not included in the response.
                    string tempPath = Path.GetTempPath();
                    string docPath = Path.Combine(tempPath, "ZpracSmlouva.html");
                    File.WriteAllText(docPath, res, Encoding.GetEncoding("utf-8"));
                    // Opens the HTML file with the program associated with it and returns without
                    // waiting.
                    Process.Start(docPath);
                }
                else
                {
                    docResponse.Element("SignAgreementResponse").SetElementValue("URLpath", pagAgreementSigned.pdfagreementref == null ? "" : pagAgreementSigned.pdfagreementref);
                    docResponse.Element("SignAgreementResponse").SetElementValue("MsgInfo", pagAgreementSigned.reason == null ? "" : pagAgreementSigned.reason);
                }
            }
            catch (Exception exc)
            {
                docResponse = AddExceptionToResponse(docResponse, "SignAgreementResponse", exc);
            }
            finally
            {
                // Serializing in finally means that the response from the catch, with its
                // MsgError, is also the one returned.
                sResultXML = XmlDocument2String(docResponse, bFormatResult ? Formatting.Indented : Formatting.None);
            }

            return sResultXML;
        }

        /// <summary>
        /// Builds a fresh client from app settings on every call. Transport security means the
        /// endpoint has to be https.
        /// </summary>
        private static PAGAgreementSoapClient CreateWebServiceClient()
        {
            BasicHttpBinding simpleBinding = new BasicHttpBinding
            {
                TransferMode = TransferMode.Buffered
            };

            string proxy = ConfigurationManager.AppSettings["proxy"];
            // A missing, blank or "0" proxy setting turns the system proxy off; any other value
            // turns it on.
            if (string.IsNullOrWhiteSpace(proxy) || "0".Equals(proxy))
            {
                simpleBinding.UseDefaultWebProxy = false;
                simpleBinding.BypassProxyOnLocal = true;
            }
            else
            {
                simpleBinding.UseDefaultWebProxy = true;
                simpleBinding.BypassProxyOnLocal = false;
            }

            simpleBinding.Security.Mode = BasicHttpSecurityMode.Transport;
            // 500 * 1000000 is 500,000,000 bytes, which still fits in an int. In buffered mode WCF
            // requires MaxBufferSize to equal MaxReceivedMessageSize, so the two values are kept
            // the same.
            simpleBinding.MaxReceivedMessageSize = 500 * 1000000;
            simpleBinding.MaxBufferSize = 500 * 1000000;
            simpleBinding.MaxBufferPoolSize = 524288L;

            XmlDictionaryReaderQuotas readerQuotas = new XmlDictionaryReaderQuotas
            {
                MaxStringContentLength = int.MaxValue,
                MaxArrayLength = int.MaxValue,
                MaxBytesPerRead = int.MaxValue,
                MaxDepth = int.MaxValue,
                MaxNameTableCharCount = int.MaxValue
            };
            simpleBinding.ReaderQuotas = readerQuotas;


            // Wrapping the binding in a CustomBinding exposes its transport element, whose
            // keep-alive switch BasicHttpBinding does not offer.
            CustomBinding customBinding = new CustomBinding(simpleBinding);
            // With Transport security the element found is the HTTPS transport, which derives from
            // HttpTransportBindingElement, so Find still returns it.
            HttpTransportBindingElement httpBindingElement = customBinding.Elements.Find<HttpTransportBindingElement>();


            string keepalive = ConfigurationManager.AppSettings["keepalive"];
            // A missing, blank or "0" keepalive setting disables keep-alive; any other value
            // enables it.
            if ("0".Equals(keepalive) || string.IsNullOrWhiteSpace(keepalive))
            {
                httpBindingElement.KeepAliveEnabled = false;
            }
            else
            {
                httpBindingElement.KeepAliveEnabled = true;
            }

            // The setting "gdprUrl" points the client at another agreements server.
            string ebookingUrl = ConfigurationManager.AppSettings["gdprUrl"] ?? WS_ENDPOINT_URL;
            Trace.WriteLine(String.Format("ebookingUrl: {0}", ebookingUrl));
            // A malformed gdprUrl makes new Uri throw here, and the caller's catch reports it in
            // MsgError.
            EndpointAddress endpointAddress = new EndpointAddress(new Uri(ebookingUrl));

            return new PAGAgreementSoapClient(customBinding, endpointAddress);
        }

        /// <summary>
        /// Returns the text of customer/&lt;ValueName&gt;, or an empty string when that node is
        /// missing, since the NullReferenceException is caught. LoadXml is outside the try, so
        /// malformed XML is thrown to the caller. The null resolver keeps external references in
        /// the XML from being resolved.
        /// </summary>
        private static string GetValueFromARESXML(string sXmlARES, string ValueName)
        {
            string sValue = string.Empty;
            XmlDocument xmlDocRES = new XmlDocument();
            xmlDocRES.XmlResolver = null;
            xmlDocRES.LoadXml(sXmlARES);
            try
            {
                if (!string.IsNullOrEmpty(xmlDocRES.SelectSingleNode("customer/" + ValueName).InnerText))
                {
                    sValue = xmlDocRES.SelectSingleNode("customer/" + ValueName).InnerText;
                }
            }
            catch (Exception)
            {
                sValue = string.Empty;
            }
            return sValue;
        }

        /// <summary>
        /// Copies clientname, clientico, clientstreet and clientpccity from the first XML into the
        /// second when they are non-empty. Each target node must already exist, or assigning
        /// InnerText throws.
        /// </summary>
        private static string MergeXML(string sXmlARES, string sXmlCustomerData)
        {
            XmlDocument xmlDocCustomerData = new XmlDocument();
            xmlDocCustomerData.LoadXml(sXmlCustomerData);

            string sValue = string.Empty;
            sValue = GetValueFromARESXML(sXmlARES, "clientname");
            if (!string.IsNullOrEmpty(sValue))
                xmlDocCustomerData.SelectSingleNode("customer/clientname").InnerText = sValue;

            sValue = GetValueFromARESXML(sXmlARES, "clientico");
            if (!string.IsNullOrEmpty(sValue))
                xmlDocCustomerData.SelectSingleNode("customer/clientico").InnerText = sValue;

            sValue = GetValueFromARESXML(sXmlARES, "clientstreet");
            if (!string.IsNullOrEmpty(sValue))
                xmlDocCustomerData.SelectSingleNode("customer/clientstreet").InnerText = sValue;

            sValue = GetValueFromARESXML(sXmlARES, "clientpccity");
            if (!string.IsNullOrEmpty(sValue))
                xmlDocCustomerData.SelectSingleNode("customer/clientpccity").InnerText = sValue;

            return xmlDocCustomerData.OuterXml;
        }

        /// <summary>
        /// MsgError ends up holding the plain message followed by a CDATA block with the message,
        /// the stack trace and, when present, the inner exception's message and stack trace.
        /// </summary>
        private XDocument AddExceptionToResponse(XDocument docResponse, string sRootNode, Exception e)
        {
            docResponse.Element(sRootNode).SetElementValue("MsgError", e.Message);

            string sExcMessages = string.Format("Exception Message: {0}\r\nException StackTrace: {1}\r\n",
                e.Message, e.StackTrace);

            if (e.InnerException != null)
            {
                sExcMessages += string.Format("InnerException Message: {0}\r\nInnerException StackTrace: {1}",
                    e.InnerException.Message, e.InnerException.StackTrace);
            }

            docResponse.Element(sRootNode).Element("MsgError").Add(new XCData(sExcMessages));

            return docResponse;
        }

        /// <summary>
        /// Appends MachineName and MachineID to the root element only when they are absent, so
        /// values that already exist are kept. The XPath checks assume the root is named customer.
        /// </summary>
        private string AddMachineNameAndID(string sXMLCustomData)
        {
            XmlDocument xmlDocCustomer = new XmlDocument();
            xmlDocCustomer.LoadXml(sXMLCustomData);

            XmlNode xnNode = xmlDocCustomer.DocumentElement;
            if (xmlDocCustomer.SelectSingleNode("customer/MachineName") == null)
            {
                XmlElement xeMachineName = xmlDocCustomer.CreateElement("MachineName");
                xeMachineName.InnerText = System.Environment.MachineName;
                xnNode.AppendChild(xeMachineName);
            }

            if (xmlDocCustomer.SelectSingleNode("customer/MachineID") == null)
            {
                XmlElement xeMachineName = xmlDocCustomer.CreateElement("MachineID");
                xeMachineName.InnerText = System.Environment.MachineName;
                xnNode.AppendChild(xeMachineName);
            }
            sXMLCustomData = xmlDocCustomer.OuterXml;

            return sXMLCustomData;
        }

        /// <summary>
        /// Unknown or differently cased type texts leave the defaults, typeID.LICENSE and
        /// product.PCDR. Note that the text "LICENCE" maps to typeID.LICENSE. The machine data
        /// added first exists only in this local copy and is not passed back to the caller.
        /// </summary>
        private void GetVarFromXML(string sXMLCustomerData,
            out typeID pTypeID, out string sSerNum, out product pTypeAIS)
        {
            sXMLCustomerData = AddMachineNameAndID(sXMLCustomerData);

            XmlDocument xmlDocCustomer = new XmlDocument();
            xmlDocCustomer.LoadXml(sXMLCustomerData);

            pTypeID = typeID.LICENSE;
            string typeId = xmlDocCustomer.SelectSingleNode("customer/typeID").InnerText;

            switch (typeId)
            {
                case ("LICENCE"):
                    pTypeID = typeID.LICENSE;
                    break;

                case ("ICO"):
                    pTypeID = typeID.ICO;
                    break;

                case ("ICOSK"):
                    pTypeID = typeID.ICOSK;
                    break;

                case ("SAPID"):
                    pTypeID = typeID.SAPID;
                    break;
            }

            sSerNum = xmlDocCustomer.SelectSingleNode("customer/Licence").InnerText;

            pTypeAIS = product.PCDR;
            string typAIS = xmlDocCustomer.SelectSingleNode("customer/TypAIS").InnerText;

            switch (typAIS)
            {
                case ("ADAM"):
                    pTypeAIS = product.ADAM;
                    break;

                case ("AMICUS"):
                    pTypeAIS = product.AMICUS;
                    break;

                case ("DENTIST"):
                    pTypeAIS = product.DENTIST;
                    break;

                case ("MEDICUS"):
                    pTypeAIS = product.MEDICUS;
                    break;

                case ("PCDR"):
                    pTypeAIS = product.PCDR;
                    break;
            }
        }

        /// <summary>
        /// The UTF-8 writer emits a byte order mark and the declaration from the XDocument. The
        /// stream is rewound so that ReadToEnd starts at the beginning, and StreamReader detects
        /// the mark and leaves it out of the returned text.
        /// </summary>
        private string XmlDocument2String(XDocument document, Formatting formatting)
        {
            MemoryStream memStreamTo = new MemoryStream();

            XmlTextWriter xmltw = new XmlTextWriter(memStreamTo, System.Text.Encoding.UTF8);
            xmltw.Formatting = formatting;

            document.WriteTo(xmltw);
            xmltw.Flush();
            memStreamTo.Flush();
            memStreamTo.Seek(0, SeekOrigin.Begin);

            return new StreamReader(memStreamTo).ReadToEnd();
        }

        /// <summary>
        /// Applies the stylesheet to the customer XML and prefixes an HTML doctype. The replace
        /// rewrites self-closed script tags, which the XML writer produces for empty elements and
        /// browsers do not accept. For example, &lt;script src="a.js" /&gt; becomes &lt;script
        /// src="a.js"&gt;&lt;/script&gt;, but only when the src ends in .js and is followed by
        /// exactly one space and /&gt;.
        /// </summary>
        private String XSLTransform(String sXSLT, String sXML)
        {
            XslCompiledTransform xslSheet = new XslCompiledTransform();

            XmlReader reader = XmlReader.Create(new StringReader(sXSLT));
            XmlReader reader2 = XmlReader.Create(new StringReader(sXML));

            StringWriter sw = new StringWriter();
            XmlTextWriter res = new XmlTextWriter(sw);

            res.Formatting = System.Xml.Formatting.None;

            // load XSLT trandformation file
            xslSheet.Load(reader);

            xslSheet.Transform(reader2, res);

            String resultTag = sw.GetStringBuilder().ToString();

            return "<!DOCTYPE html>" + resultTag.Replace(".js\" />", ".js\"></script>");
        }
    }
}
