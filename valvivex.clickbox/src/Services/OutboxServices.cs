/*
 * Posts the outbox requests for one pair of user and data documents through SendToService.Json.
 * GetCached calls outbox-get-cached and OutboxCountUnsendMessages calls queue-count, and both send
 * the two documents unchanged. Each stores the reply, or an ExceptionWriter error document when
 * anything throws, in ResponseXml and returns the service or error code. OutboxController
 * therefore writes ResponseXml out without checking the code.
 */
using System;
using System.Runtime.InteropServices;
using valvivex.clickbox.Tools;
using valvivex.clickbox.logger;

namespace valvivex.clickbox.Services
{
    /// <summary>
    /// Metody pro obsluhu služeb ehslayer.
    /// Sdílí metody pro ComApi i .Net.
    /// </summary>
    [ComVisible(false)]
    internal class OutboxServices : IDisposable
    {
        /// <summary>
        /// Passed to SendToService with every request; nothing here reads it.
        /// </summary>
        private Tools.Xml xmlUser { get; set; }
        private Tools.Xml xmlData { get; set; }

        /// <summary>
        /// Reply or error document of the last call; null before the first call and after Dispose.
        /// </summary>
        public Tools.Xml ResponseXml { get; private set; }

        /// <summary>
        /// Services for ehslayer. 
        /// i.e.: Method to be used by clickbox
        /// </summary>
        /// <param name="xmlUser"></param>
        /// <param name="xmlData"></param>
        public OutboxServices(Tools.Xml xmlUser, Tools.Xml xmlData)
        {
            Logger.Method();
            this.xmlUser = xmlUser;
            this.xmlData = xmlData;
        }

        /// <summary>
        /// Reads both COM streams into Xml documents and forwards them to the main constructor.
        /// </summary>
        public OutboxServices(System.Runtime.InteropServices.ComTypes.IStream xmlUser, System.Runtime.InteropServices.ComTypes.IStream xmlData)
            : this(new Xml(xmlUser), new Xml(xmlData))
        { }

        public OutboxServices(string xmlUser, string xmlData)
            : this(new Xml(xmlUser), new Xml(xmlData))
        { }

        /// <summary>
        /// Shouldn't be used directly, implemented for COMAPI
        /// </summary>
        public void Dispose()
        {
            // Only clears references and logs; a method called afterwards passes null documents to
            // SendToService.
            xmlUser = null;
            xmlData = null;
            ResponseXml = null;
            Logger.Result();
        }

        internal int GetCached()
        {
            Logger.Method();
            int result;
            try
            {
                Xml responseXml;
                // Both documents are posted unchanged; the reply is cached message data for
                // OutboxController to pass on.
                result = SendToService.Json("outbox-get-cached", xmlUser, xmlData,
                    out responseXml, RequestMethod.POST);

                ResponseXml = responseXml;
            }
            catch (Exception e)
            {
                Logger.Exception(e, false);
                using (ExceptionWriter writer = new ExceptionWriter(e))
                {
                    result = writer.ErrorCode;
                    ResponseXml = writer.ToXml();
                }
            }
            Logger.Result();
            return result;
        }

        internal int OutboxCountUnsendMessages()
        {
            Logger.Method();
            int result;
            try
            {
                Xml responseXml;
                // Posts both documents to queue-count; an exception yields ExceptionWriter's code
                // and document instead of the reply.
                result = SendToService.Json("queue-count", xmlUser, xmlData,
                    out responseXml, RequestMethod.POST);

                ResponseXml = responseXml;
            }
            catch (Exception e)
            {
                Logger.Exception(e, false);
                using (ExceptionWriter writer = new ExceptionWriter(e))
                {
                    result = writer.ErrorCode;
                    ResponseXml = writer.ToXml();
                }
            }
            return result;
        }
    }
}
