/*
 * Runs inbox operations for callers: InboxSize, InboxNew and GetCached on InboxServices, and
 * UpdateReadAis on MailService. Each operation has two overloads: one writes the response XML into
 * a caller-supplied COM IStream, the other returns it through an out string. Every method follows
 * the same sequence: take a value from MethodAndTrace, build one disposable service from the user
 * and data XML, call one operation whose int becomes the return value, serialize the service's
 * ResponseXml, dispose the service, then hand the captured value to ResultAndTrace. While
 * ShowErrorRequested is true, an exception becomes ExceptionWriter's error XML and error code;
 * otherwise it leaves the method and ResultAndTrace is skipped.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using valvivex.clickbox.Services;
using valvivex.clickbox.logger;
using static valvivex.clickbox.ComStarter;
using static valvivex.clickbox.logger.Logger;

namespace valvivex.clickbox.Controllers
{
    /// <summary>
    /// ComVisible(false) keeps this type out of what COM clients can see.
    /// </summary>
    [ComVisible(false)]
    class InboxController
    {
        /// <summary>
        /// Re-reads the static ComStarter.ShowErrorRequested on every access, so each catch filter
        /// sees the flag's value at the moment the exception is thrown.
        /// </summary>
        private bool ShowErrorRequested => ComStarter.ShowErrorRequested;

        /// <summary>
        /// Returns the code from InboxServices.InboxSize and writes that service's ResponseXml into
        /// xmlOutput. On a caught exception, the stream receives ExceptionWriter's XML instead.
        /// </summary>
        public int InboxSize(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            // The captured value is only handed back to ResultAndTrace at the end of the method.
            var now = MethodAndTrace();
            int ret;

            try
            {
                // The using block disposes the service even when InboxSize or the stream write
                // throws.
                using (var inbox = new InboxServices(xmlUser, xmlData))
                {
                    ret = inbox.InboxSize();
                    // The response is written only after InboxSize has returned, so it carries
                    // whatever that call left in ResponseXml.
                    inbox.ResponseXml.ToIStream(xmlOutput);
                }
            }
            catch (Exception e) when (ShowErrorRequested)
            {
                // The exception goes to Exception with false before any error output is built.
                Exception(e, false);
                using (var exw = new ExceptionWriter(e))
                {
                    // On failure the returned int is ExceptionWriter's ErrorCode, not a result
                    // from the service.
                    ret = exw.ErrorCode;
                    exw.ToIStream(xmlOutput);
                }
            }

            // This runs after success or after a caught exception. When the filter is false, the
            // exception skips this call.
            ResultAndTrace(now);

            return ret;
        }

        /// <summary>
        /// String counterpart of the IStream overload: it uses the same service and operation, but
        /// the response is serialized with ToString into the out parameter.
        /// </summary>
        public int InboxSize(string xmlUser, string xmlData, out string xmlOutput)
        {
            var now = MethodAndTrace();
            int ret;

            try
            {
                using (var inbox = new InboxServices(xmlUser, xmlData))
                {
                    ret = inbox.InboxSize();
                    // ResponseXml is converted inside the using block, while the service is still
                    // undisposed.
                    xmlOutput = inbox.ResponseXml.ToString();
                }
            }
            catch (Exception e) when (ShowErrorRequested)
            {
                Exception(e, false);
                using (var exw = new ExceptionWriter(e))
                {
                    ret = exw.ErrorCode;
                    xmlOutput = exw.ToString();
                }
            }

            ResultAndTrace(now);
            return ret;
        }

        /// <summary>
        /// Same flow as InboxSize, but the code and response come from InboxNew.
        /// </summary>
        public int InboxNew(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            var now = MethodAndTrace();
            int ret;

            try
            {
                using (var inbox = new InboxServices(xmlUser, xmlData))
                {
                    ret = inbox.InboxNew();
                    inbox.ResponseXml.ToIStream(xmlOutput);
                }
            }
            catch (Exception e) when (ShowErrorRequested)
            {
                Exception(e, false);
                using (var exw = new ExceptionWriter(e))
                {
                    ret = exw.ErrorCode;
                    exw.ToIStream(xmlOutput);
                }
            }

            ResultAndTrace(now);
            return ret;
        }

        public int InboxNew(string xmlUser, string xmlData, out string xmlOutput)
        {
            var now = MethodAndTrace();
            int ret;

            try
            {
                using (var inbox = new InboxServices(xmlUser, xmlData))
                {
                    ret = inbox.InboxNew();
                    xmlOutput = inbox.ResponseXml.ToString();
                }
            }
            catch (Exception e) when (ShowErrorRequested)
            {
                Exception(e, false);
                using (var exw = new ExceptionWriter(e))
                {
                    ret = exw.ErrorCode;
                    xmlOutput = exw.ToString();
                }
            }

            ResultAndTrace(now);
            return ret;
        }

        /// <summary>
        /// Uses MailService instead of InboxServices. The return code comes from UpdateReadAis, and
        /// the response from the mail service's ResponseXml.
        /// </summary>
        public int UpdateReadMessage(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            var now = MethodAndTrace();
            int ret;

            try
            {
                using (var msg = new MailService(xmlUser, xmlData))
                {
                    ret = msg.UpdateReadAis();
                    msg.ResponseXml.ToIStream(xmlOutput);
                }
            }
            catch (Exception e) when (ShowErrorRequested)
            {
                Exception(e, false);
                using (var exw = new ExceptionWriter(e))
                {
                    ret = exw.ErrorCode;
                    exw.ToIStream(xmlOutput);
                }
            }

            ResultAndTrace(now);

            return ret;
        }

        public int UpdateReadMessage(string xmlUser, string xmlData, out string xmlOutput)
        {
            var now = MethodAndTrace();
            int ret;

            try
            {
                using (var msg = new MailService(xmlUser, xmlData))
                {
                    // Serialized before the MailService is disposed at the end of the using block.
                    ret = msg.UpdateReadAis();
                    xmlOutput = msg.ResponseXml.ToString();
                }
            }
            catch (Exception e) when (ShowErrorRequested)
            {
                Exception(e, false);
                using (var exw = new ExceptionWriter(e))
                {
                    ret = exw.ErrorCode;
                    xmlOutput = exw.ToString();
                }
            }

            ResultAndTrace(now);
            return ret;
        }

        /// <summary>
        /// The listing operation is GetCached on InboxServices; its code is returned and its
        /// ResponseXml is written to the stream.
        /// </summary>
        public int ListMessages(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            var now = MethodAndTrace();
            int ret;

            try
            {
                using (var inbox = new InboxServices(xmlUser, xmlData))
                {
                    ret = inbox.GetCached();
                    inbox.ResponseXml.ToIStream(xmlOutput);
                }
            }
            catch (Exception e) when (ShowErrorRequested)
            {
                Exception(e, false);
                using (var exw = new ExceptionWriter(e))
                {
                    ret = exw.ErrorCode;
                    exw.ToIStream(xmlOutput);
                }
            }

            ResultAndTrace(now);

            return ret;
        }

        /// <summary>
        /// When ShowErrorRequested is false, an exception propagates and the caller gets no
        /// xmlOutput value.
        /// </summary>
        public int ListMessages(string xmlUser, string xmlData, out string xmlOutput)
        {
            var now = MethodAndTrace();
            int ret;

            try
            {
                using (var inbox = new InboxServices(xmlUser, xmlData))
                {
                    ret = inbox.GetCached();
                    xmlOutput = inbox.ResponseXml.ToString();
                }
            }
            catch (Exception e) when (ShowErrorRequested)
            {
                Exception(e, false);
                using (var exw = new ExceptionWriter(e))
                {
                    ret = exw.ErrorCode;
                    xmlOutput = exw.ToString();
                }
            }

            ResultAndTrace(now);
            return ret;
        }
    }
}
