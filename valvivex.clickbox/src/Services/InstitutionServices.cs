/*
 * Sends institution and account requests for one pair of user and data documents and keeps the
 * outcome in three properties. Each method returns the value result held when it finished: the
 * service code, or -1 when the request itself throws. An exception's own code goes to ErrorCode
 * and its error document to ResponseXml. GetInstitutionProperties also parses a successful reply
 * into an Institution and replaces ResponseXml with that object's serialised form. It is the only
 * method that passes CancellationSource to the request, and CountBySapID is the only one that uses
 * GET instead of posting both documents.
 */
using System;
using System.Threading;
using valvivex.clickbox.Tools;
using valvivex.clickbox.logger;
using System.Runtime.InteropServices;

namespace valvivex.clickbox.Services
{
    /// <summary>
    /// Metody pro obsluhu služeb ehslayer.
    /// Sdílí metody pro ComApi i .Net.
    /// </summary>
    [ComVisible(false)]
    public class InstitutionServices : IDisposable
    {
        /// <summary>
        /// Passed to SendToService with every request; nothing here reads it.
        /// </summary>
        private Tools.Xml xmlUser { get; set; }
        /// <summary>
        /// Body of every POST; CountBySapID reads only its sapid value.
        /// </summary>
        private Tools.Xml xmlData { get; set; }

        /// <summary>
        /// Reply, re-serialised Institution or error document from the last call.
        /// </summary>
        public Tools.Xml ResponseXml { get; private set; }
        /// <summary>
        /// Stays 0 until an exception is caught. It is set only from ExceptionWriter, never from
        /// service replies, and later successful calls do not reset it.
        /// </summary>
        public int ErrorCode { get; private set; } = 0;
        /// <summary>
        /// Institution parsed by the last successful GetInstitutionProperties. It is null after a
        /// non-zero reply or Dispose and unchanged when an exception is caught.
        /// </summary>
        public Institution Instituce { get; private set; }

        /// <summary>
        /// Reads both COM streams into Xml documents and forwards them to the main constructor.
        /// </summary>
        public InstitutionServices(System.Runtime.InteropServices.ComTypes.IStream xmlUser,
            System.Runtime.InteropServices.ComTypes.IStream xmlData)
            : this(new Xml(xmlUser), new Xml(xmlData))
        { }

        /// <summary>
        /// Parses both strings into Xml documents and forwards them to the main constructor.
        /// </summary>
        public InstitutionServices(string xmlUser, string xmlData)
            : this(new Xml(xmlUser), new Xml(xmlData))
        { }

        /// <summary>
        /// Používá se pokud je zdokumento požadavek zrušen
        /// </summary>
        public CancellationTokenSource CancellationSource { get; set; } = new CancellationTokenSource();

        /// <summary>
        /// Services for ehslayer. 
        /// i.e.: Method to be used by clickbox
        /// </summary>
        /// <param name="xmlUser"></param>
        /// <param name="xmlData"></param>
        public InstitutionServices(Tools.Xml xmlUser, Tools.Xml xmlData)
        {
            this.xmlUser = xmlUser;
            this.xmlData = xmlData;
        }

        /// <summary>
        /// Shouldn't be used directly, implemented for COMAPI
        /// </summary>
        public void Dispose()
        {
            // Clears references only; CancellationSource is left as it is.
            ResponseXml = null;
            xmlData = null;
            xmlUser = null;
            Instituce = null;
        }

        internal int GetInstitutionProperties()
        {
            Logger.MethodAndTrace();
            int result = -1;
            try
            {
                Xml responseXml;
                // Only this request receives CancellationSource, so cancelling it affects
                // GetInstitutionProperties alone.
                result = SendToService.Json("institution-properties-get", xmlUser, xmlData,
                    out responseXml, RequestMethod.POST, CancellationSource); ;
                Logger.MethodAndTrace();
                if (result == 0)
                {
                    // The reply is wrapped in a new Xml for parsing and disposed afterwards.
                    // Institution is loaded from the element named item, and Save(true) is
                    // serialised and parsed again, so ResponseXml holds the object's form rather
                    // than the raw reply.
                    using (Xml xml = new Xml(responseXml))
                    {
                        Instituce = new Institution();
                        Instituce.LoadFromElementName(xml, "item");
                        ResponseXml = new Tools.Xml(Instituce.Save(true).OuterXml);
                    }
                }
                else
                {
                    // A non-zero code passes the raw reply through and clears any earlier
                    // Institution.
                    ResponseXml = responseXml;
                    Instituce = null;
                }
            }
            catch (Exception e)
            {
                Logger.Exception(e, false);
                using (ExceptionWriter writer = new ExceptionWriter(e))
                {
                    ErrorCode = writer.ErrorCode;
                    ResponseXml = writer.ToXml();
                }
                // Returns early and skips the closing trace. Because result is returned as it
                // stood, a failure while parsing a successful reply still returns 0, with the
                // error in ErrorCode and ResponseXml.
                return result;
            }
            Logger.ResultAndTrace(new LoggerParams("result", result));
            return result;
        }

        internal int Status()
        {
            Logger.MethodAndTrace();
            int result = -1;
            try
            {
                Xml responseXml;
                // Posts both documents to institution-status; on an exception the return stays -1.
                result = SendToService.Json("institution-status", xmlUser, xmlData,
                    out responseXml, RequestMethod.POST);

                ResponseXml = responseXml;
            }
            catch (Exception e)
            {
                Logger.Exception(e, false);
                using (ExceptionWriter writer = new ExceptionWriter(e))
                {
                    ErrorCode = writer.ErrorCode;
                    ResponseXml = writer.ToXml();
                }
            }
            Logger.ResultAndTrace();
            return result;
        }

        internal int SendActivateLink()
        {
            Logger.MethodAndTrace();
            int result = -1;
            try
            {
                Xml responseXml;
                // Posts both documents to institution-activate-link, with the same error handling
                // as Status.
                result = SendToService.Json("institution-activate-link", xmlUser, xmlData,
                    out responseXml, RequestMethod.POST);

                ResponseXml = responseXml;
            }
            catch (Exception e)
            {
                Logger.Exception(e, false);
                using (ExceptionWriter writer = new ExceptionWriter(e))
                {
                    ErrorCode = writer.ErrorCode;
                    ResponseXml = writer.ToXml();
                }
            }
            Logger.ResultAndTrace();
            return result;
        }

        internal int AccountCheck()
        {
            Logger.MethodAndTrace();
            int result = -1;
            try
            {
                Xml responseXml;
                // Posts both documents to account-check, with the same error handling as Status.
                result = SendToService.Json("account-check", xmlUser, xmlData,
                    out responseXml, RequestMethod.POST);

                ResponseXml = responseXml;
            }
            catch (Exception e)
            {
                Logger.Exception(e, false);
                using (ExceptionWriter writer = new ExceptionWriter(e))
                {
                    ErrorCode = writer.ErrorCode;
                    ResponseXml = writer.ToXml();
                }
            }
            Logger.ResultAndTrace();
            return result;
        }

        internal int Exists()
        {
            Logger.MethodAndTrace();
            int result = -1;
            try
            {
                Xml responseXml;
                // Posts both documents to institution-exist, with the same error handling as
                // Status.
                result = SendToService.Json("institution-exist", xmlUser, xmlData,
                    out responseXml, RequestMethod.POST);

                ResponseXml = responseXml;
            }
            catch (Exception e)
            {
                Logger.Exception(e, false);
                using (ExceptionWriter writer = new ExceptionWriter(e))
                {
                    ErrorCode = writer.ErrorCode;
                    ResponseXml = writer.ToXml();
                }
            }
            Logger.ResultAndTrace();
            return result;
        }

        internal int CountBySapID()
        {
            Logger.MethodAndTrace();
            int result = -1;
            try
            {
                // The sapid value is concatenated into the query as it stands and sent with a GET
                // that has no body.
                string sapid = xmlData.SelectSingleValue("sapid");
                Xml responseXml;
                result = SendToService.Json("institution-sapid-count?sapid=" + sapid, xmlUser, null,
                    out responseXml, RequestMethod.GET);

                ResponseXml = responseXml;
            }
            catch (Exception e)
            {
                Logger.Exception(e, false);
                using (ExceptionWriter writer = new ExceptionWriter(e))
                {
                    ErrorCode = writer.ErrorCode;
                    ResponseXml = writer.ToXml();
                }
            }
            Logger.ResultAndTrace();
            return result;
        }
    }
}
