using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Xml;
using valvivex.clickbox.Tools;

namespace valvivex.clickbox.UI.Forms
{
    /// <summary>
    /// The server's answer to registering (or updating) an institution, as the wizard reads it:
    /// &lt;result&gt; with vxinstitutionuid, institutionkey, cgmnumber, life-registered, … or an
    /// error (a non-zero code, an exception element or internalError). The wizard adds the signed
    /// contract and the registration data to it and hands it back to the host.
    /// </summary>
    [ComVisible(false)]
    internal class RegisterInstitutionResponse : IDisposable
    {
        public const string FailFileName = "clickbox_register_fail.xml";

        public RegisterInstitutionResponse(int errorCode, Xml response)
        {
            ErrorCode = errorCode;
            xmlResponse = response?.DocumentElement != null ? new Xml(response) : new Xml("<result />");
        }

        public int ErrorCode { get; private set; }

        public Xml xmlResponse { get; private set; }

        public string LifeUID => xmlResponse.SelectSingleValue("vxinstitutionuid");

        public string LifeKey => xmlResponse.SelectSingleValue("institutionkey");

        public bool IsException =>
            ErrorCode != 0
            || xmlResponse.DocumentElement.SelectSingleNode("exception") != null
            || (xmlResponse.SelectSingleInt("internalError") ?? 0) != 0;

        public bool IsSuccess => !IsException && !string.IsNullOrEmpty(LifeUID);

        /// <summary>The error as the error step shows it becomes the answer.</summary>
        public void GenerateErrorXml(RegistrationErrorControl errorControl)
        {
            string message = xmlResponse.SelectSingleValue("errorMessage")
                ?? xmlResponse.SelectSingleValue("internalErrorMessage")
                ?? xmlResponse.SelectSingleValue("errorInnerText");
            xmlResponse = new Xml(errorControl.ToXml(ErrorCode != 0 ? ErrorCode : -1, message));
        }

        /// <summary>Keeps the failed answer with the data that was sent, in the temp folder (the form's menu opens it).</summary>
        public void SaveErrorReport(Institution data)
        {
            var report = new Xml("<registerFail />");
            report.DocumentElement.AppendChild(report.ImportNode(xmlResponse.DocumentElement, true));
            var sent = data?.Save();
            if (sent?.DocumentElement != null)
                report.DocumentElement.AppendChild(report.ImportNode(sent.DocumentElement, true));
            report.Save(Path.Combine(Path.GetTempPath(), FailFileName));
        }

        public void AddToResult(string name, object value)
        {
            if (value == null) return;
            XmlElement element = xmlResponse.CreateElement(name);
            element.InnerText = value.ToString();
            xmlResponse.DocumentElement.AppendChild(element);
        }

        public void AddRegistrationData(Institution data)
        {
            var sent = data?.Save();
            if (sent?.DocumentElement == null) return;
            XmlElement element = xmlResponse.CreateElement("registrationData");
            element.AppendChild(xmlResponse.ImportNode(sent.DocumentElement, true));
            xmlResponse.DocumentElement.AppendChild(element);
        }

        public void Save(string fileName)
        {
            xmlResponse.Save(fileName);
        }

        public void Dispose()
        {
            xmlResponse = null;
        }
    }
}
