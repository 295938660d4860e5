/*
 * Finds and installs hotfix packages for a server-module client from an update listing XML. The
 * remote overloads fetch the listing through the IFetchData in fetchDate, copy it into a new
 * XmlDocument and pass it on. The local overloads prune the listing in
 * prepareInputXmlForFindingHotfixes, removing every hotfixInfo that does not match the product,
 * the hotfix names, the local-server flag and the strategy. UpgradeTool then uses the product's
 * deploy path from fetchDate to pick the applicable packages, which are returned or shown and
 * installed. Static helpers download the listing directly and check a deployment manifest for the
 * server product's version or build stamp.
 */
using valvivex.constants;
using System;
using System.CodeDom;
using System.IO;
using System.Management.Instrumentation;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Xml;
using System.Diagnostics;

namespace valvivex.update
{
  /// <summary>
  /// Rozhrani pro aktualizaci stanic pro pouzivani Server Modulu.
  /// </summary>
  public class ServerModuleClientUpdate : IServerModuleClientUpdate2
  {
    #region Diagnostics
    /// <summary>
    /// Trace switch named by the lowercased class name; its default "1" enables it, so calls log
    /// their arguments and XML, with the licence or key masked as "***", unless configuration turns
    /// it off.
    /// </summary>
    private static BooleanSwitch ssIntf = new BooleanSwitch(typeof(ServerModuleClientUpdate).Name.ToLowerInvariant(),
     "Protokoluje rozhranni " + typeof(ServerModuleClientUpdate).ToString(),
     "1");
    #endregion

    /// <summary>
    /// Thresholds for IsWebMethodGetLocalUpdatesAvailable: the version is parsed with Version, and
    /// the build stamp is compared as an ordinal string, which orders equal-length digit strings
    /// the same way as numbers.
    /// </summary>
    private const string CGMSERVER_BUILDDATE_WITH_UPGRADELOCAL_SUPPORT = "20160118230000";
    private const string CGMSERVER_VERSION_WITH_UPGRADELOCAL_SUPPORT = "1.2.321.450";

    /// <summary>
    /// Supplies the update listing and deploy paths; the constructor puts a FetchData here when
    /// given null, so it is never null after construction.
    /// </summary>
    private IFetchData fetchDate;

    #region constructors
    /// <summary>Default konstruktor.</summary>
    public ServerModuleClientUpdate()
      : this(new FetchData())
    {
    }

    /// <summary>Konstruktor.</summary>
    /// <param name="fetchdata">implementace IfetchData</param>
    public ServerModuleClientUpdate(IFetchData fetchdata)
    {
      if (fetchdata == null)
      {
        this.fetchDate = new FetchData();
      }
      else
      {
        this.fetchDate = fetchdata;
      }
    }
    #endregion

    #region IServerModuleClientUpdate2 Members

    /// <summary>
    /// Builds the URL from server, port and manifest, downloads the raw bytes with the serial and
    /// licence, and parses them; a response that is not well-formed XML makes Load throw
    /// XmlException.
    /// </summary>
    public static XmlDocument GetWebRequest(string serverName, string serverPort, string serial, string licence, XmlElement manifest)
    {
      System.Diagnostics.Trace.WriteLineIf(
        ssIntf.Enabled,
        string.Format("[{0}]|GetWebRequest|{1}|{2}|{3}|{4}|{5}|{6}",
        ssIntf.DisplayName,
        System.DateTime.Now.ToString("o"),
        serverName,
        serverPort,
        serial,
        "***",
        manifest != null ? manifest.OuterXml : null));

      byte[] data = WebPackages.rawWebRequest(FetchData.generateUpgradephpUrl(serverName, serverPort, manifest), serial, licence);
      XmlDocument webxml = new XmlDocument();
      using (MemoryStream ms = new MemoryStream(data))
      {
        webxml.XmlResolver = null; // fix security issue
        webxml.Load(ms);
      }

      System.Diagnostics.Trace.WriteLineIf(
        ssIntf.Enabled,
        string.Format("[{0}]|-GetWebRequest|{1}|{2}",
                      ssIntf.DisplayName,
                      System.DateTime.Now.ToString("o"),
                      webxml.DocumentElement != null ? webxml.DocumentElement.OuterXml : null));

      return webxml;
    }

    public static bool IsServerProductInstalled(XmlElement manifest, string requiredServerModuleProductCode, string requiredServerModuleMinVersion)
    {
      System.Diagnostics.Trace.WriteLineIf(
        ssIntf.Enabled,
        string.Format("[{0}]|+IsServerProductInstalled|{1}|{2}|{3}",
        ssIntf.DisplayName,
        System.DateTime.Now.ToString("o"),
        requiredServerModuleProductCode,
        requiredServerModuleMinVersion));

      bool retval = false;
      if (manifest != null)
      {
        try
        {
          string xpath = "deploy/product[@productCode='" + requiredServerModuleProductCode + "']/s/@pv";
          XmlAttribute an = manifest.SelectSingleNode(xpath) as XmlAttribute;

          if (an != null)
          {
            System.Diagnostics.Trace.WriteLineIf(ssIntf.Enabled,
              string.Format("[{0}]|ComDatabaseClient.GetCgmserverUrl|foundproduct|{1}|{2}",
              ssIntf.DisplayName,
              System.DateTime.Now.ToString("o"),
              an.Value));

            if (string.IsNullOrWhiteSpace(requiredServerModuleMinVersion))
            {
              retval = true;
            }
            else
            {
              Version dbinstalledversion;
              Version requiredversion;
              if (Version.TryParse(an.Value, out dbinstalledversion) && Version.TryParse(requiredServerModuleMinVersion, out requiredversion))
              {
                System.Diagnostics.Trace.WriteLineIf(ssIntf.Enabled,
                  string.Format("[{0}]|ComDatabaseClient.GetCgmserverUrl|versions|{1}|{2}|{3}",
                                ssIntf.DisplayName,
                                System.DateTime.Now.ToString("o"),
                                dbinstalledversion,
                                requiredversion));

                if (dbinstalledversion.CompareTo(requiredversion) > 0)
                {
                  retval = true;
                }
              }
            }
          }
        }
        catch (Exception ex)
        {
          Trace.WriteLine(ex);
          retval = false;
        }
      }
      System.Diagnostics.Trace.WriteLineIf(
        ssIntf.Enabled,
        string.Format("[{0}]|-IsServerProductInstalled|{1}|{2}|{3}|{4}",
        ssIntf.DisplayName,
        System.DateTime.Now.ToString("o"),
        requiredServerModuleProductCode,
        requiredServerModuleMinVersion,
        retval));

      return retval;
    }


    /// <summary>
    /// Uses the same lookup as IsServerProductInstalled but reads the ls attribute, which must sort
    /// strictly after the required stamp by ordinal comparison: "20160201000000" passes against
    /// "20160118230000", and an equal stamp does not.
    /// </summary>
    public static bool IsServerProductMindateInstalled(XmlElement manifest, string requiredServerModuleProductCode, string requiredServerBuildDate)
    {
      System.Diagnostics.Trace.WriteLineIf(
        ssIntf.Enabled,
        string.Format("[{0}]|+IsServerProductMindateInstalled|{1}|{2}|{3}",
        ssIntf.DisplayName,
        System.DateTime.Now.ToString("o"),
        requiredServerModuleProductCode,
        requiredServerBuildDate));

      bool retval = false;
      if (manifest != null)
      {
        try
        {
          string xpath = "deploy/product[@productCode='" + requiredServerModuleProductCode + "']/s/@ls";
          XmlAttribute an = manifest.SelectSingleNode(xpath) as XmlAttribute;

          if (an != null)
          {
            System.Diagnostics.Trace.WriteLineIf(ssIntf.Enabled,
              string.Format("[{0}]|ComDatabaseClient.GetCgmserverUrl|foundproduct|{1}|{2}",
              ssIntf.DisplayName,
              System.DateTime.Now.ToString("o"),
              an.Value));

            retval = string.CompareOrdinal(an.Value, requiredServerBuildDate) > 0;
          }
        }
        catch (Exception ex)
        {
          Trace.WriteLine(ex);
          retval = false;
        }
      }
      System.Diagnostics.Trace.WriteLineIf(
        ssIntf.Enabled,
        string.Format("[{0}]|-IsServerProductMindateInstalled|{1}|{2}|{3}|{4}",
        ssIntf.DisplayName,
        System.DateTime.Now.ToString("o"),
        requiredServerModuleProductCode,
        requiredServerBuildDate,
        retval));
      return retval;
    }

    /// <summary>
    /// The version test runs first; only when it fails (including a missing or unparseable pv) is
    /// the build-stamp test tried, so a product with only an ls stamp can still qualify.
    /// </summary>
    public static bool IsWebMethodGetLocalUpdatesAvailable(XmlElement manifest)
    {
      System.Diagnostics.Trace.WriteLineIf(
        ssIntf.Enabled,
        string.Format("[{0}]|+IsWebMethodGetLocalUpdatesAvailable|{1}|{2}",
        ssIntf.DisplayName,
        System.DateTime.Now.ToString("o"),
        manifest != null ? manifest.OuterXml : null));

      bool retval = ServerModuleClientUpdate.IsServerProductInstalled(manifest, Constants.CGMSERVER_PRODUCTCODE, CGMSERVER_VERSION_WITH_UPGRADELOCAL_SUPPORT);

      if (!retval)
      {
        System.Diagnostics.Trace.WriteLineIf(
         ssIntf.Enabled,
         string.Format("[{0}]|cgmserver version is too old. Is cgmservernative?|{1}|{2}",
         ssIntf.DisplayName,
         System.DateTime.Now.ToString("o"),
         retval));

        retval = ServerModuleClientUpdate.IsServerProductMindateInstalled(manifest, Constants.CGMSERVER_PRODUCTCODE, CGMSERVER_BUILDDATE_WITH_UPGRADELOCAL_SUPPORT);
      }

      System.Diagnostics.Trace.WriteLineIf(
        ssIntf.Enabled,
        string.Format("[{0}]|-IsWebMethodGetLocalUpdatesAvailable|{1}|{2}",
        ssIntf.DisplayName,
        System.DateTime.Now.ToString("o"),
        retval));

      return retval;
    }

    /// <summary>
    /// Keeps only hotfixInfo elements whose LocalServer equals the lowercase text of localOnly,
    /// "true" or "false". In XPath 1.0, != against a missing attribute is false, so entries without
    /// LocalServer are kept in both modes.
    /// </summary>
    public XmlElement GetWebRequest(string serverName, string serverPort, string serial, string licence, bool localOnly, XmlElement manifest)
    {
      Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|GetWebRequest|{1}|{2}|{3}|{4}|{5}|{6}|{7}", ssIntf.DisplayName, DateTime.Now.ToString("o"),
        serverName, serverPort, serial, "***", localOnly, manifest != null ? manifest.OuterXml : null));
      XmlDocument webxml = GetWebRequest(serverName, serverPort, serial, licence, manifest);
      if (webxml.DocumentElement != null)
      {
        foreach (XmlElement del in webxml.DocumentElement.SelectNodes(string.Format("hotfixInfo[@LocalServer!=\"{0}\"]", localOnly.ToString().ToLower())))
        {
          webxml.DocumentElement.RemoveChild(del);
        }
      }

      Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|-GetWebRequest|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), webxml.DocumentElement != null ? webxml.DocumentElement.OuterXml : null));
      return webxml.DocumentElement;
    }

    /// <summary>
    /// Reorders the arguments and delegates with the ClientServerModule strategy and no manifest.
    /// </summary>
    public XmlElement IsUpdateHotfixNeeded(
      string serial,
      string key,
      string productCode,
      string[] hotfixNames,
      bool localOnly,
      string servername,
      string serverPort
      )
    {
      return IsUpdateHotfixNeeded(servername, serverPort, serial, key, productCode, hotfixNames, localOnly, "ClientServerModule", null);
    }

    /// <summary>
    /// Checks the same arguments as the five-argument overload and delegates to it with the
    /// ClientServerModule strategy.
    /// </summary>
    public XmlElement IsUpdateHotfixNeeded(
      string productCode,
      string[] hotfixNames,
      bool localOnly,
      XmlElement webxml)
    {
      if (string.IsNullOrEmpty(productCode)) { throw new ArgumentException("productCode"); }
      if (hotfixNames.Length < 1) { throw new ArgumentException("hotfixName"); }
      if (webxml == null) { throw new ArgumentNullException("webxml"); }
      UpgradeStrategy us = new UpgradeStrategy();
      return IsUpdateHotfixNeeded(productCode, hotfixNames, localOnly, webxml, "ClientServerModule");
    }


    /// <summary>
    /// Prunes webxml in place and asks UpgradeTool for the applicable packages; the caller's
    /// element loses its non-matching hotfixInfo children.
    /// </summary>
    public XmlElement IsUpdateHotfixNeeded(
      string productCode,
      string[] hotfixNames,
      bool localOnly,
      XmlElement webxml,
      string upgradeStrategy)
    {
      System.Diagnostics.Trace.WriteLineIf(
        ssIntf.Enabled,
        string.Format("[{0}]|IsUpdateHotfixNeeded|{1}|{2}|{3}|{4}|{5}|{6}",
        ssIntf.DisplayName,
        System.DateTime.Now.ToString("o"),
        productCode,
        string.Join(",", hotfixNames),
        localOnly,
        webxml != null ? webxml.OuterXml : null,
        upgradeStrategy));

      if (string.IsNullOrEmpty(productCode)) { throw new ArgumentException("productCode"); }
      if (hotfixNames.Length < 1) { throw new ArgumentException("hotfixName"); }
      if (webxml == null) { throw new ArgumentNullException("webxml"); }

      UpgradeTool updatetool;
      XmlElement hotfixtoinstall;
      getXmlOfServerModuleClientHotfixesToInstall(productCode, hotfixNames, localOnly, webxml, out updatetool, out hotfixtoinstall, upgradeStrategy);
      // A result element with no child nodes becomes null, so callers can treat null as nothing to
      // install.
      if (hotfixtoinstall != null && !hotfixtoinstall.HasChildNodes)
      {
        hotfixtoinstall = null;
      }

      System.Diagnostics.Trace.WriteLineIf(
        ssIntf.Enabled,
        string.Format("[{0}]|-IsUpdateHotfixNeeded|{1}|{2}",
        ssIntf.DisplayName,
        System.DateTime.Now.ToString("o"),
        hotfixtoinstall != null ? webxml.OuterXml : null));

      return hotfixtoinstall;
    }

    /// <summary>
    /// Checks every connection and product argument, fetches the listing through fetchDate and runs
    /// the five-argument overload on it; the manifest is only written to the trace.
    /// </summary>
    public XmlElement IsUpdateHotfixNeeded(string servername, string serverPort, string serial, string key, string productCode, string[] hotfixNames, bool localOnly, string upgradeStrategy, XmlElement manifest)
    {
      System.Diagnostics.Trace.WriteLineIf(
        ssIntf.Enabled,
        string.Format("[{0}]|-IsUpdateHotfixNeeded|{1}|{2}|{3}|{4}|{5}|{6}|{7}|{8}|{9}|{10}",
        ssIntf.DisplayName,
        System.DateTime.Now.ToString("o"),
        servername,
        serverPort,
        serial,
        "***",
        productCode,
        localOnly,
        string.Join(",", hotfixNames),
        hotfixNames,
        upgradeStrategy,
        manifest != null ? manifest : null));

      if (string.IsNullOrEmpty(serial)) { throw new ArgumentException("serial"); }
      if (string.IsNullOrEmpty(key)) { throw new ArgumentException("key"); }
      if (string.IsNullOrEmpty(productCode)) { throw new ArgumentException("productCode"); }
      if (hotfixNames.Length < 1) { throw new ArgumentException("hotfixnames"); }
      if (string.IsNullOrEmpty(servername)) { throw new ArgumentException("servername"); }
      if (string.IsNullOrEmpty(serverPort)) { throw new ArgumentException("serverPort"); }

      XmlElement webxml = this.fetchDate.GetUpdatePhp(servername, serverPort, serial, key);
      XmlDocument doc = new XmlDocument();
      // ImportNode with a deep copy gives a separate tree, so the later pruning changes this copy
      // and not the element GetUpdatePhp returned.
      doc.AppendChild(doc.ImportNode(webxml, true));
      XmlElement retval = this.IsUpdateHotfixNeeded(productCode, hotfixNames, localOnly, doc.DocumentElement, upgradeStrategy);

      System.Diagnostics.Trace.WriteLineIf(
        ssIntf.Enabled,
        string.Format("[{0}]|-IsUpdateHotfixNeeded|{1}|{2}",
        ssIntf.DisplayName,
        System.DateTime.Now.ToString("o"),
        retval != null ? retval.OuterXml : null));

      return retval;
    }

    /// <summary>
    /// Sets uilevel to "1" when it is absent or empty, then installs. pidstring is read after
    /// InstallUpdates returns, so a value that call writes onto the element is returned;
    /// GetAttribute gives an empty string if none is set.
    /// </summary>
    public string PerformUpdateHotfix(XmlElement updateinfo)
    {
      if (updateinfo == null)
      {
        throw new ArgumentNullException("updateinfo");
      }
      if (string.IsNullOrEmpty(updateinfo.GetAttribute("uilevel"))) updateinfo.SetAttribute("uilevel", "1");
      IUpgradeTool upgradeTool = new UpgradeTool();

      upgradeTool.InstallUpdates(updateinfo);
      string pidstring = updateinfo.GetAttribute("pidstring");
      Trace.WriteLine(string.Format("{0}| -PerformUpdateHotfix pidstring {1}", DateTime.Now.ToString("o"), pidstring));
      return pidstring;
    }

    /// <summary>
    /// Writes uilevel only onto an element named exactly updateInfo; any other name throws
    /// ArgumentException, and a null element fails at the Name access.
    /// </summary>
    public void SetUiLevelToXml(XmlElement updateInfoElement, string uilevel)
    {
      System.Diagnostics.Trace.WriteLineIf(
        ssIntf.Enabled,
        string.Format("[{0}]|SetUiLevelToXml|{1}|{2}|{3}",
        ssIntf.DisplayName,
        System.DateTime.Now.ToString("o"),
        updateInfoElement != null ? updateInfoElement.OuterXml : null,
        uilevel));

      if (updateInfoElement.Name == "updateInfo")
      {
        updateInfoElement.SetAttribute("uilevel", uilevel);
      }
      else
      {
        throw new ArgumentException("updateInfo element requiered.");
      }

      System.Diagnostics.Trace.WriteLineIf(
       ssIntf.Enabled,
       string.Format("[{0}]|-SetUiLevelToXml|{1}|{2}",
       ssIntf.DisplayName,
       System.DateTime.Now.ToString("o"),
       updateInfoElement != null ? updateInfoElement.OuterXml : null));
    }

    /// <summary>
    /// Does the same checks, fetch and copy as the remote IsUpdateHotfixNeeded, then the local
    /// UpdateHotfix overload filters and installs.
    /// </summary>
    public bool UpdateHotfix(
      string serial,
      string key,
      string productCode,
      string[] hotfixNames,
      bool localOnly,
      string servername,
      string serverPort,
      bool viewDialog = true,
      bool doInstallUpdates = true
      )
    {
      if (string.IsNullOrEmpty(serial)) { throw new ArgumentException("serial"); }
      if (string.IsNullOrEmpty(key)) { throw new ArgumentException("key"); }
      if (string.IsNullOrEmpty(productCode)) { throw new ArgumentException("productCode"); }
      if (hotfixNames.Length < 1) { throw new ArgumentException("hotfixnames"); }
      if (string.IsNullOrEmpty(servername)) { throw new ArgumentException("servername"); }
      if (string.IsNullOrEmpty(serverPort)) { throw new ArgumentException("serverPort"); }

      XmlElement webxml = this.fetchDate.GetUpdatePhp(servername, serverPort, serial, key);
      XmlDocument doc = new XmlDocument();
      doc.AppendChild(doc.ImportNode(webxml, true));
      return this.UpdateHotfix(productCode, hotfixNames, localOnly, doc.DocumentElement, viewDialog, doInstallUpdates);
    }

    /// <summary>
    /// Metoda vyhleda v XML ve tvaru upgrade.php hotfixy a následne spusti dialog pro instalaci.
    /// </summary>
    /// <param name="productCode">productCode produktu, pro ktery se hledaji updaty.</param>
    /// <param name="hotfixNames">Name hotfixu, ktery se bude hledat pro updaty.</param>
    /// <returns>true pokud instalace balcku probehla v poradku.</returns>
    public bool UpdateHotfix(
      string productCode,
      string[] hotfixNames,
      bool localOnly,
      XmlElement webxml,
      bool viewDialog = true,
      bool doInstallUpdates = true
      )
    {
      bool retval = false;
      if (string.IsNullOrEmpty(productCode)) { throw new ArgumentException("productCode"); }
      if (hotfixNames.Length < 1) { throw new ArgumentException("hotfixName"); }
      if (webxml == null) { throw new ArgumentNullException("webxml"); }
      // Unlike IsUpdateHotfixNeeded, an empty result element is not turned into null here and
      // still reaches viewUpdatesInfo. uilevel is forced to "1" whatever the caller set, while
      // viewDialog and doInstallUpdates pass straight through.
      UpgradeTool updatetool;
      XmlElement hotfixtoinstall;
      getXmlOfServerModuleClientHotfixesToInstall(productCode, hotfixNames, localOnly, webxml, out updatetool, out hotfixtoinstall, "ClientServerModule");
      if (hotfixtoinstall != null)
      {
        hotfixtoinstall.SetAttribute("uilevel", "1");
        retval = updatetool.viewUpdatesInfo(hotfixtoinstall, false, viewDialog, doInstallUpdates);
      }
      return retval;
    }
    #endregion

    /// <summary>
    /// Builds an XPath term that is true when the hotfix name differs from every given name:
    /// {"A","B"} yields summaryInfo/hotfixName!="A" and summaryInfo/hotfixName!="B" with a trailing
    /// space. Callers require at least one name, because an empty result would leave an empty term
    /// in the enclosing expression.
    /// </summary>
    private static string makeHotfixnameCondition(string[] hotfixNames)
    {
      StringBuilder condSb = new StringBuilder();
      foreach (string n in hotfixNames)
      {
        if (condSb.Length > 0)
        {
          condSb.Append("and ");
        }
        condSb.Append(string.Format("summaryInfo/hotfixName!=\"{0}\" ", n));
      }
      return condSb.ToString();
    }

    /// <summary>
    /// Deletes from webxml itself each hotfixInfo to be skipped and returns that same element. An
    /// entry is removed when its installType is "I", when local mode is on and its LocalServer is
    /// not "true", when its name matches none of hotfixNames, when a ClientServerModule strategy is
    /// used and it has no serverModule attribute, or when its productCode differs.
    /// </summary>
    private static XmlElement prepareInputXmlForFindingHotfixes(string productCode,
                                                                string[] hotfixNames,
                                                                bool localOnly,
                                                                XmlElement webxml,
                                                                string upgradeStrategy)
    {
      System.Diagnostics.Trace.WriteLineIf(
        ssIntf.Enabled,
        string.Format("[{0}]|+prepareInputXmlForFindingHotfixes|{1}|{2}|{3}|{4}|{5}|{6}",
        ssIntf.DisplayName,
        System.DateTime.Now.ToString("o"),
        productCode,
        string.Join(",", hotfixNames),
        localOnly,
        webxml != null ? webxml.OuterXml : null,
        upgradeStrategy));

      XmlNodeList nodelist = null;
      string hotfixnamecondition = makeHotfixnameCondition(hotfixNames);

      //This is needed because of strategy backwards compatibility.
      string OrServerModuleOr = string.Empty;
      if (upgradeStrategy == "ClientServerModule" || upgradeStrategy == "ClientServerModuleDownGrade")
      {
        OrServerModuleOr = "or not(@serverModule)";
      }

      // Because and binds tighter than or in XPath, the name terms form one alternative. Example:
      // localOnly false, names {"HF1"}, product P and strategy ClientServerModule give
      // hotfixInfo[summaryInfo/installType="I" or summaryInfo/hotfixName!="HF1"  or
      // not(@serverModule) or summaryInfo/productCode!="P"].
      if (localOnly)
      {
        nodelist = webxml.SelectNodes(
          string.Format("hotfixInfo[summaryInfo/installType=\"I\" or @LocalServer!=\"true\" or {0} {2} or summaryInfo/productCode!=\"{1}\" ]",
          hotfixnamecondition,
          productCode,
          OrServerModuleOr));
      }
      else
      {
        nodelist = webxml.SelectNodes(
          string.Format("hotfixInfo[summaryInfo/installType=\"I\" or {0} {2} or summaryInfo/productCode!=\"{1}\"]",
          hotfixnamecondition,
          productCode,
          OrServerModuleOr));
      }
      foreach (XmlNode hfinfoElem in nodelist)
      {
        webxml.RemoveChild(hfinfoElem);
      }

      System.Diagnostics.Trace.WriteLineIf(
        ssIntf.Enabled,
        string.Format("[{0}]|prepareInputXmlForFindingHotfixes|{1}|{2}",
        ssIntf.DisplayName,
        System.DateTime.Now.ToString("o"),
        webxml != null ? webxml.OuterXml : null));

      return webxml;
    }

    /// <summary>
    /// Prunes the listing, copies what remains into a new document, and creates the UpgradeTool
    /// that is handed back for installation. It gets the product's deploy path from fetchDate
    /// before asking that tool for the packages that apply under the given strategy.
    /// </summary>
    private void getXmlOfServerModuleClientHotfixesToInstall(string productCode,
                                                             string[] hotfixNames,
                                                             bool localOnly,
                                                             XmlElement webxml,
                                                             out UpgradeTool upgradetool,
                                                             out XmlElement hotfixXmlToinstall,
                                                             string upgradestrategy)
    {
      XmlElement xml = ServerModuleClientUpdate.prepareInputXmlForFindingHotfixes(productCode, hotfixNames, localOnly, webxml, upgradestrategy);
      XmlDocument xmldoc = new XmlDocument();
      xmldoc.AppendChild(xmldoc.ImportNode(xml, true));
      upgradetool = new UpgradeTool();
      string deployPath = fetchDate.GetDeployPath(productCode);
      hotfixXmlToinstall = upgradetool.GetXmlDocumentOfApplicablePackages(productCode, deployPath, xmldoc, "", "0", null, upgradestrategy);
    }
  }
}
