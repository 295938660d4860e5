/*
 * Sends one request to a named service using server settings built from a user XML document, then
 * collects the response reader's text and HTTP status. The request settings and sender are owned
 * by this object, reused across Send calls and disposed with it.
 */
using System;
using System.Net;
using System.Runtime.InteropServices;
using System.Threading;
using System.Xml;
using Newtonsoft.Json.Linq;
using valvivex.clickbox.Tools;
using valvivex.clickbox.logger;

namespace valvivex.clickbox.Communication
{
    [ComVisible(false)]
    public class SendersFaktory : IDisposable
    {
        private readonly string serviceName;

        public ValvivexServerSettings serverSettings { get; set; }

        public string Output { get; private set; }

        public Senders Sender { get; } = new Senders();
        public HttpStatusCode LastStatusCode { get; private set; }

        public RequestSettings requestSettings { get; } = new RequestSettings();
        public CancellationTokenSource CancellationTokenSource { get; set; } = new CancellationTokenSource();

        public SendersFaktory(XmlDocument xmlUser, string serviceName)
        {
            serverSettings = new ValvivexServerSettings(new Xml(xmlUser.OuterXml));
            this.serviceName = serviceName;
        }

        public void Dispose()
        {
            serverSettings?.Dispose();
            requestSettings.Dispose();
            Sender.Dispose();
        }

        public int Send(
            IRequestWriter requestWriter,
            IResponse responseReader,
            RequestMethod requestMethod = RequestMethod.POST
        )
        {
            int errorCode = 0;
            try
            {
                // Certificate validation is switched on for each send, and every request setting
                // used here is overwritten, so values from a previous call do not linger.
                serverSettings.ServerCertPolicy.BypassCertificateValidation = false;
                requestSettings.ApiMethod = serviceName;
                requestSettings.DataWriter = requestWriter;
                requestSettings.RequestMethod = requestMethod;
                requestSettings.DataReader = responseReader;
                Sender.TokenSource = CancellationTokenSource;
                Sender.Send(serverSettings, requestSettings);
                // toString on the reader both decodes the body and yields the text stored in
                // Output; only its length is logged.
                string responseString = responseReader.toString();
                Logger.Info(new LoggerParams("otp.length", responseString.Length));
                Output = responseString;
                LastStatusCode = responseReader.ResponseStatusCode;
                if (requestSettings.ErrorCode != 0)
                    errorCode = requestSettings.ErrorCode;
            }
            catch (Exception ex)
            {
                // Failures show up as an empty Output and status UnsupportedMediaType while the
                // returned error code stays 0, so callers need LastStatusCode to detect them.
                Output = string.Empty;
                LastStatusCode = HttpStatusCode.UnsupportedMediaType;
                Logger.Exception(ex, false);
            }

            return errorCode;
        }
    }
}
