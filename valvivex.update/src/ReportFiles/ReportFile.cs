using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Xml;

namespace ReportFiles
{
    /// <summary>
    /// The report that setup.exe writes after a server package install (its -z argument), read
    /// from the server over the web: the first line holds the returned code, the rest the message.
    /// </summary>
    public class ReportFile
    {
        private readonly Uri reportUrl;

        public ReportFile(Uri reportUrl)
        {
            if (reportUrl == null) throw new ArgumentNullException("reportUrl");
            this.reportUrl = reportUrl;
        }

        /// <summary>
        /// Returns &lt;installReport errorCode="…" installMessage="…"/&gt;; a report that cannot be
        /// read gives the code -1 and the reason as the message.
        /// </summary>
        public XmlElement GetReturnedCodeOfInstallation()
        {
            string errorCode;
            string installMessage;
            try
            {
                var request = (HttpWebRequest)WebRequest.Create(reportUrl);
                request.KeepAlive = false;
                using (var response = request.GetResponse())
                using (var reader = new StreamReader(response.GetResponseStream(), true))
                {
                    errorCode = (reader.ReadLine() ?? "").Trim();
                    installMessage = reader.ReadToEnd().Trim();
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine(e.ToString());
                errorCode = "-1";
                installMessage = e.Message;
            }

            var doc = new XmlDocument();
            XmlElement result = doc.CreateElement("installReport");
            result.SetAttribute("errorCode", errorCode);
            result.SetAttribute("installMessage", installMessage);
            doc.AppendChild(result);
            return result;
        }
    }
}
