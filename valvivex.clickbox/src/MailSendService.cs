/*
 * Sends mail data to the mail-send service with POST during construction, passing the service
 * output back through the out parameter and the status in Result. If an exception occurs before
 * the send finishes, Result stays -1 and the output stays empty.
 */
namespace valvivex.clickbox
{
    using System;
    using System.Xml;
    using System.Runtime.InteropServices.ComTypes;

using valvivex.logger;
using valvivex.clickbox.logger;
using valvivex.clickbox.Services;
    using valvivex.Tools;
    using valvivex.clickbox.Tools;

    /// <summary>
    /// Obsluha pro poslani xml na clickbox
    /// </summary>
    internal class MailSendService : IDisposable
    {
        /// <summary>
        /// return code 0 == OK
        /// </summary>
        public Int32 Result { get; private set; } = -1;

        /// <summary>
        /// Konstruktor pro .Net applikace
        /// </summary>
        public MailSendService(string xmlUser, string xmlData, out string xmlOutput)
        {
            Logger.MethodAndTrace(new LoggerParams("xmlUser", xmlUser), new LoggerParams("xmlData", xmlData));
            // Set first so the out parameter holds an empty string when an exception skips the
            // send.
            xmlOutput = String.Empty;
            try
            {
                using (Xml xmlD = new Xml(xmlData))
                {
                    // Exactly one erepositorylinks element gets a second one with empty
                    // repository, fileid and filename children. Newtonsoft's XML-to-JSON
                    // conversion in SendToService turns repeated sibling elements into an array,
                    // so the links go out as an array with one empty entry instead of a single
                    // object. Zero or two or more elements are left as they are.
                    if (xmlD.DocumentElement.SelectNodes("erepositorylinks").Count == 1)
                    {
                        XmlNode xmlRep = xmlD.CreateElement("erepositorylinks");
                        xmlRep.AppendChild(xmlD.CreateElement("repository"));
                        xmlRep.AppendChild(xmlD.CreateElement("fileid"));
                        xmlRep.AppendChild(xmlD.CreateElement("filename"));
                        xmlD.DocumentElement.AppendChild(xmlRep);
                    }
                    // The body is taken from xmlD after the append, so the added element is part
                    // of the request.
                    Result = SendToService.Json("mail-send", xmlUser, xmlD.ToString(), out xmlOutput, RequestMethod.POST);
                }
            }
            catch (Exception exc)
            {
                // Exceptions are logged and not rethrown; the caller sees only Result and
                // xmlOutput.
                Logger.Exception(exc, false);
            }
            Logger.ResultAndTrace( new LoggerParams("xmlOutput", xmlOutput), new LoggerParams("return", Result.ToString()));
        }

        public void Dispose()
        {
        }
    }
}
