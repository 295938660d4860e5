/*
 * Keeps an in-memory register of started AIS systems and builds update documents for them.
 * AisStart records a system under its database id, and GetStartedAisList copies the register under
 * a lock so that other methods can scan it without holding the lock. GetAisList and
 * getUnstartedAis each take that copy and match it against the AIS databases that AisSubscribers
 * reads. GetUpdates and GetLocalUpdates find the started entries by serial and ask
 * webupdateservice for a document, differing only in whether the upgrade URL is passed on.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using valvivex.lib;
using valvivex.serverupdatelib;
using valvivex.servercorelib;
using altetro;
using ixberen;
using SynchroniseUpdates;

namespace valvivex.servercore
{ 
    public class AisUpgradeSubscribers : IAisUpgradeSubscribers, IAisStart, AdConfig.ICurrentDomainNameResolver, valvivex.servercorelib.CurrentDomainNameResolver.ICurrentDomainNamePublisher
    {
        /// <summary>
        /// The switch is enabled by default because its default value is "1"; configuration under
        /// the lower-cased class name can turn it off, and that silences only the WriteLineIf
        /// traces, not the plain Trace.WriteLine calls.
        /// </summary>
        private static BooleanSwitch ssIntf = new BooleanSwitch(typeof(AisUpgradeSubscribers).Name.ToLowerInvariant(), "Protokoluje pokus o aisstart" + typeof(AisUpgradeSubscribers).ToString(), "1");

        /// <summary>
        /// One field backs both the resolver and the publisher interfaces, so a value set through
        /// one is read back through the other.
        /// </summary>
        private string currentDomainName;

        #region AD
 

        public string CurrentDomainName
        {
            get { return currentDomainName;}
            set { currentDomainName = value;}
        }
        #endregion


        /// <summary>
        /// Keyed by database id, so each database has at most one entry; the dictionary itself is
        /// the lock object for every access.
        /// </summary>
        Dictionary<Guid, AisUpgradeInfo> startedAisList = new Dictionary<Guid, AisUpgradeInfo>();

        public AisUpgradeSubscribers()
        {
            Trace.WriteLineIf(ssIntf.Enabled, string.Format("{0}|+AisUpgradeSubscribers|{1}", ssIntf.DisplayName, DateTime.Now.ToString("s")));
            Trace.WriteLineIf(ssIntf.Enabled, string.Format("{0}|-AisUpgradeSubscribers|{1}", ssIntf.DisplayName, DateTime.Now.ToString("s")));
        }

        /// <summary>
        /// Adds to list of started AIS
        /// </summary>
        /// <param name="dbId">Db id</param>
        /// <param name="serial">to be given to aisstart</param>
        /// <param name="productCodes">codes for synchronisation to define ais components</param>
        public void AisStart(Guid dbId, string serial, string key, string[] productCodes)
        {
            lock (startedAisList)
            {
                AisUpgradeInfo info = new AisUpgradeInfo(dbId.ToString(), serial, key, productCodes);
                // Assigning through the indexer replaces any earlier entry for the same dbId
                // rather than throwing, so calling AisStart again updates its serial, key and
                // product codes.
                startedAisList[dbId] = info;
            }
        }

        /// <summary>
        /// This is a lazy iterator: nothing runs, not even the "+GetAisList" trace, until the
        /// caller enumerates it. Started entries without a listed database are left out, and the
        /// output follows the database listing order.
        /// </summary>
        public IEnumerable<AisUpgradeInfo> GetAisList(IValvivexServerConfig2 serverConfig)
        {
            Trace.WriteLine("+GetAisList");
            AisUpgradeInfo[] startedAisList = GetStartedAisList(); // not null

            foreach (DatabaseAisInfo aisManifest in AisSubscribers.GetAisList(serverConfig))
            {
                // AisStart stored dbId.ToString(), and Guid.ToString() produces the same text each
                // time, so the strings match only when the Guids are equal.
                AisUpgradeInfo startedAis = Array.Find(startedAisList, sal => sal.Dbid.Equals(aisManifest.Dbid.ToString()));
                if ( startedAis!= null)
                {
                    Trace.WriteLine(string.Format("yield GetAisListUpdating|{0}|{1}|{2}|{3}|{4}|{5}", startedAis.Dbid, aisManifest.AisType, aisManifest.AisUrl, aisManifest.DbName, startedAis.Serial, string.Join(",", startedAis.ProductCodes ?? new string[0])));
                    yield return startedAis;
                }
            }
            Trace.WriteLine("-GetAisList");
        }

        /// <summary>
        /// Gets updates asking for local updates only. It may run to not valid!
        /// </summary>
        public System.Xml.XmlDocument GetLocalUpdates(string serial, string queryString)
        {
            return this.GetUpdates(serial, queryString, true);
        }

        public AisUpgradeInfo[] GetStartedAisList()
        {
            AisUpgradeInfo[] ret;
            lock (startedAisList)
            {
                ret = startedAisList.Values.ToArray();
            }
            return ret;
        }

        public XmlDocument GetUpdates(string serial, string queryString)
        {
            return this.GetUpdates(serial, queryString, false);
        }

        #region IAisUpgradeSubscribers Members

        /// <summary>
        /// The serverConfig argument is ignored; the configuration is resolved from a new
        /// ValvivexContainer instead.
        /// </summary>
        IEnumerable<AisUpgradeInfo> IAisUpgradeSubscribers.GetAisList(valvivex.lib.IValvivexServerConfig serverConfig)
        {
            ValvivexContainer serviceLocator = new ValvivexContainer();
            IValvivexServerConfig2 cfg = serviceLocator.Resolve<IValvivexServerConfig2>();
            return this.GetAisList(cfg);
        }

        #endregion

        /// <summary>
        /// This is the complement of GetAisList: it yields listed databases that have no started
        /// entry, and it yields manifests rather than AisUpgradeInfo.
        /// </summary>
        private IEnumerable<DatabaseAisInfo> getUnstartedAis(IValvivexServerConfig2 serverConfig)
        {
            AisUpgradeInfo[] startedAisList = GetStartedAisList(); // not null
            foreach (DatabaseAisInfo aisManifest in AisSubscribers.GetAisList(serverConfig))
            {
                AisUpgradeInfo aisUpgradeInfo = Array.Find(startedAisList, sal => sal.Dbid.Equals(aisManifest.Dbid.ToString()));
                if (aisUpgradeInfo == null)
                {
                    yield return aisManifest;
                }
            }
        }

        /// <param name="localonly">If query args are to be skipped. It may run to not valid!</param>
        private XmlDocument GetUpdates(string serial, string queryString, bool localonly)
        {
            Trace.WriteLineIf(ssIntf.Enabled, string.Format("{0}|+GetUpdates|{1}|{2}", DateTime.Now.ToString("s"), serial, queryString));

            XmlDocument ret = null;

            string deployFilePath = Path.Combine(CgmserverInfo.GetMxxDirPath(CgmserverInfo.DirType.LOCALCGMSERVERINFO), "deploy.xml");
            AisUpgradeInfo[] startedAisList = GetStartedAisList();
            // Every entry with a matching serial is processed, and each one overwrites ret, so if
            // two databases were started with the same serial, the document for the later one in
            // the snapshot is returned.
            foreach (AisUpgradeInfo ui in startedAisList)
            {
                if (ui.Serial.Equals(serial))
                {
                    string key = ui.Key;

                    string editQuerystringOut = null;
                    // With no incoming query, a fresh feedback query is built from deploy.xml;
                    // otherwise the deploy data is appended to the caller's query.
                    if (string.IsNullOrEmpty(queryString))
                    {
                        editQuerystringOut = feedbackDocument.FeedbackDocument.CreateNewFeedbackDocument(deployFilePath, feedbackDocument.OriginEnum.UPDATED);
                    }
                    else
                    {
                        editQuerystringOut = feedbackDocument.FeedbackDocument.AppendToFeedbackDocument(queryString, deployFilePath, feedbackDocument.OriginEnum.UPDATED);
                    }

                    StringBuilder upgradeUrlBuilder = new StringBuilder("http://updates.example/upgrade/upgrade.php");
                    // The '?' and query are added only when the feedback string has non-whitespace
                    // content; otherwise the bare base URL is used.
                    if (!string.IsNullOrWhiteSpace(editQuerystringOut))
                    {
                        upgradeUrlBuilder.Append('?');
                        upgradeUrlBuilder.Append(editQuerystringOut);
                    }
                    Trace.WriteLineIf(ssIntf.Enabled, string.Format("{1} editQuerystring {0}", editQuerystringOut, DateTime.Now.ToString("s")));
                    string upgradeUrl = upgradeUrlBuilder.ToString();
                    Trace.WriteLine(string.Format("uprgradeUrl {0}", upgradeUrl));

                    // The dbid is taken from the same snapshot entry as the key, so each document
                    // pairs the key and dbid of one started system.
                    string dbid = ui == null ? null : ui.Dbid;
                    webupdateservice.UserUpdatesDocument webUserUpdatesDocument = new webupdateservice.UserUpdatesDocument(serial, key, dbid);
                    // For local-only requests a null URL is passed instead of the built one,
                    // although the feedback string is still produced and traced.
                    ret = webUserUpdatesDocument.GetUserUpdateDocument(localonly ? null : upgradeUrl);
                }
            }
            
            // This is reached with null when no started entry has the serial, and also when every
            // GetUserUpdateDocument call returned null; in both cases an ApplicationException
            // names the serial.
            if (ret == null)
            {
                throw new ApplicationException(string.Format("Zadané seriové číslo {0} není přihlášeno do cgmserveru.", serial));
            }

            return ret;
        }

        private void tryStartUnstartedAis(IValvivexServerConfig serverConfig)
        {
        }

    }
}
