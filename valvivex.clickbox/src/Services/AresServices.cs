using System;
using System.Xml.Serialization;
using valvivex.clickbox.dto.ares;
using valvivex.clickbox.logger;
using valvivex.clickbox.Tools;
using System.Threading.Tasks;
using valvivex.clickbox.Classes;

namespace valvivex.clickbox.Services
{
    /// <summary>
    /// Služby pro ARES
    /// </summary>
    internal class AresServices : IDisposable
    {
        private string ico;

        /// <summary>
        /// Vyvolá se, když kontrola adresy prostřednictvím ARESu skončí
        /// </summary>
        public event EventHandler<AresCheckArgs> OnAresAsynchDownloaded;

        /// <summary>
        /// Konstruktor
        /// </summary>
        public AresServices()
        {
        }

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="ico">IČO</param>
        public AresServices(string ico)
        {
            this.ico = ico;
        }

        /// <summary>
        /// Uvolní objekty z paměti
        /// </summary>
        public void Dispose()
        {
        }

        /// <summary>
        /// Asynchronní stažení dat z ARESu
        /// </summary>
        /// <param name="ico">IČO</param>
        public void GetAsynch(string ico)
        {
            // The field is overwritten, so a later Get call on the same instance uses this ico,
            // not the one given to the constructor.
            this.ico = ico;

            Ares.AresZaznam res = null;

            // The handler runs on a thread-pool thread, so subscribers that touch Windows Forms
            // controls must marshal back to the UI thread.
            Action func = () =>
            {
                Logger.Method();

                res = Get(out int errRes);
                // Success is reported only when the request returned 0; a null record with success
                // true means the register had no entry.
                OnAresAsynchDownloaded?.Invoke(this, new AresCheckArgs(res, errRes == 0));

                Logger.Result();
            };

            Task.Factory.StartNew(func);
        }

        /// <summary>
        /// Stáhnutí údajů z Aresu
        /// </summary>
        /// <param name="res">Návratový kód, výsledek akce. 0 = OK</param>
        /// <returns></returns>
        public Ares.AresZaznam Get(out int res)
        {
            string outputString;
            using (XmlSimpleBuilder simpleBuilder = new XmlSimpleBuilder("user", ""))
            {
                // The ico is appended to the query without encoding, and a user element with empty
                // content is sent as the user document.
                res = SendToService.Json("ares?ico=" + ico, simpleBuilder.ToString(), null, out outputString, RequestMethod.GET);
            }

            if (res != 0)
            {
                return null;
            }

            try
            {
                Ares ares = new Ares(new Xml(outputString));

                // Parse failures and an empty answer both yield null, so callers cannot tell a
                // missing company from a malformed response.
                return ares.Count == 0 ? null : ares.AresOdpoved.Zaznam;
            }
            catch
            {
                return null;
            }
        }
    }
}
