/*
 * Sends a cache-synchronize request built from the user and data XML and turns the reply into a
 * small result document plus an integer code. CacheSynchronize fills xmlOutput for the caller to
 * read afterwards, and Dispose drops all three XML references. Success returns 0. Codes 400 and
 * 409 keep their value and add an errorCode/errorMessage pair. Any other code hands back the
 * service's own output, and an exception yields the ExceptionWriter code and XML.
 */
using valvivex.logger;
using valvivex.clickbox.logger;
using valvivex.clickbox.Services;
using System;
using System.Runtime.InteropServices.ComTypes;
using System.Xml;

namespace valvivex.clickbox
{
    class CacheSynchronizeServices : IDisposable
    {
        private Tools.Xml xmlUser { get; set; }
        private Tools.Xml xmlData { get; set; }
        /// <summary>
        /// Starts as an empty result root so the success and error branches can add child elements
        /// to it; the fall-through branch and the catch replace it entirely.
        /// </summary>
        public Tools.Xml xmlOutput { get; private set; } = new Tools.Xml("<result />");

        #region ctros
        public CacheSynchronizeServices(IStream xmlUser, IStream xmlData)
        {
            Logger.Method();
            this.xmlUser = new Tools.Xml(xmlUser);
            this.xmlData = new Tools.Xml(xmlData);
        }

        public CacheSynchronizeServices(string xmlUser, string xmlData)
        {
            Logger.Method();
            this.xmlUser = new Tools.Xml(xmlUser);
            this.xmlData = new Tools.Xml(xmlData);
        }
        #endregion

        public void Dispose()
        {
            xmlUser = null;
            xmlData = null;
            xmlOutput = null;

            Logger.Result();
        }

        public int CacheSynchronize()
        {
            Logger.Method();
            int result = -1;

            try
            {
                Tools.Xml xmlOutput;
                result = SendToService.Json("cache-synchronize", xmlUser, xmlData, out xmlOutput);
                // 202 is folded into success: a reply of 202 returns 0 and writes status OK.
                if (result == 0 || result == 202)
                {
                    result = 0;
                    this.xmlOutput.InsertUpdateChild("status", "OK");
                }
                else if (result == 400)
                {
                    this.xmlOutput.InsertUpdateChild("errorCode", 400);
                    var errorMessage = xmlOutput.DocumentElement.SelectSingleNode("originalErrors/errors/message")?.InnerText;
                    // Only a server message that starts with the invalid-ID prefix
                    // (case-insensitive) is passed through; every other 400 is reported as an
                    // invalid date, quoting the data XML's timestamp element when it is present.
                    if (errorMessage != null && errorMessage.StartsWith("Neplatné ID", StringComparison.OrdinalIgnoreCase))
                    {
                        this.xmlOutput.InsertUpdateChild("errorMessage", errorMessage);
                    }
                    else
                    {
                        var timestamp = xmlData.DocumentElement.SelectSingleNode("timestamp")?.InnerText;
                        if (Tools.Helper.IsNotNullOrEmpty(timestamp))
                        {
                            this.xmlOutput.InsertUpdateChild("errorMessage", $"Je zadané neplatné datum '{timestamp}'.");
                        }
                        else
                        {
                            this.xmlOutput.InsertUpdateChild("errorMessage", $"Je zadané neplatné datum.");
                        }
                    }
                }
                else if (result == 409)
                {
                    var errorMessage = xmlOutput.DocumentElement.SelectSingleNode("originalErrors/errors/message")?.InnerText;
                    this.xmlOutput.InsertUpdateChild("errorCode", 409);
                    // Falls back to a fixed not-yet-finished text when the reply has no
                    // originalErrors/errors/message node.
                    this.xmlOutput.InsertUpdateChild("errorMessage", errorMessage ?? "Synchronizace ještě nebyla dokončena.");
                }
                else
                {
                    // Unrecognised codes are returned unchanged, with the raw service XML as the
                    // output.
                    this.xmlOutput = xmlOutput;
                }
            }
            catch (Exception ex)
            {
                using (var writer = new ExceptionWriter(ex))
                {
                    result = writer.ErrorCode;
                    // The local declared inside the try is out of scope here, so this sets the
                    // public xmlOutput property.
                    xmlOutput = writer.ToXml();
                }
            }

            Logger.Result();
            return result;
        }
    }
}
