/*
 * Calls the participant endpoints on the server for a user XML and keeps the last answer in
 * ResponseXml. The user XML is either passed in or loaded lazily from StandaloneController on
 * first use. Each call hands it to SendToService. On failure, ResponseXml is replaced by the
 * exception XML and the method returns the ExceptionWriter's error code.
 */
using valvivex.clickbox.logger;
using valvivex.clickbox.Tools;
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace valvivex.clickbox.Services
{
    [ComVisible(false)]
    public class ParticipantsService : IDisposable
    {
        private Xml _userXml;

        /// <summary>
        /// Loads the user XML on first read when none was supplied, or after Dispose cleared it, so
        /// every request has a user context.
        /// </summary>
        private Xml userXml
        {
            get
            {
                if (_userXml == null)
                {
                    _userXml = new Xml(StandaloneController.GetUserXml()?.OuterXml);
                }
                return _userXml;
            }
            set
            {
                _userXml = value;
            }
        }

        /// <summary>
        /// Starts as an empty result root. When a call returns 4040, ResponseXml keeps whatever it
        /// held before.
        /// </summary>
        public Xml ResponseXml { get; private set; } = Xml.Root("result");

        public ParticipantsService()
        {
        }

        public ParticipantsService(IStream userXml)
            : this(new Xml(userXml))
        {
        }

        public ParticipantsService(String userXml)
            : this(new Xml(userXml))
        {
        }

        public ParticipantsService(Xml userXml)
            : this()
        {
            this.userXml = userXml;
        }

        /// <summary>
        /// Only drops the cached user XML; the next request reloads it through the userXml getter.
        /// </summary>
        public void Dispose()
        {
            _userXml = null;
        }

        /// <summary>
        /// Sends the user XML with no data body to participants-file, reading the answer as XML,
        /// and returns the service code. The try also covers the lazy load in the userXml getter.
        /// </summary>
        public int ParticipantDownload(RequestMethod requestMethod)
        {
            Logger.Method();
            int returnValue;
            try
            {
                returnValue = SendToService.Xml("participants-file", userXml, null, out Xml xml, requestMethod);
                if (returnValue != 4040)
                {
                    ResponseXml = xml;
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex, false);
                using (ExceptionWriter exWriter = new ExceptionWriter(ex))
                {
                    returnValue = exWriter.ErrorCode;
                    ResponseXml = exWriter.ToXml();
                }
            }
            Logger.Result(new LoggerParams("res",returnValue.ToString()));
            return returnValue;
        }

        /// <summary>
        /// Same flow as ParticipantDownload, but it goes through the JSON path with a POST to
        /// participants-version.
        /// </summary>
        internal int GetParticipantVersion()
        {
            Logger.Method();
            int returnValue;
            try
            {
                returnValue = SendToService.Json("participants-version", userXml, null, out Xml xml, RequestMethod.POST);
                if (returnValue != 4040)
                {
                    ResponseXml = xml;
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex, false);
                using (ExceptionWriter exWriter = new ExceptionWriter(ex))
                {
                    returnValue = exWriter.ErrorCode;
                    ResponseXml = exWriter.ToXml();
                }
            }
            Logger.Result();
            return returnValue;
        }

        internal int ParticipantRefresh()
        {
            Logger.Method();
            int returnValue;
            try
            {
                // Works on a copy, so the 90000 timeout is added only to this request and the
                // cached userXml stays unchanged.
                using (Xml userXmlClone = new Xml(userXml.ToString()))
                {
                    userXmlClone.InsertUpdateChild("timeout", 90000);
                    returnValue = SendToService.Json("participants-refresh", userXmlClone, null, out Xml xml, RequestMethod.POST);
                    if (returnValue != 4040)
                    {
                        ResponseXml = xml;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex, false);
                using (ExceptionWriter exWriter = new ExceptionWriter(ex))
                {
                    returnValue = exWriter.ErrorCode;
                    ResponseXml = exWriter.ToXml();
                }
            }
            Logger.Result();
            return returnValue;
        }
    }
}
