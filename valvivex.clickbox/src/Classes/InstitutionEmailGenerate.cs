/*
 * Asks the service to generate an institution email address, either blocking in Generate or on a
 * thread-pool task in GenerateAsynch that reports through OnEmailGenerated. Both paths go through
 * SendToVALVIVEXServer, which builds the request header from the user XML passed to the
 * constructor.
 */
using valvivex.clickbox.Tools;
using valvivex.Tools;
using valvivex.logger;
using valvivex.clickbox.logger;
using valvivex.clickbox.Services;
using System;
using System.Threading.Tasks;

namespace valvivex.clickbox.Classes
{
    class InstitutionEmailGenerate : IDisposable
    {
        public event EventHandler<EmailGeneratedArgs> OnEmailGenerated;

        private string xmlUser;

        /// <summary>
        /// Last task started by GenerateAsynch; a new call replaces the reference.
        /// </summary>
        Task t;

        public InstitutionEmailGenerate(string xmlUser)
        {
            this.xmlUser = xmlUser;
        }

        public void Dispose()
        {
            if (t != null && t.IsCompleted) t.Dispose();
            xmlUser = null;
        }

        /// <summary>
        /// The status code is dropped, so a failed request yields an empty string.
        /// </summary>
        public string Generate()
        {
            string email;
            SendToVALVIVEXServer(out email);
            return email;
        }

        /// <summary>
        /// Vygeneruje e-mail instituce na pozadí a ohlásí výsledek událostí
        /// </summary>
        public void GenerateAsynch()
        {
            t = Task.Run(() =>
            {
                Logger.Method();

                string email;
                SendToVALVIVEXServer(out email);

                // Raised on the task's thread, not the caller's; UI handlers have to marshal back
                // themselves.
                OnEmailGenerated?.Invoke(this, new EmailGeneratedArgs(email));

                Logger.Result();
            });
        }

        /// <summary>
        /// Vyžádá si na serveru vygenerování e-mailu instituce
        /// </summary>
        /// <returns></returns>
        private int SendToVALVIVEXServer(out string generatedEmail)
        {
            Logger.Method();

            int ret = 0;
            generatedEmail = string.Empty;
            var data = string.Empty;
            using (XmlSimpleBuilder header = new XmlSimpleBuilder("", xmlUser))
            {
                header.Add("requestType", "GET");
                ret = SendToService.Json("institution-email-generate", header.ToString(),
                    "<data/>", out data, RequestMethod.GET);
            }
            if (ret == 0)
            {
                using (Xml xml = new Xml(data))
                {
                    // On a nonzero code generatedEmail stays empty.
                    generatedEmail = xml.SelectSingleValue("email");
                }
            }
            Logger.Result(new LoggerParams("res", ret), new LoggerParams("newEmail", generatedEmail));
            return ret;
        }
    }
}
