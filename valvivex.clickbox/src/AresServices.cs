/*
 * Looks up an ARES record for an ico value through the service layer, either synchronously with
 * Get or on a thread-pool task with GetAsynch, which reports through OnAresAsynchDownloaded. Both
 * paths read the shared ico field, so GetAsynch overwrites any value given to the constructor. Get
 * returns null when the call fails, the reply cannot be parsed or it holds no entries.
 */
namespace valvivex.clickbox
{
    using System;
    using System.Threading.Tasks;

    using valvivex.clickbox.Tools;
    using valvivex.clickbox.dto.ares;
    using valvivex.logger;

    class AresServices : IDisposable
    {
        private String ico;

        public event EventHandler<AresCheckArgs> OnAresAsynchDownloaded;

        public AresServices()
        {
        }

        public AresServices(String ico)
        {
            this.ico = ico;
        }
        public void Dispose()
        {
        }
        /// <summary>
        /// pouziti jednorazovych input. 
        /// </summary>
        public void GetAsynch(String ico)
        {
            this.ico = ico;
            Ares.AresZaznam res = null;
            Action task = delegate ()
            {
                Logger.Method();
                // Get reads the ico field when the task runs, not when GetAsynch was called.
                res = Get();
                // The event is raised with a null record as well, so handlers receive failures as
                // null.
                OnAresAsynchDownloaded?.Invoke(this, new AresCheckArgs(res));
                Logger.Result();
                return;
            };
            Task.Factory.StartNew(task);
        }
        public Ares.AresZaznam Get()
        {
            string xmlOut;
            Int32 res;
            using(var xmlUser = new XmlSimpleBuilder("user","")) {
                xmlUser.Add("requestType","GET");
                // The ico value travels only in the query string, and the user XML carries just
                // requestType GET.
                res = SendToService.Json($"ares?ico={ico}", xmlUser.ToString(), null, out xmlOut);
               }
               if (res == 0)
               {
                    try
                    {
                        // Any parse or lookup exception below is swallowed and ends in the null
                        // return.
                        Ares ares = new Ares(new Xml(xmlOut));
                        if (ares.Count != 0)
                        {
                            return ares.AresOdpoved.Zaznam;
                        }
                    }
                    catch
                    {
                        //do nothing
                    }                
               }
               return null;
        }
    }
}
