/*
 * Requests cached outbox information through the outboxinfo-get-cached service and keeps the reply
 * in XmlOutput, with the service code in ResultCode. The data XML must name a vxinstitutionuid,
 * and the xmlData setter checks this, so either constructor throws before any request when it is
 * missing.
 */
using valvivex.logger;
using valvivex.clickbox;
using valvivex.clickbox.Tools;
using System;
using System.Runtime.InteropServices.ComTypes;

namespace valvivex.clickbox
{
    class HistorieZpravService : IDisposable
    {
        private Xml xmlUser { get; set; }
        private Xml _xmlData;
        private Xml xmlData
        {
            get { return _xmlData; }
            set { 
                _xmlData = value;
                // A null value skips the check, which lets Dispose clear the property without
                // throwing.
                if (value != null && Helper.IsNullOrEmpty(value.SelectSingleValue("vxinstitutionuid")))//vxinstitutionuid
                {
                    throw new ArgumentNullException("Není možné stáhnout historii zpráv.", new Exception("Není zadána výchozí komunikační uzel ('vxinstitutionuid')."));
                }
            }
        }
        public int ErrorCode { get; private set; }
        public Xml XmlOutput { get; private set; } = new Xml("<result />");
        public int ResultCode { get; private set; } = -1;

        #region ctros
        public HistorieZpravService(IStream xmlUser, IStream xmlData)
        {
            this.xmlUser = new Xml(xmlUser);
            this.xmlData = new Xml(xmlData);
        }
        public HistorieZpravService(string xmlUser, string xmlData)
        {
            this.xmlUser = new Xml(xmlUser);
            this.xmlData = new Xml(xmlData);
        }

        /// <summary>
        /// Each document is emptied with RemoveAll before its reference is dropped.
        /// </summary>
        public void Dispose()
        {
            xmlUser?.RemoveAll();
            xmlUser = null;

            xmlData?.RemoveAll();
            xmlData = null;

            XmlOutput?.RemoveAll();
            XmlOutput = null;
        }
        #endregion

        internal int Send()
        {
            Logger.Method();

            try
            {
                // If this call throws, ResultCode keeps its earlier value, -1 on a fresh instance,
                // and the exception details go to ErrorCode and XmlOutput instead.
                ResultCode = SendToService.Json("outboxinfo-get-cached", xmlUser, xmlData, out Xml xmlResult);
                XmlOutput = xmlResult;
            }
            catch (Exception ex)
            {
                Logger.Exception(ex, true);
                var exw = new ExceptionWriter(ex);
                ErrorCode = exw.ErrorCode;
                XmlOutput = exw.ToXml();
            }

            Logger.Result();
            return ResultCode;
        }
    }
}
