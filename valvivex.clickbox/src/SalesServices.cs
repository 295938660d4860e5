/*
 * Sends tariff information for an institution to the contract-tarif service.
 * AddedIntitutionToCustomer only stores the institution, and ChangeTarifServices needs that data,
 * since it builds the request body from it. Setting xmlUser also rebuilds AliveService, whose
 * NccService check gates the send. ChangeTarifServices returns -2 without a token reader, -1 when
 * the check fails, otherwise the service result.
 */
namespace valvivex.clickbox
{
    using System;

    using valvivex.clickbox.Tools;
    using valvivex.logger;
    using valvivex.clickbox.Services;

    internal class SalesServices : IDisposable
    {
        AliveWrapper AliveService;
        Xml _xmlUser;
        private Xml xmlUser
        {
            get { return _xmlUser; }
            // Every non-null assignment rebuilds AliveService from the new value; the null one in
            // Dispose clears it.
            set { _xmlUser = value;AliveService = value == null ? null : new AliveWrapper(xmlUser.ToString(), true, true); }
        }
        Institution data;
        #region code
        public SalesServices(Xml xmlUser)
        {
            this.xmlUser = xmlUser;
        }

        public int AddedIntitutionToCustomer(Institution institutionData)
        {
            this.data = institutionData;
            // Sends nothing and always returns 0.
            return 0;
        }

        public void Dispose()
        {
            xmlUser = null;
        }
        #endregion

        public int ChangeTarifServices(bool isUpdateExists)
        {
            var resAlive = 0;
            if (ComStarter.TokenReader != null)
            {
                // Works on a parsed copy, so the stored user XML is left unchanged.
                using (var user = new Xml(xmlUser.ToString()))
                {
                    // Every "1" in serverID becomes "3"; for example "1" gives "3" and "11" gives
                    // "33".
                    var serverId = user.SelectSingleValue("serverID").Replace("1", "3");
                    user.InsertUpdateChild("timeout", 3000);
                    user.InsertUpdateChild("serverID", serverId);
                    user.InsertUpdateChild("token", ComStarter.Token);
                    var xmlIns = data.BuildNccTarifInfoXml(isUpdateExists);
                    if (AliveService.NccService())
                    {
                        // The reply text is discarded; only the result code is returned.
                        resAlive = SendToService.Json("contract-tarif", user.ToString(), xmlIns.Root.ToString(), out string xmlOut, RequestMethod.POST);
                    }
                    else
                    {
                        resAlive = -1;
                    }
                }
            }
            else
            {
                resAlive = -2;
            }
            return resAlive;
        }
    }
}
