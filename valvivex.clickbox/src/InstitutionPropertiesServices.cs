/*
 * Fetches one institution's properties from the institution-properties-get service and keeps both
 * a parsed Institution and an XML form of it. On success Send loads Instituce from the reply's
 * item element and rebuilds XmlOutput from Instituce.Save(true), so XmlOutput carries the object's
 * serialized form, not the raw reply.
 */
using valvivex.clickbox.Tools;
using valvivex.logger;
using valvivex.clickbox.logger;
using valvivex.clickbox.Services;
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Threading;
using System.Xml;

namespace valvivex.clickbox
{
    [ComVisible(false)]
    public class InstitutionPropertiesServices : IDisposable
    {
        private Xml xmlUser { get; set; }
        private Xml xmlData { get; set; }
        public Xml XmlOutput { get; private set; }
        public CancellationTokenSource CancellationSource { get; set; } = new CancellationTokenSource();
        public int ErrorCode { get; private set; }
        public Institution Instituce { get; private set; }

        #region ctros
        public InstitutionPropertiesServices(IStream xmlUser, IStream xmlData)
        {
            this.xmlUser = new Xml(xmlUser);
            this.xmlData = new Xml(xmlData);
        }

        public InstitutionPropertiesServices(string xmlUser, string xmlData)
        {
            this.xmlUser = new Xml(xmlUser);
            this.xmlData = new Xml(xmlData);
        }

        public InstitutionPropertiesServices(Xml xmlUser, Xml xmlData)
        {
            this.xmlUser = xmlUser;
            this.xmlData = xmlData;
        }
        #endregion

        /// <summary>
        /// Only drops references; none of the Xml objects is disposed here.
        /// </summary>
        public void Dispose()
        {
            XmlOutput = null;
            xmlData = null;
            xmlUser = null;
            Instituce = null;
        }

        public int Send()
        {
            Logger.MethodAndTrace();
            int result = -1;

            try
            {
                Tools.Xml xmlOutput;
                result = SendToService.Json("institution-properties-get", xmlUser, xmlData, out xmlOutput);
                
                Logger.MethodAndTrace();
                // On a non-zero code Instituce is cleared but XmlOutput is left untouched, so it
                // still holds earlier output, or null on a fresh instance.
                if (result == 0)
                {
                    using (var xmlTemp = new Xml(xmlOutput))
                    {
                        Instituce = new Institution();
                        Instituce.LoadFromElementName(xmlTemp, "item");
                        XmlOutput = new Xml(Instituce.Save(true).OuterXml);
                    }
                }
                else
                    Instituce = null;
            }
            catch (Exception ex)
            {
                Logger.Exception(ex, false);
                var exw = new ExceptionWriter(ex);
                ErrorCode = exw.ErrorCode;
                XmlOutput = exw.ToXml();
                // A failure after a zero service code, such as a parse error, returns -1 instead
                // of 0; a non-zero code is returned as it was.
                return result != 0 ? result : -1;
            }

            Logger.ResultAndTrace(new LoggerParams("result", result));
            return result;
        }
    }
}
