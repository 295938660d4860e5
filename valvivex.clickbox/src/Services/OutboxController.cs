/*
 * Exposes the outbox listing, message sending, message history and unsent-count operations to
 * callers outside .NET. Each operation comes as a pair of methods, one taking COM streams and one
 * taking strings. Each call builds a service object from the two input documents, runs one
 * request, writes the service's ResponseXml to the output and disposes the service through using.
 * Exceptions that escape this block are caught only while ComStarter.ShowErrorRequested is true
 * and are then written out as an error code and error XML; otherwise they propagate to the caller.
 * On a normal return, the start time from Logger.MethodAndTrace is handed back to
 * Logger.ResultAndTrace.
 */
using System;
using System.Runtime.InteropServices;
using valvivex.clickbox.Tools;
using valvivex.clickbox.logger;
using ComTypes = System.Runtime.InteropServices.ComTypes;

namespace valvivex.clickbox.Services
{
    /// <summary>
    /// Metody pro obsluhu služeb ehslayer.
    /// ComApi do volani pridava try catch.
    /// </summary>
    [ComVisible(false)]
    internal class OutboxController
    {
        /// <summary>
        /// Read again on each evaluation, so each exception filter sees the flag's value at the
        /// moment an exception is thrown.
        /// </summary>
        private bool ShowErrorRequested
        {
            get { return ComStarter.ShowErrorRequested; }
        }

        /// <summary>
        /// Vyzaduje zadnoceni vseho potřebného v xml data
        /// </summary>
        /// <param name="xmlUser"></param>
        /// <param name="xmlData"></param>
        /// <param name="xmlOutput"></param>
        /// <returns></returns>
        public int OutboxListMessagesXml(
            [MarshalAs(UnmanagedType.Interface), In] ComTypes.IStream xmlUser, 
            [MarshalAs(UnmanagedType.Interface), In] ComTypes.IStream xmlData, 
            [MarshalAs(UnmanagedType.Interface), Out] ComTypes.IStream xmlOutput)
        {
            DateTime startTime = Logger.MethodAndTrace();
            int result;
            try
            {
                // OutboxServices.GetCached catches its own exceptions, so anything that reaches
                // the filter below comes from building the service, writing the output or
                // disposing the service.
                using (OutboxServices service = new OutboxServices(
                    xmlUser, xmlData))
                {
                    result = service.GetCached();
                    service.ResponseXml.ToIStream(xmlOutput);
                }
            }
            catch (Exception e) when (ShowErrorRequested)
            {
                Logger.Exception(e, false);
                using (ExceptionWriter writer = new ExceptionWriter(e))
                {
                    result = writer.ErrorCode;
                    // The error XML goes to the same output stream the caller would otherwise read
                    // the reply from.
                    writer.ToIStream(xmlOutput);
                }
            }
            Logger.ResultAndTrace(startTime);
            return result;
        }

        /// <summary>
        /// Vyzaduje zadnoceni vseho potřebného v xml data
        /// </summary>
        /// <param name="xmlUser"></param>
        /// <param name="xmlData"></param>
        /// <param name="xmlOutput"></param>
        /// <returns></returns>
        public int OutboxListMessagesStr(string xmlUser,
              string xmlData, out string xmlOutput)
        {
            DateTime startTime = Logger.MethodAndTrace();
            int result;
            try
            {
                // Same flow as the stream overload, with the reply returned as text. xmlOutput is
                // left unassigned only when an exception propagates past the filter.
                using (OutboxServices service = new OutboxServices(
                    xmlUser, xmlData))
                {
                    result = service.GetCached();
                    xmlOutput = service.ResponseXml.ToString();
                }
            }
            catch (Exception e) when (ShowErrorRequested)
            {
                Logger.Exception(e, false);
                using (ExceptionWriter writer = new ExceptionWriter(e))
                {
                    result = writer.ErrorCode;
                    // The caller gets the writer's text in place of a reply, together with its
                    // error code as the return value.
                    xmlOutput = writer.ToString();
                }
            }
            Logger.ResultAndTrace(startTime);
            return result;
        }

        /// <summary>
        /// Vyzaduje zadnoceni vseho potřebného v xml data
        /// rootChild - zprava, svatecni-blahoprani
        /// </summary>
        /// <param name="xmlUser"></param>
        /// <param name="xmlData"></param>
        /// <param name="xmlOutput"></param>
        /// <returns></returns>
        public int SendMessage([MarshalAs(UnmanagedType.Interface), In] ComTypes.IStream xmlUser, 
                               [MarshalAs(UnmanagedType.Interface), In] ComTypes.IStream xmlData, 
                               [MarshalAs(UnmanagedType.Interface), Out] ComTypes.IStream xmlOutput)
        {
            DateTime start = Logger.MethodAndTrace();
            int result;
            try
            {
                using (MailService service = new MailService(
                    xmlUser, xmlData))
                {
                    // MailService.Send does the sending; this method only converts input and
                    // output and applies the error filter.
                    result = service.Send();
                    service.ResponseXml.ToIStream(xmlOutput);
                }
            }
            catch (Exception e) when (ShowErrorRequested)
            {
                Logger.Exception(e, false);
                using (ExceptionWriter writer = new ExceptionWriter(e))
                {
                    result = writer.ErrorCode;
                    writer.ToIStream(xmlOutput);
                }
            }
            Logger.ResultAndTrace(start);
            return result;
        }

        /// <summary>
        /// Vyzaduje zadnoceni vseho potřebného v xml data
        /// rootChild - zprava, svatecni-blahoprani
        /// </summary>
        /// <param name="xmlUser"></param>
        /// <param name="xmlData"></param>
        /// <param name="xmlOutput"></param>
        /// <returns></returns>
        public int SendMessage(string xmlUser, string xmlData, out string xmlOutput)
        {
            DateTime start = Logger.MethodAndTrace();
            int result;
            try
            {
                using (MailService service = new MailService(
                    xmlUser, xmlData))
                {
                    // Same as the stream overload, but the reply comes back as text through
                    // xmlOutput.
                    result = service.Send();
                    xmlOutput = service.ResponseXml.ToString();
                }
            }
            catch (Exception e) when (ShowErrorRequested)
            {
                Logger.Exception(e, false);
                using (ExceptionWriter writer = new ExceptionWriter(e))
                {
                    result = writer.ErrorCode;
                    xmlOutput = writer.ToString();
                }
            }
            Logger.ResultAndTrace(start);
            return result;
        }

        /// <summary>
        /// Vyzaduje zadnoceni vseho potřebného v xml data
        /// </summary>
        /// <param name="xmlUser"></param>
        /// <param name="xmlData"></param>
        /// <param name="xmlOutput"></param>
        /// <returns></returns>
        public int HistorieZprav([MarshalAs(UnmanagedType.Interface), In] ComTypes.IStream xmlUser, 
                                 [MarshalAs(UnmanagedType.Interface), In] ComTypes.IStream xmlData, 
                                 [MarshalAs(UnmanagedType.Interface), Out] ComTypes.IStream xmlOutput)
        {
            DateTime start = Logger.MethodAndTrace();
            int result;
            try
            {
                using (HistorieZpravService service = new HistorieZpravService(
                    xmlUser, xmlData))
                {
                    // Reads the message history through HistorieZpravService.GetCached and writes
                    // its reply to the output stream.
                    result = service.GetCached();
                    service.ResponseXml.ToIStream(xmlOutput);
                }
            }
            catch (Exception e) when (ShowErrorRequested)
            {
                Logger.Exception(e, false);
                using (ExceptionWriter writer = new ExceptionWriter(e))
                {
                    writer.ToIStream(xmlOutput);
                    result = writer.ErrorCode;
                }
            }
            Logger.ResultAndTrace(start);
            return result;
        }

        /// <summary>
        /// Vyzaduje zadnoceni vseho potřebného v xml data
        /// </summary>
        /// <param name="xmlUser"></param>
        /// <param name="xmlData"></param>
        /// <param name="xmlOutput"></param>
        /// <returns></returns>
        public int HistorieZprav(string xmlUser, string xmlData, out string xmlOutput)
        {
            DateTime start = Logger.MethodAndTrace();
            int result;
            try
            {
                using (HistorieZpravService service = new HistorieZpravService(
                    xmlUser, xmlData))
                {
                    result = service.GetCached();
                    xmlOutput = service.ResponseXml.ToString();
                }
            }
            catch (Exception e) when (ShowErrorRequested)
            {
                Logger.Exception(e, false);
                using (ExceptionWriter writer = new ExceptionWriter(e))
                {
                    // This overload takes the error text from ToXmlAsString, where the other
                    // string overloads call ToString on the writer.
                    xmlOutput = writer.ToXmlAsString();
                    result = writer.ErrorCode;
                }
            }
            Logger.ResultAndTrace(start);
            return result;
        }

        /// <summary>
        /// Vyzaduje zadnoceni vseho potřebného v xml data
        /// </summary>
        /// <param name="xmlUser"></param>
        /// <param name="xmlData"></param>
        /// <param name="xmlOutput"></param>
        /// <returns></returns>
        public int CountUnsendMessages(
            [MarshalAs(UnmanagedType.Interface), In] ComTypes.IStream xmlUser, 
            [MarshalAs(UnmanagedType.Interface), In] ComTypes.IStream xmlData, 
            [MarshalAs(UnmanagedType.Interface), Out] ComTypes.IStream xmlOutput)
        {
            DateTime start = Logger.MethodAndTrace();
            int result;
            try
            {
                using (OutboxServices service = new OutboxServices(
                    xmlUser, xmlData))
                {
                    // The return value is the service code from queue-count, and the reply itself
                    // goes to xmlOutput.
                    result = service.OutboxCountUnsendMessages();
                    service.ResponseXml.ToIStream(xmlOutput);
                }
            }
            catch (Exception e) when (ShowErrorRequested)
            {
                Logger.Exception(e, false);
                using (ExceptionWriter writer = new ExceptionWriter(e))
                {
                    result = writer.ErrorCode;
                    writer.ToIStream(xmlOutput);
                }
            }
            Logger.ResultAndTrace(start);
            return result;
        }

        /// <summary>
        /// Vyzaduje zadnoceni vseho potřebného v xml data
        /// </summary>
        /// <param name="xmlUser"></param>
        /// <param name="xmlData"></param>
        /// <param name="xmlOutput"></param>
        /// <returns></returns>
        public int CountUnsendMessages(
              string xmlUser, string xmlData, out string xmlOutput)
        {
            DateTime start = Logger.MethodAndTrace();
            int result;
            try
            {
                using (OutboxServices service = new OutboxServices(
                    xmlUser, xmlData))
                {
                    // Same as the stream overload, but the reply comes back as text.
                    result = service.OutboxCountUnsendMessages();
                    xmlOutput = service.ResponseXml.ToString();
                }
            }
            catch (Exception e) when (ShowErrorRequested)
            {
                Logger.Exception(e, false);
                using (ExceptionWriter writer = new ExceptionWriter(e))
                {
                    result = writer.ErrorCode;
                    xmlOutput = writer.ToString();
                }
            }
            Logger.ResultAndTrace(start);
            return result;
        }
    }
}
