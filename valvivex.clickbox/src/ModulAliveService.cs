/*
 * Sends the module-alive request for a user settings XML and keeps the response XML. The string
 * and IStream constructors call Send at once and hand the output back to the caller. The Xml
 * constructor only stores the settings; GetAsync then sends on a task and raises OnAliveChecked
 * with an Alive parsed from the output. Send chooses the endpoint, method and timeout from the
 * async flag.
 */
using valvivex.clickbox.dto;
using valvivex.clickbox.Tools;


using valvivex.logger;
using System;
using System.Runtime.InteropServices.ComTypes;
using System.Threading.Tasks;

namespace valvivex.clickbox
{
    internal class ModulAliveService : IDisposable
    {
        /// <summary>
        /// Return value of SendToService.Json from the latest Send.
        /// </summary>
        public int Result { get; private set; }
        private Xml user;
        private Xml data = Xml.Create("data");
        private Xml output = new Xml();
        private bool async { get; set; }

        public event EventHandler<AliveCheckArgs> OnAliveChecked;



        public ModulAliveService(Xml xmlUser)
        {

            Logger.Method();
            user = xmlUser;

            Logger.Result();
        }
        /// <summary>
        /// Subscribe to OnAliveChecked before calling this, because the event fires from the task
        /// thread as soon as the response is parsed.
        /// </summary>
        public void GetAsync(bool async)
        {
            this.async = async;
            var theTask = new Task(() =>
            {
                Logger.Method();
                Send();

                Alive alive = new Alive(output);

                OnAliveChecked?.Invoke(this, new AliveCheckArgs(alive));
                Logger.Result();
            }
            );
            theTask.Start();
        }

        public ModulAliveService(string xmlUser, bool async, out string xmlOutput)
        {
            Logger.Method();

            user = new Xml(xmlUser);
            data = Xml.Create("data");
            this.async = async;


            Send();
            xmlOutput = output.ToString();
            Logger.Result();
        }

        public ModulAliveService(IStream xmlUser, bool async, IStream xmlOutput)
        {
            Logger.Method();

            user = new Xml(xmlUser);
            data = Xml.Create("data");
            this.async = async;

            Send();
            output.ToIStream(xmlOutput);
        }

        private void Send()
        {
            Logger.Method();
            // With async true the request is GET with 5000 ms to module-alive-async; with false it
            // is POST with 71000 ms to module-alive.
            if (async)
            {
                user.InsertChild("requestType", "GET");

            }
            else
            {
                user.InsertChild("requestType", "POST");
            }
            user.InsertChild("timeout", async ? 5000 : 71000);
            Result = SendToService.Json(async ? "module-alive-async" : "module-alive", user, data, out output);
            Logger.Result();
        }


        #region Garbage Collector
        public void Dispose()
        {
            // Data and output are cleared in place, while the user reference is only released.
            // This leaves the caller's instance intact when it came from the Xml constructor.
            user = null;
            data?.RemoveAll();
            output?.RemoveAll();

        }
        #endregion

    }
}
