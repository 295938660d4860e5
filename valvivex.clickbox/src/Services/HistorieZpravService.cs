/*
 * Fetches cached outbox information with a single POST to "outboxinfo-get-cached" and keeps the
 * reply for the caller. The Xml, COM IStream and string constructors all pass through the Xml
 * constructor. There, the xmlData setter rejects data that has no vxinstitutionuid value.
 * GetCached returns the result code and leaves either the server reply or an ExceptionWriter error
 * document in ResponseXml.
 */
using System;
using System.Runtime.InteropServices;

using valvivex.clickbox.Tools;

namespace valvivex.clickbox.Services
{
    [ComVisible(false)]
    internal class HistorieZpravService : IDisposable
    {
        /// <summary>
        /// Přihlášení uživatele.
        /// </summary>
        /// <example>&lt;user username="test" password="test" /&gt;</example>
        private Xml xmlUser { get; set; }

        /// <summary>
        /// Data zprávy.
        /// Identifikace komunikačního uzlu.
        /// </summary>
        /// <example>&lt;zprava vxinstitutionuid="" /&gt;</example>
        private Xml xmlData
        {
            get { return _xmlData; }
            // The value is stored before it is checked, and null passes, which lets Dispose clear
            // it. Data such as <zprava vxinstitutionuid="" /> makes the constructor throw
            // ArgumentNullException.
            set
            {
                _xmlData = value;
                if (value != null && value.SelectSingleValue("vxinstitutionuid").IsNullOrEmpty())
                {
                    throw new ArgumentNullException("Není možné stáhnout historii zpráv.",
                        new Exception("Není zadána výchozí komunikační uzel ('vxinstitutionuid')."));
                }
            }
        }

        private Xml _xmlData;

        /// <summary>
        /// Set only when GetCached catches an exception; a nonzero code returned by the server does
        /// not change it.
        /// </summary>
        public int ErrorCode { get; private set; }
        /// <summary>
        /// Starts as an empty &lt;result /&gt; element, so it can be read before GetCached has run.
        /// </summary>
        public Xml ResponseXml { get; private set; } = new Xml("<result />");

        #region construct/dispose
        public HistorieZpravService(Xml xmlUser, Xml xmlData)
        {
            this.xmlUser = xmlUser;
            this.xmlData = xmlData;
        }

        public HistorieZpravService(System.Runtime.InteropServices.ComTypes.IStream xmlUser, System.Runtime.InteropServices.ComTypes.IStream xmlData)
            : this(new Xml(xmlUser), new Xml(xmlData)) { }
        public HistorieZpravService(string xmlUser, string xmlData)
            : this(new Xml(xmlUser), new Xml(xmlData)) { }

        public void Dispose()
        {
            xmlUser = null;
            xmlData = null;
            // The current reply is emptied before the reference is dropped.
            ResponseXml?.RemoveAll();
            ResponseXml = null;
        }
        #endregion construct/dispose

        #region method
        internal int GetCached()
        {
            logger.Logger.Method();
            int r;
            try
            {
                Xml xmlResponse;
                // A nonzero code from the server is returned as it is, without an exception, and
                // ResponseXml still receives whatever reply came back.
                r = SendToService.Json(
                    "outboxinfo-get-cached",
                    xmlUser,
                    xmlData,
                    out xmlResponse, RequestMethod.POST);
                ResponseXml = xmlResponse;
            }
            catch (Exception exception)
            {
                logger.Logger.Exception(exception, false);
                using (ExceptionWriter exw = new ExceptionWriter(exception))
                {
                    // When an exception occurs, the code from ExceptionWriter becomes both the
                    // return value and ErrorCode, and its XML replaces the response.
                    r = ErrorCode = exw.ErrorCode;
                    ResponseXml = exw.ToXml();
                }
            }
            logger.Logger.Result();
            return r;
        }

        #endregion method
    }
}
