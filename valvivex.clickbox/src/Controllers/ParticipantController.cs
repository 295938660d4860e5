/*
 * Runs participant data operations for callers: a refresh through ParticipantsService, a refresh
 * through ParticipantRefreshServices, a download sent with POST, and a version query. Each has an
 * IStream overload and an out-string overload, and each takes only the user XML. Every method
 * builds one disposable service, runs the operation, writes its ResponseXml, then closes with
 * Result or ResultAndTrace using the DateTime from MethodAndTrace. The download and version paths
 * return 0 when the service reports 4040. Exceptions become ExceptionWriter output only while
 * ShowErrorRequested is true; otherwise they leave the method.
 */
using System;
using valvivex.clickbox.Services;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Reactive.Linq;
using valvivex.clickbox.Tools;

using valvivex.clickbox.logger;
using static valvivex.clickbox.ComStarter;
using static valvivex.clickbox.logger.Logger;

namespace valvivex.clickbox.Controllers
{
    /// <summary>
    /// ComVisible(false) keeps this type out of what COM clients can see.
    /// </summary>
    [ComVisible(false)]
    class ParticipantController
    {
        private bool ShowErrorRequested => ComStarter.ShowErrorRequested;

        /// <summary>
        /// Returns the code from ParticipantsService.ParticipantRefresh and ends with Result rather
        /// than ResultAndTrace. Its catch goes straight to ExceptionWriter, with no Exception(e,
        /// false) call before it.
        /// </summary>
        public int ParticipantsRefreshSync(
                                IStream xmlUser,
                                IStream xmlOutput)
        {
            DateTime now = MethodAndTrace();

            int ret;

            try
            {
                using (var part = new ParticipantsService(xmlUser))
                {
                    ret = part.ParticipantRefresh();

                    part.ResponseXml.ToIStream(xmlOutput);
                }
            }
            catch (Exception e) when (ShowErrorRequested)
            {
                using (var writer = new ExceptionWriter(e))
                {
                    // The stream is written first and ErrorCode read second; both come from the
                    // same writer.
                    writer.ToIStream(xmlOutput);
                    ret = writer.ErrorCode;
                }
            }

            Result(now);
            return ret;
        }

        public int ParticipantsRefreshSync(
                          string xmlUser,
                          out String xmlOutput)
        {
            DateTime now = MethodAndTrace();

            int ret;

            try
            {
                using (var part = new ParticipantsService(xmlUser))
                {
                    ret = part.ParticipantRefresh();

                    xmlOutput = part.ResponseXml.ToString();
                }
            }
            catch (Exception e) when (ShowErrorRequested)
            {
                using (var writer = new ExceptionWriter(e))
                {
                    // The error XML is taken from ToXmlAsString.
                    xmlOutput = writer.ToXmlAsString();
                    ret = writer.ErrorCode;
                }
            }

            Result(now);
            return ret;
        }

        /// <summary>
        /// Uses ParticipantRefreshServices. The method's code is read from that service's
        /// ResultCode after ParticipantsRefresh runs, not taken from the call.
        /// </summary>
        public int ParticipantsRefresh(
                                IStream xmlUser,
                                IStream xmlOutput)
        {
            DateTime now = MethodAndTrace();

            // -1 is replaced on both the success path and the caught-error path before it is
            // returned.
            int ret = -1;

            try
            {
                using (ParticipantRefreshServices part = 
                    new ParticipantRefreshServices(xmlUser))
                {
                    part.ParticipantsRefresh();
                    // ResultCode is read after the operation, so it is the value the service holds
                    // once ParticipantsRefresh has finished.
                    ret = part.ResultCode;

                    part.ResponseXml.ToIStream(xmlOutput);
                }
            }
            catch (Exception e) when (ShowErrorRequested)
            {
                Exception(e, false);
                using (var exw = new ExceptionWriter(e) )
                {
                    exw.ToIStream(xmlOutput);

                    ret = exw.ErrorCode;
                }
            }
            Result(now);
            return ret;
        }

        public int ParticipantsRefresh(
                          string xmlUser,
                          out String xmlOutput)
        {
            var now = MethodAndTrace();

            int ret;
            try
            {
                using (ParticipantRefreshServices part =
                    new ParticipantRefreshServices(xmlUser))
                {
                    part.ParticipantsRefresh();
                    // Same ordering as the IStream overload: ResultCode is read only after
                    // ParticipantsRefresh.
                    ret = part.ResultCode;

                    xmlOutput = part.ResponseXml.ToString();
                }
            }
            catch (Exception e) when (ShowErrorRequested)
            {
                Exception(e, false);
                using (var exw = new ExceptionWriter(e))
                {
                    // The error XML is taken from ToXmlAsString; ErrorCode becomes the return
                    // value.
                    xmlOutput = exw.ToXmlAsString();

                    ret = exw.ErrorCode;
                }
            }

            Result(now);
            return ret;
        }

        /// <summary>
        /// ParticipantDownload is called with RequestMethod.POST, and the code it returns is
        /// remapped below.
        /// </summary>
        public int ParticipantsFile(
                                IStream xmlUser,
                                IStream xmlOutput)
        {
            DateTime now = MethodAndTrace();

            int ret;
            try
            {
                using (var part = new ParticipantsService(xmlUser))
                {
                    ret = part.ParticipantDownload(RequestMethod.POST);

                    // The response is copied before the 4040 check. For 4040, the caller therefore
                    // gets the service's XML together with return code 0; any other code, for
                    // example 1, passes through unchanged.
                    part.ResponseXml.ToIStream(xmlOutput);

                    //change 4040 = there are no participants to  -> it's a success case !
                    if (ret == 4040)
                        ret = 0;
                }
            }
            catch (Exception e) when (ShowErrorRequested)
            {
                Exception(e, false);
                using (var writer = new ExceptionWriter(e))
                {
                    ret = writer.ErrorCode;
                    writer.ToIStream(xmlOutput);
                }
            }

            ResultAndTrace(now);
            return ret;
        }

        public int ParticipantsFile(
                                string xmlUser,
                                out String xmlOutput)
        {
            DateTime now = MethodAndTrace();

            int ret;
            try
            {
                using (var part = new ParticipantsService(xmlUser))
                {
                    ret = part.ParticipantDownload(RequestMethod.POST);

                    // Serialized before the 4040 remap, exactly as in the IStream overload.
                    xmlOutput = part.ResponseXml.ToString();

                    //change 4040 = there are no participants to  -> it's a success case !
                    if (ret == 4040)
                        ret = 0;
                }
            }
            catch (Exception e) when (ShowErrorRequested)
            {
                Exception(e, false);
                using (var writer = new ExceptionWriter(e))
                {
                    ret = writer.ErrorCode;
                    xmlOutput = writer.ToString();
                }
            }

            ResultAndTrace(now);
            return ret;
        }

        public int ParticipantsVersion(
                                IStream xmlUser,
                                IStream xmlOutput)
        {
            DateTime now = MethodAndTrace();
            int ret;

            try
            {
                using (var part = new ParticipantsService(xmlUser))
                {
                    // Uses the same 4040-to-0 mapping as ParticipantsFile, applied to
                    // GetParticipantVersion's code.
                    ret = part.GetParticipantVersion();

                    part.ResponseXml.ToIStream(xmlOutput);

                    //change 4040 = there are no participants to  -> it's a success case !
                    if (ret == 4040)
                        ret = 0;

                }
            }
            catch (Exception e) when (ShowErrorRequested)
            {
                Exception(e, false);
                using (var ew = new ExceptionWriter(e))
                {
                    ret = ew.ErrorCode;
                    ew.ToIStream(xmlOutput);
                }
            }

            // ret is logged after the remap, so a 4040 from the service appears as res 0, and an
            // ErrorCode from ExceptionWriter appears unchanged.
            ResultAndTrace(now, new LoggerParams("res", ret));
            return ret;
        }

        public int ParticipantsVersion(
                                string xmlUser,
                                out String xmlOutput)
        {
            DateTime now = MethodAndTrace();
            int ret;

            try
            {
                using (var part = new ParticipantsService(xmlUser))
                {
                    // The version code and response come from the same ParticipantsService call.
                    ret = part.GetParticipantVersion();

                    xmlOutput = part.ResponseXml.ToString();

                    //change 4040 = there are no participants to  -> it's a success case !
                    if (ret == 4040)
                        ret = 0;

                }
            }
            catch (Exception e) when (ShowErrorRequested)
            {
                Exception(e, false);
                using (var ew = new ExceptionWriter(e))
                {
                    ret = ew.ErrorCode;
                    xmlOutput = ew.ToString();
                }
            }

            // Unlike the IStream overload, this call passes no LoggerParams carrying ret.
            ResultAndTrace(now);
            return ret;
        }
        
    }
    
}
