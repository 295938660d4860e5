/*
 * Asks a remote service whether the module is alive by sending the user Xml through
 * SendToService.Json and storing the reply in ResponseXml. ServerAsync selects the endpoint, the
 * HTTP method and the timeout written into the request. GetAlive makes the call synchronously and
 * returns its status. GetAliveAsync runs that call on a new task and raises OnAliveChecked with an
 * Alive built from the reply, or with null when the call or the parsing throws.
 */
using System;
using System.Collections.Concurrent;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml;
using valvivex.clickbox.dto;
using valvivex.clickbox.logger;
using valvivex.clickbox.Services;
using valvivex.clickbox.Tools;
using valvivex.clickbox.UI.Forms;
using valvivex.lib;

namespace valvivex.clickbox.Services
{
    [ComVisible(false)]
    internal class ModulAliveService : IDisposable
    {
        #region Properties
        private Xml xmlUser { get; set; }

        public bool ServerAsync { get; set; }

        public Xml ResponseXml { get; private set; }

        public event EventHandler<AliveCheckArgs> OnAliveChecked;
        #endregion Properties
 
        #region Constructors
        public ModulAliveService(IStream xmlUser, bool serverAsync)
            : this(new Xml(xmlUser), serverAsync)
        {
        }

        public ModulAliveService(string xmlUser, bool serverAsync)
           : this(new Xml(xmlUser), serverAsync)
        {
        }

        /// <summary>
        /// A null serverAsync is treated as false; the string and IStream constructors first parse
        /// their input into Xml.
        /// </summary>
        public ModulAliveService(Xml xmlUser, bool? serverAsync)
        {
            Logger.Method();

            this.xmlUser = xmlUser;
            this.ServerAsync = serverAsync ?? false;

            Logger.Result();
        }
        #endregion Constructors

        #region Destructors
        public void Dispose()
        {
            xmlUser = null;
            ResponseXml?.RemoveAll();
        }
        #endregion Destructors

        public void GetAliveAsync(bool serverAsync)
        {
            this.ServerAsync = serverAsync;

            // The task is created and started explicitly, so the caller returns at once and
            // OnAliveChecked is raised from the task.
            Task t = new Task(() =>
            {
                Logger.Method();

                Alive aliv = null;
                try
                {
                    // The status returned by GetAlive is not checked here, so Alive is built from
                    // whatever reply was stored, even after a non-zero status.
                    GetAlive();
                    aliv = new Alive(this.ResponseXml);
                }
                catch (Exception ex)
                {
                    Logger.Exception(ex, false);
                }
                // Raised on both outcomes; a null Alive stands for a call or parse that threw.
                OnAliveChecked?.Invoke(this, new AliveCheckArgs(aliv));
                Logger.Result();
            }
            );
            t.Start();
        }


        public int GetAlive()
        {
            Logger.Method();

            // Example: ServerAsync true sends a POST to "module-alive-async" with a timeout of
            // 5000, while false sends a GET to "module-alive" with 71 * 1000 = 71000.
            RequestMethod method = this.ServerAsync ? RequestMethod.POST : RequestMethod.GET;
            this.xmlUser.InsertChild("timeout", this.ServerAsync ? 5000 : (71) * 1000, true);

            int success = SendToService.Json(this.ServerAsync ? "module-alive-async" : "module-alive", xmlUser, null, out Xml response, method);

            // The reply is stored whatever the status, so ResponseXml always holds the latest
            // call's response.
            ResponseXml = response;
            Logger.Result();
            return success;
        }
    }
}
