/*
 * Sends the inbox requests for one pair of user and data documents. Each method posts both
 * documents to its own endpoint through SendToService.Json, stores the reply in ResponseXml and
 * returns the service code. Exceptions are caught and turned by ExceptionWriter into an error code
 * and error XML, so callers read ResponseXml afterwards instead of handling exceptions.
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
    internal class InboxServices : IDisposable
    {
        /// <summary>
        /// Passed to SendToService with every request; nothing here reads it.
        /// </summary>
        private Tools.Xml xmlUser { get; set; }
        /// <summary>
        /// Posted unchanged as the body of every request.
        /// </summary>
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
        public InboxServices(Tools.Xml xmlUser, Tools.Xml xmlData)
        {
            Logger.Method();
            this.xmlUser = xmlUser;
            this.xmlData = xmlData;
        }

        /// <summary>
        /// Reads both COM streams into Xml documents and forwards them to the main constructor.
        /// </summary>
        public InboxServices(System.Runtime.InteropServices.ComTypes.IStream xmlUser, System.Runtime.InteropServices.ComTypes.IStream xmlData)
            : this(new Xml(xmlUser), new Xml(xmlData))
        { }

        public InboxServices(string xmlUser, string xmlData)
            : this(new Xml(xmlUser), new Xml(xmlData))
        { }

        /// <summary>
        /// Shouldn't be used directly, implemented for COMAPI
        /// </summary>
        public void Dispose()
        {
            // Only clears references and logs. A method called afterwards passes null documents to
            // SendToService.
            xmlUser = null;
            xmlData = null;
            ResponseXml = null;
            Logger.Result();
        }

        /// <summary>
        /// Posts to inbox-size and returns the service code, with the reply left in ResponseXml.
        /// </summary>
        internal int InboxSize()
        {
            Logger.Method();
            int result;
            try
            {
                Xml responseXml;
                result = SendToService.Json("inbox-size", xmlUser, xmlData, 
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

        /// <summary>
        /// Posts to inbox-new, following the same pattern as InboxSize.
        /// </summary>
        internal int InboxNew()
        {
            Logger.Method();
            int result;
            try
            {
                Xml responseXml;
                result = SendToService.Json("inbox-new", xmlUser, xmlData, 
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

        /// <summary>
        /// Posts to inbox-get-cached, following the same pattern as InboxSize.
        /// </summary>
        internal int GetCached()
        {
            Logger.Method();
            int result;
            try
            {
                Xml responseXml;
                result = SendToService.Json("inbox-get-cached", xmlUser, xmlData,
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
