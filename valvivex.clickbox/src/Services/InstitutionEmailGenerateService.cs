using System;
using System.Runtime.InteropServices;
using valvivex.clickbox.Classes;
using valvivex.clickbox.logger;
using System.Threading.Tasks;
using valvivex.clickbox.Services;
using valvivex.clickbox.Tools;

namespace valvivex.clickbox.Services
{
    /// <summary>
    /// Služba pro vygenerování unikátní emailové schránky
    /// </summary>
    [ComVisible(false)]
    internal class InstitutionEmailGenerateService : IDisposable
    {
        #region Variable

        private string xmlUser;
        private Task t;

        #endregion Variable

        #region Event

        /// <summary>
        /// Vyvolá se po vygenerování emailu
        /// </summary>
        public event EventHandler<EmailGeneratedArgs> OnEmailGenerated;

        #endregion Event

        #region Constructor

        /// <summary>
        /// Konstruktor třídy
        /// </summary>
        /// <param name="xmlUser">Přihlašovací údaje</param>
        public InstitutionEmailGenerateService(string xmlUser)
        {
            this.xmlUser = xmlUser;
        }

        #endregion Constructor

        #region Destructor

        /// <summary>
        /// Uvolní objekty z paměti
        /// </summary>
        public void Dispose()
        {
            // Disposing a Task that is still running throws InvalidOperationException, so the task
            // is disposed only once the asynchronous generation has finished.
            if (t != null && t.IsCompleted) t.Dispose();
            xmlUser          = null;
        }

        #endregion Destructor

        #region Function

        /// <summary>
        /// Synchronní generace
        /// </summary>
        /// <returns>Vygenerovaný email</returns>
        public string Generate()
        {
            // The return code is ignored; on failure the result is an empty string, never null
            // from this path.
            SendToVALVIVEXServer(out string generatedEmail);

            return generatedEmail;
        }

        /// <summary>
        /// Asynchronní generace
        /// </summary>
        public void GenerateAsynch()
        {
            // Only the last started task is kept; calling this twice leaves the first task
            // untracked by Dispose.
            t = Task.Run(
                () =>
                {
                    Logger.Method();

                    SendToVALVIVEXServer(out string newEmail);
                    // Raised on a thread-pool thread, even on failure, with an empty string as the
                    // email.
                    OnEmailGenerated?.Invoke(this, new EmailGeneratedArgs(newEmail));

                    Logger.Result();
                }
            );
        }

        /// <summary>
        /// Vygeneruj email pomocí VALVIVEX serveru
        /// </summary>
        /// <param name="generatedEmail">Nový email</param>
        /// <returns>Výsledek. 0 = OK</returns>
        private int SendToVALVIVEXServer(out string generatedEmail)
        {
            Logger.Method();

            generatedEmail = string.Empty;

            int res;
            try
            {
                // MailService is given a null data document; EmailGenerate uses only the user
                // document.
                using (MailService servis = new MailService(new Xml(xmlUser), null))
                {
                    res = servis.EmailGenerate(out generatedEmail);
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                using (ExceptionWriter writer = new ExceptionWriter(ex))
                {
                    // The error code is returned but the caller of Generate discards it.
                    res = writer.ErrorCode;
                }
            }

            Logger.Result();
            return res;
        }

        #endregion Function
    }
}
