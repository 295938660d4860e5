/*
 * Appends failed request and response pairs as fault elements to an XML report file in the temp
 * folder, creating the file on first use. Save imports the given request and the response from the
 * constructor into one new fault; after Dispose clears that response, Save writes an empty
 * response element.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using valvivex.clickbox.Tools;
using System.Xml;
using valvivex.clickbox.logger;
using valvivex.Tools;
using valvivex.Tools.Xml;

namespace valvivex.clickbox
{
	[ComVisible(false)]
	class ErrorReportBuilder : IDisposable
	{
		private Xml xmlResponse { get; set; }
		private string reportFileName = Path.Combine(Path.GetTempPath(), "clickbox_register_fail.xml");

		public ErrorReportBuilder(Xml xmlResponse)
		{
			this.xmlResponse = xmlResponse;
		}

		public void Dispose()
		{
			xmlResponse?.RemoveAll();
			xmlResponse = null;
		}

		internal void Save(XmlDocument xmlRequest)
		{
			Xml doc = null;
			if (File.Exists(reportFileName))
			{
				doc = new Xml("<report></report>");
				doc.Load(reportFileName);
				// With three or more faults loaded, the document element's first child is dropped
				// before the new fault is appended, so three loaded faults stay three.
				if (doc.DocumentElement.SelectNodes("fault").Count > 2)
				{
					doc.DocumentElement.RemoveChild(doc.DocumentElement.FirstChild);
				}
			}
			else
			{
				doc = new Xml("<report></report>");
			}

			XmlElement fault = doc.CreateElement("fault");
			XmlNode request = doc.CreateElement("request");
			// A null request, or one without a root, still yields an empty request element.
			if (xmlRequest?.DocumentElement != null)
			{
				request.AppendChild(doc.ImportNode(xmlRequest.DocumentElement, true));
			}
			fault.AppendChild(request);
			XmlNode response = doc.CreateElement("response");
			if (xmlResponse?.DocumentElement != null)
			{
				response.AppendChild(doc.ImportNode(xmlResponse.DocumentElement, true));
			}
			fault.AppendChild(response);

			if (doc.DocumentElement.LastChild != null)
			{
				doc.DocumentElement.InsertAfter(fault , doc.DocumentElement.LastChild);
			}
			else
			{
				doc.DocumentElement.AppendChild(fault);	
			}
		
			doc.Save(reportFileName);
		}
	}
}
