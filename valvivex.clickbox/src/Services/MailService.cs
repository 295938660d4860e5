/*
 * MailService wraps backend calls for sending mail, updating read state, cache synchronisation and
 * email generation. Every method except EmailGenerate passes the stored user and data XML to
 * SendToService.Json under an endpoint name, stores the reply in ResponseXml and returns an int
 * code where 0 means success. Exceptions become an error code (and, except in EmailGenerate,
 * response XML) through ExceptionWriter. Each call overwrites ResponseXml, and Dispose leaves it
 * untouched, so a caller can read the last result after disposing. The inputs must be used before
 * Dispose, which nulls them.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Xml;
using valvivex.clickbox.logger;
using valvivex.clickbox.Tools;

namespace valvivex.clickbox.Services
{
    /// <summary>
    /// Služba pro mail
    /// </summary>
    [ComVisible(false)]
    internal class MailService : IDisposable
    {
        #region ~ private variable ~
        /// <summary>
        /// User xml obsahuje informace o uživateli
        /// </summary>
        private Xml xmlUser;

        /// <summary>
        /// Data xml obsahuje vstupní informace pro zpracování služby
        /// </summary>
        private Xml xmlData;
        #endregion

        #region ~ public variable ~

        /// <summary>
        /// Výstup od služby
        /// </summary>
        public Xml ResponseXml { get; private set; }

        #endregion

        #region ~ constructor ~

        /// <summary>
        /// Konstruktor služby ComServices.MailService
        /// </summary>
        /// <param name="xmlUser">Xml obsahující informace o uživateli (token a jeho parametry).</param>
        /// <param name="xmlData">Xml v požadovaném formátu</param>
        public MailService(Xml xmlUser, Xml xmlData)
        {
            // The constructor logs with trace and Dispose logs the result, so a using block around
            // the service brackets its lifetime in the log.
            Logger.MethodAndTrace();
            this.xmlUser = xmlUser;
            this.xmlData = xmlData;
        }

        /// <summary>
        /// Konstruktor služby ComServices.MailService
        /// </summary>
        /// <param name="xmlUser">Xml jako datový proud obsahující informace o uživateli (token a jeho parametry).</param>
        /// <param name="xmlData">Xml jako datový proud obsahující data pro zpracování služby.</param>
        public MailService(IStream xmlUser, IStream xmlData) : this(new Xml(xmlUser), new Xml(xmlData))
        { }

        /// <summary>
        /// Konstruktor služby ComServices.MailService
        /// </summary>
        /// <param name="xmlUser">Xml obsahující informace o uživateli (token a jeho parametry).</param>
        /// <param name="xmlData">Xml obsahující data pro zpracování služby.</param>
        public MailService(string xmlUser, string xmlData): this(new Xml(xmlUser), new Xml(xmlData))
        { }

        /// <summary>
        /// Uvolní objekty z paměti
        /// </summary>
        public void Dispose()
        {
            // ResponseXml is not cleared, and a method called after this point works with null
            // user and data XML.
            xmlData        = null;
            xmlUser        = null;

            Logger.ResultAndTrace();
        }

        #endregion

        #region ~ public function ~

        /// <summary>
        /// Odeslání emailu
        /// </summary>
        /// <returns>Návratový kód</returns>
        public int Send()
        {
            Logger.MethodAndTrace();

            // The -1 is never returned: both the success path and the catch block assign res.
            int res = -1;
            try
            {
                // The request is sent from this wrapper built around xmlData, which is disposed
                // once the call returns.
                using (Xml xml = new Xml(xmlData))
                {
                    // Only when exactly one erepositorylinks element is present is a second, empty
                    // one added with repository, fileid and filename children. With one link the
                    // request then holds two such elements; with zero or two or more it is sent
                    // unchanged.
                    if(xml.DocumentElement.SelectNodes("erepositorylinks").Count == 1)
                    {
                        XmlNode linksNode = xml.CreateElement("erepositorylinks");
                        linksNode.AppendChild(xml.CreateElement("repository"));
                        linksNode.AppendChild(xml.CreateElement("fileid"));
                        linksNode.AppendChild(xml.CreateElement("filename"));
                        xml.DocumentElement.AppendChild(linksNode);
                    }

                    // outputXml is sent back as-is on success; a thrown exception is handled by
                    // the catch below.
                    res = SendToService.Json("mail-send", xmlUser, xml, out Xml outputXml);
                    ResponseXml = outputXml;

                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                using (ExceptionWriter writer = new ExceptionWriter(ex))
                {
                    res         = writer.ErrorCode;
                    ResponseXml = writer.ToXml();
                }
            }

            Logger.ResultAndTrace();
            return res;
        }

        /// <summary>
        /// Aktualizace datového prvku na aktuální
        /// </summary>
        /// <returns>Návratový kód</returns>
        public int UpdateReadAis()
        {
            Logger.Method();

            int res;
            try
            {
                // xmlData is passed through without any change.
                res = SendToService.Json("mail-update-read-ais", xmlUser, xmlData, out Xml outputXml);
                ResponseXml = outputXml;
            }
            catch(Exception ex)
            {
                Logger.Exception(ex);
                using(ExceptionWriter writer = new ExceptionWriter(ex))
                {
                    res         = writer.ErrorCode;
                    ResponseXml = writer.ToXml();
                }
            }

            Logger.Result();
            return res;
        }

        /// <summary>
        /// Požádá BE aplikaci o provedení fyzické synchronizace dat z clickboxu do BIC cache adresáře.
        /// </summary>
        /// <returns></returns>
        public int CacheSynchronize()
        {
            Logger.Method();

            int res;

            try
            {
                // ResponseXml refers to the same object as outputXml, so the InsertUpdateChild
                // calls below change the returned reply directly.
                res = SendToService.Json("cache-synchronize", xmlUser, xmlData, out Xml outputXml);
                ResponseXml = outputXml;

                // 202 counts as success: it is turned into 0 and a status OK child is added. For
                // example, a 202 reply returns 0 to the caller.
                if (res == 0 || res == 202)
                {
                    res = 0;
                    ResponseXml.InsertUpdateChild("status", "OK");
                }
                else if (res == 400)
                {
                    // For 400 the code is kept and errorCode 400 is written into the response
                    // before the message is chosen.
                    ResponseXml.InsertUpdateChild("errorCode", 400);
                    string msg = outputXml.DocumentElement.SelectSingleNode("originalErrors/errors/message")?.InnerText;
                    // A service message starting with "Neplatné ID" (case-insensitive) is passed
                    // through. Any other 400, or a missing message, is reported as an invalid
                    // date.
                    if (msg != null && msg.StartsWith("Neplatné ID", StringComparison.OrdinalIgnoreCase))
                    {
                        ResponseXml.InsertUpdateChild("errorMessage", msg);
                    }
                    else
                    {
                        // The date text is taken from the input's timestamp element and quoted in
                        // the message when it is present and non-empty.
                        string timestamp = xmlData.DocumentElement.SelectSingleNode("timestamp")?.InnerText;
                        if (Helper.IsNotNullOrEmpty(timestamp))
                        {
                            ResponseXml.InsertUpdateChild("errorMessage", "Je zadané neplatné datum '" + timestamp + "'.");
                        }
                        else
                        {
                            ResponseXml.InsertUpdateChild("errorMessage", "Je zadané neplatné datum.");
                        }
                    }
                }
                else if (res == 409)
                {
                    // For 409 the service's own message is used when present, otherwise a default
                    // text saying synchronisation has not finished.
                    string errorMsg = outputXml.DocumentElement.SelectSingleNode("originalErrors/errors/message")?.InnerText;
                    ResponseXml.InsertUpdateChild("errorCode", 409);
                    ResponseXml.InsertUpdateChild("errorMessage", errorMsg ?? "Synchronizace ještě nebyla dokončena.");
                }
                else
                {
                    // Any other code is returned unchanged, with the service reply as the
                    // response.
                    ResponseXml = outputXml;
                }
            }
            catch (Exception ex)
            {
                using (ExceptionWriter writer = new ExceptionWriter(ex))
                {
                    res         = writer.ErrorCode;
                    // A failure here, including a missing DocumentElement on xmlData in the 400
                    // branch, ends as the ExceptionWriter code and XML.
                    ResponseXml = writer.ToXml();
                }
            }

            Logger.Result();
            return res;
        }

        /// <summary>
        /// Vygeneruj email
        /// </summary>
        /// <param name="generatedEmail">Nový email</param>
        /// <returns>Výsledek. 0 = OK</returns>
        public int EmailGenerate(out string generatedEmail)
        {
            Logger.Method();

            generatedEmail = string.Empty;

            int res;
            try
            {
                // This call is a GET that sends only the user XML as a string and gets the raw
                // reply text; xmlData is not used.
                res = SendToService.Json("institution-email-generate", xmlUser.ToString(), null, out string outputJson, RequestMethod.GET);
                // The email is read only on success. On any other code or exception generatedEmail
                // stays an empty string.
                if (res == 0)
                {
                    using (Xml outputXml = new Xml(outputJson))
                    {
                        generatedEmail = outputXml.SelectSingleValue("email");
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                using (ExceptionWriter writer = new ExceptionWriter(ex))
                {
                    // Only the error code is taken here; ResponseXml is not set by this method.
                    res = writer.ErrorCode;
                }
            }

            // Logs the code together with the generated address, which is empty on failure.
            Logger.Result(new LoggerParams("res", res), new LoggerParams("newEmail", generatedEmail));
            return res;
        }

        #endregion
    }
}
