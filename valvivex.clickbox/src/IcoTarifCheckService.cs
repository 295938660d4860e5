/*
 * Asks the ico-tarif-check service which tariff applies to an ico value. CheckTarifForIco does
 * this synchronously, and CheckTarifForIcoAsync runs it on a background task and reports through
 * OnTarifChecked.
 */
using valvivex.logger;
using valvivex.clickbox.logger;
using valvivex.clickbox.Services;
using valvivex.clickbox;
using valvivex.clickbox.Tools;
using System;
using System.Linq;
using System.Runtime.InteropServices.ComTypes;
using System.Security.AccessControl;
using System.Threading.Tasks;
using System.Xml;

namespace valvivex.clickbox
{
    public class IcoTarifCheckService : IDisposable
    {
        public int ResponseCode { get; private set; }

        private Xml xmlUser;

        public event EventHandler<TarifCheckArgs> OnTarifChecked;

        #region ctros
        public IcoTarifCheckService(IStream xmlUser)
        {
            this.xmlUser = new Xml(xmlUser);
        }
        public IcoTarifCheckService(string xmlUser)
        {
            this.xmlUser = new Xml(xmlUser);
        }

        public void Dispose()
        {
            xmlUser.RemoveAll();
            xmlUser = null;
        }
        #endregion

        public void CheckTarifForIcoAsync(string ico)
        {
            int res = -1;

            // Any exception inside the task becomes -1, and the event is raised on the task's
            // thread together with the ico that was asked for.
            Action act = () =>{
                            Logger.Method();
                            try
                            {
                                res = CheckTarifForIco(ico);
                            }
                            catch (Exception)
                            {
                                res = -1;
                            }
                            OnTarifChecked?.Invoke(this, new TarifCheckArgs(res, ico));
                            Logger.Result();
                                             };

            Task.Factory.StartNew(act);
        }
        public int CheckTarifForIco(string ico)
        {            
            // In this case 11 is returned without any request.
            if (ComStarter.IsArmy())
            {
                return 11;
            }

            // The GET request type is written into the stored user XML and stays there for later
            // calls.
            xmlUser.InsertUpdateChild("requestType", "GET");

            var service = $"ico-tarif-check?ico={ico}";
            Xml xmlOutput;

            ResponseCode = SendToService.Json(service, xmlUser, null, out xmlOutput);

            // The result is the highest tarif value in the reply, or -1 when there are none or
            // none parse: tarifs 3 and 7 give 7. ResponseCode keeps the service code separately.
            var response = -1;
            foreach (XmlElement tarifNode in xmlOutput.SelectNodes("result/tarif"))
            {
                response = Math.Max(response, tarifNode.InnerText.ToInt() ?? -1);
            }

            return response;
        }
    }
}
