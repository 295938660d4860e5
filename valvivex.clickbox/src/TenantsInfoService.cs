/*
 * Holds tenant data for a corporate account and decides whether the user must contact sales.
 * IsNeedContactSales reads the account's SAP id through TokenWrapper, checks it against the
 * embedded vip list and, on a match, offers a service-login dialog whose outcome sets
 * IsServiceLogin. InstitutionCount fetches customer-data into TenantXml when that document has no
 * root, then counts lifeInstitutions under tenants; later calls reuse the loaded document. When no
 * user XML is given, the constructor builds a default config.
 */
namespace valvivex.clickbox
{
    using Newtonsoft.Json.Linq;
    using System;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using System.Xml;
    using System.Xml.Linq;
    using valvivex.clickbox.Classes;
    using valvivex.clickbox.Communication;
    using valvivex.clickbox.Properties;
    using valvivex.clickbox.Tools;
    using valvivex.clickbox.UI.Forms;
    using valvivex.logger;
    using XmlTool = valvivex.Tools.Xml.XmlTool;
    /// <summary>
    /// Obsluha pro poslani xml na clickbox
    /// </summary>
    [ComVisible(false)]
    internal class TenantsInfoService : IDisposable
    {
        private const String attrContactSales = "contactSales";
        private const string valueContactSales = "1";
        /// <summary>
        /// Jen pro COM aplikace, kdo potrebuji tento xml jako zdrojak.
        /// </summary>
        public XmlReader TenantReader
        {
            get
            {
                // Returns a new reader over the current TenantXml on each access.
                return new XmlNodeReader(TenantXml);
            }
        }
        public Boolean IsServiceLogin { get; private set; }
        /// <summary>
        /// User xml pro sestaveni komunikace, napr. serverID, state, token atd.
        /// </summary>
        private XmlDocument userXml { get; set; }

        /// <summary>
        /// Starts without a root element, so the first InstitutionCount call triggers a fetch.
        /// </summary>
        public Xml TenantXml { get; private set; } = new Xml();
        /// <summary>
        /// Info data for Tenant
        /// </summary>
        /// <param name="userXml">XmlDocument by SimpleXml</param>
        public TenantsInfoService(XmlDocument userXml)
        {
            if (userXml == null)
            {
                // Without user XML, a default config with serverID 3, state cs and timeout 1500 is
                // used.
                userXml = StandAloneUserXml();
            }
            this.userXml = userXml;
        }

        public Boolean IsNeedContactSales()
        {
            Boolean fail;
            // The flag passed to TokenWrapper is false only when serverId starts with "-". A
            // missing node gives null, which differs from "-", so the flag is true.
            using (var t = new TokenWrapper(userXml.DocumentElement.SelectSingleNode("serverId")?.InnerText.PadLeft(1).Substring(0, 1) != "-"))
            {
                // fail is true when the account's SAP id is on the vip list.
                fail = IsNeedContacSalesFromWhiteList(t.CorporateAccountSapId);
            }

            // The dialog appears only for listed ids; Cancel here, or anything but OK in the
            // access form, leaves fail true.
            if (fail && MessageBox.Show(Localization.GetResource("Dialog.ContantSales"), Localization.GetResource("Dialog.Caption.Question")
                , MessageBoxButtons.RetryCancel, MessageBoxIcon.Asterisk) == DialogResult.Retry)
            {
                ServisniPristupForm sip = new ServisniPristupForm();
                fail = (sip.ShowDialog() != DialogResult.OK);
                // IsServiceLogin becomes true only when the access form returns OK.
                IsServiceLogin = !fail;
            }
            return fail;
        }

        private Boolean IsNeedContacSalesFromWhiteList(String corporateAccountSapId)
        {
            using (var doc = new Xml(Resources.vip))
            {
                // Matches the exact text of a vip/sapid element in the embedded resource.
                return doc.SelectSingleNode($"vip/sapid[text()='{corporateAccountSapId}']") != null;
            }
        }
        private XmlDocument StandAloneUserXml()
        {
            XDocument doc = new XDocument(new XElement("config"));
            doc.Root.Add(new XElement("serverID", "3"));
            doc.Root.Add(new XElement("state", "cs"));
            doc.Root.Add(new XElement("timeout", 1500));
            return XmlTool.ToXmlDocument(doc);
        }

        private Int32 Send(String corporateAccountSapId)
        {
            // With no id given, it is read from a token created with the flag set to true.
            if (corporateAccountSapId.IsNullOrEmpty())
            {
                using (var t = new TokenWrapper(true))
                {
                    corporateAccountSapId = t.CorporateAccountSapId;
                }
            }
            Int32 res = -1;
            var xmlJson = new JObject();
            try
            {
                string webService = "customer-data?corporateAccountSapId=" + corporateAccountSapId;
                using (SendersFaktory s = new SendersFaktory(userXml, webService))
                {
                    IRequestWriter requestDataWriter = new DataFromJson(xmlJson, false);
                    // Sends a GET with an empty JSON body and reads the reply as XML.
                    res = s.Send(requestDataWriter, new XmlResponseReader(), RequestMethod.GET);
                    TenantXml = new Xml(s.Output);
                }
            }
            catch (Exception exc)
            {
                // After an exception, res stays -1 and TenantXml keeps its previous content.
                Logger.Exception(exc, true);
            }
            finally
            {
                xmlJson?.RemoveAll();
            }
            Logger.Result(new LoggerParams("xmlOutput", TenantXml.OuterXml), new LoggerParams("return", res.ToString()));
            return res;
        }

        #region IDisposable Members
        public void Dispose()
        {
            TenantXml?.RemoveAll();
            userXml = null;
        }
        #endregion

        public Int32 InstitutionCount(String corporateAccountSapId)
        {
            Int32 res = 0;

            // A document that is already loaded is not fetched again, and res stays 0.
            if (TenantXml?.DocumentElement == null)
            {
                res = this.Send(corporateAccountSapId);
            }

            // res holds the send result and then becomes the count; for example, tenants with 3
            // and 1 lifeInstitutions give 4. A nonzero send code is returned unchanged instead of
            // a count.
            if (res == 0)
            {
                foreach (XmlNode item in TenantXml.DocumentElement.SelectNodes("tenants"))
                {
                    res = res + item.SelectNodes("lifeInstitutions").Count;
                }
            }
            return res;
        }
    }
}
