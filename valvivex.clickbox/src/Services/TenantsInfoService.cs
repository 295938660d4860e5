/*
 * Fetches tenant data for a corporate account from the ncc module and decides whether the user has
 * to contact sales. IsNeedContactSales reads a marketing attribute from the token and counts life
 * institutions through GetInstitutionCount, which calls Send to fill TenantXml. It may then show a
 * question dialog and a service-login form, and IsServiceLogin and InstitutionCount keep the
 * outcome.
 */
using valvivex.clickbox.Classes;
using valvivex.clickbox.Communication;
using valvivex.clickbox.logger;
using valvivex.clickbox.Properties;
using valvivex.clickbox.Tools;
using valvivex.clickbox.UI.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml;
using System.Xml.XPath;

/// <summary>
/// Zajišťuje komunikaci s AIS
/// </summary>
namespace valvivex.clickbox.Services
{
    [ComVisible(false)]
    internal class TenantsInfoService : IDisposable
    {
        public Xml TenantXml { get; private set; } = new Xml();

        /// <summary>
        /// Creates a new reader over TenantXml on each access.
        /// </summary>
        public XmlReader TenantReader => new XmlNodeReader(TenantXml);

        public bool IsServiceLogin { get; private set; }
        public int InstitutionCount { get; private set; }

        /// <summary>
        /// The token attribute read in IsNeedContactSales and the value that marks a required sales
        /// contact.
        /// </summary>
        private const String attrContactSales = "CZ_SK_AIS_CLICKBOX_MANUAL";
        private const String valueContactSales = "ANO";

        private XmlDocument userXml { get; set; }

        public TenantsInfoService(XmlDocument userXml)
        {
            // A null argument falls back to the user XML from StandaloneController.
            if (userXml == null)
            {
                userXml = StandaloneController.GetUserXml();
            }
            this.userXml = userXml;
        }

        public void Dispose()
        {
            TenantXml?.RemoveAll();
            userXml = null;
        }

        internal bool IsNeedContactSales()
        {
            int tarif = -1;
            bool returnValue;

            // The flag passed to TokenWrapper is false only when serverId starts with a minus: -3
            // gives false and 7 gives true. A missing serverId yields null, which also counts as
            // true, and PadLeft keeps Substring from failing on empty text.
            using (TokenWrapper tokenWrapper = new TokenWrapper(userXml.DocumentElement.SelectSingleNode("serverId")?.InnerText.PadLeft(1).Substring(0, 1) != "-"))
            {
                //Získá se atribut z tokenu
                string value = tokenWrapper.GetMarketingAttribute(attrContactSales);
                //zjistí se podle AIS IČ počet institucí AIS
                //pokud je existuje alespoň jedna instituce, pak není nutné se hlásit
                InstitutionCount = GetInstitutionCount(tokenWrapper.CorporateAccountSapId, out tarif);
                // Contact is needed only when the attribute equals ANO and no institution was
                // found.
                returnValue = (value == valueContactSales && InstitutionCount == 0);
                Logger.Info("IsNeedContactSales", new LoggerParams("GetMarketingAttribute", value), new LoggerParams("IsNeedContactSales", returnValue), new LoggerParams("InstitutionCount", InstitutionCount));
            }

            if (returnValue)
            {
                if (MessageBox.Show(Localization.GetResource("Dialog.ContantSales"), Localization.GetResource("Dialog.Caption.Question"), MessageBoxButtons.RetryCancel, MessageBoxIcon.Asterisk) == DialogResult.Retry)
                {
                    //Přihlášení na službu servisního přístupu
                    ServisniPristupForm servisniPristupForm = new ServisniPristupForm();
                    // Confirming the service login form with OK clears the need and sets
                    // IsServiceLogin. Cancelling either dialog keeps the result true.
                    returnValue = servisniPristupForm.ShowDialog() == DialogResult.OK ? false : true;
                    IsServiceLogin = !returnValue;
                }
            }

            return returnValue;
        }

        internal int GetInstitutionCount(String corporateAccountSapId, out int tarif)
        {
            int count = 0;
            tarif = -1;

            // count and tarif stay 0 and -1 unless Send returns 0 and TenantXml has content.
            if (Send(corporateAccountSapId) == 0)
            {
                if (!(TenantXml?.IsEmpty ?? true))
                {
                    // Counts every lifeInstitutions node under each clickbox/tenants entry. tarif
                    // becomes the highest tarifInfo/tarif value, with -1 passed as the fallback
                    // for unparsable text, so tarifs 2 and 5 give 5.
                    foreach (XmlNode node in TenantXml.DocumentElement.SelectNodes("clickbox/tenants"))
                    {
                        count += node.SelectNodes("lifeInstitutions").Count;

                        foreach (XmlNode tarifNode in node.SelectNodes("lifeInstitutions"))
                        {
                            XmlNode tarifCode = tarifNode.SelectSingleNode("tarifInfo/tarif");
                            if (tarifCode != null)
                            {
                                tarif = Math.Max(tarif, Helper.ToInt(tarifCode.InnerText, -1).Value);
                            }
                        }
                    }
                }
            }
            return count;
        }

        /// <summary>
        /// DEPRECATED
        /// </summary>
        /// <param name="corporateAccountSapId"></param>
        /// <returns></returns>
        private bool IsNeedContacSalesFromWhiteList(String corporateAccountSapId)
        {
            //načte se whitelist
            using (Xml whiteList = new Xml(valvivex.clickbox.Properties.Resources.vip))
            {
                // True when the embedded list holds a vip/sapid element whose text equals the
                // given id.
                return whiteList.SelectSingleNode(String.Format("vip/sapid[text()='{0}']", corporateAccountSapId)) != null;
            }
        }

        /// <summary>
        /// Send contact sales form
        /// </summary>
        /// <returns>HTTPStatus</returns>
        private int Send(String corporateAccountSapId)
        {
            // An empty id is replaced by the one read from a TokenWrapper created with true.
            if (Helper.IsNullOrEmpty(corporateAccountSapId))
            {
                using (TokenWrapper tokenWrapper = new TokenWrapper(true))
                {
                    corporateAccountSapId = tokenWrapper.CorporateAccountSapId;
                }
            }

            int returnValue = -1;
            JObject json = new JObject();
            try
            {
                String param = String.Format("customer-data?corporateAccountSapId={0}", corporateAccountSapId);

                using (SendersFaktory send = new SendersFaktory(userXml, param))
                {
                    //Klienti mají prostředí local nebo cloud, převede se na ncc
                    send.serverSettings.Module = "ncc";
                    IRequestWriter dataWriter = new DataFromJson(json, false);
                    // A GET with an empty JSON body; the id travels only in the query string.
                    returnValue = send.Send(dataWriter, new JsonResponseReader(), RequestMethod.GET);
                    TenantXml = new Xml(send.Output);
                }
            }
            catch (Exception ex)
            {
                // Failures are only logged: the result stays -1 and TenantXml keeps its previous
                // content.
                Logger.Exception(ex, true);
            }
            finally
            {
                if (json != null) json.RemoveAll();
            }
            Logger.Result(new LoggerParams("xmlOutput", TenantXml.OuterXml), new LoggerParams("return", returnValue.ToString()));
            return returnValue;
        }
    }
}
