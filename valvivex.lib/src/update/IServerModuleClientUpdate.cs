using System.Xml;

namespace valvivex.update
{
    public interface IServerModuleClientUpdate
    {
        /// <summary>
        /// Pro nastavení a provedení updates se provede metoda: UpdateHotfix(string serial, string key, string productCode, string[] hotfixNames, bool localOnly, string servername, string serverPort, bool viewDialog, bool doInstallUpdates)
        /// </summary>
        /// <param name="serial">Serial server G2 G3</param>
        /// <param name="key">Key serveru G2 G3</param>
        /// <param name="productCode">Client G2 G3</param>
        /// <param name="hotfixNames">Nevyužíváno</param>
        /// <param name="localOnly">Zatím není využito</param>
        /// <returns>Xml element obashující output v uloženém manifestu.</returns>
        System.Xml.XmlElement IsUpdateHotfixNeeded(string serial, string key, string productCode, string[] hotfixNames, bool localOnly, string servername, string serverPort);
        /// <summary>
        /// Instead of server credentials, this overload takes a webxml element that has already
        /// been fetched.
        /// </summary>
        System.Xml.XmlElement IsUpdateHotfixNeeded(string productCode, string[] hotfixNames, bool localOnly, System.Xml.XmlElement webxml);
        /// <summary>
        /// updatinfo is the element returned by IsUpdateHotfixNeeded.
        /// </summary>
        string PerformUpdateHotfix(System.Xml.XmlElement updatinfo);
        /// <summary>
        /// Stáhne Xml manifestu serveru G3 a porovná se souborem uloženého v aplikaci G3. Poté dle zprávy G3 manifest provelý akce na aplikaci. Pokud je late-patch:
        /// 1) Stažení z aplikačního serveru xml manifestu G3
        /// 2) Porovnaní manifestu G3 s manifestem v aplikaci 
        /// 4) Poslání zpráv na C# aplikaci a Medicus verze
        /// 3) Instalace late patchů pokud jsou 
        /// UpdateHotfix(serial, key, productCode,hotfixNames,localOnly,servername, serverPort)
        /// </summary>
        /// <param name="serial">Serial serveru G2 G3</param>
        /// <param name="key">Key serveru G2 G3</param>
        /// <param name="productCode">Client G2 G3</param>
        /// <param name="hotfixNames">Nevyužíváno</param>
        /// <param name="localOnly">Zatím není využito</param>
        /// <param name="servername">NAme application serveru G3</param>
        /// <param name="serverPort">Port application serveru G3</param>
        /// <param name="viewDialog">True pokud se mají zobrazit hlášky v aplikaci G3</param>
        /// <param name="doInstallUpdates">Zda se mají nainstalovat nové verze Hotfixu</param>
        /// <returns></returns>
        bool UpdateHotfix(string serial, string key, string productCode, string[] hotfixNames, bool localOnly, string servername, string serverPort, bool viewDialog = true, bool doInstallUpdates = true);
        /// <summary>
        /// By default both overloads show dialogs and install updates, so the caller has to opt out
        /// to get a dry or silent run.
        /// </summary>
        bool UpdateHotfix(string productCode, string[] hotfixNames, bool localOnly, System.Xml.XmlElement webxml, bool viewDialog = true, bool doInstallUpdates = true);
    }
    public interface IServerModuleClientUpdate2 : IServerModuleClientUpdate
    {
        /// <summary>
        /// This fetches the webxml that the webxml overloads of IsUpdateHotfixNeeded take.
        /// </summary>
        XmlElement GetWebRequest(string serverName, string serverPort, string serial, string licence, bool localOnly, XmlElement manifest);
        XmlElement IsUpdateHotfixNeeded(string servername, string serverPort, string serial, string key, string productCode, string[] hotfixNames, bool localOnly, string upgradeStrategy, XmlElement manifest);
        /// <param name="productCode"></param>
        /// <param name="hotfixNames"> Nepoužití</param>
        /// <param name="localOnly">Zatím nepoužito</param>
        /// <param name="webxml">Xml element, který vrací metoda GetWebRequest s informace o serveru a map files soubor příslušného systému (Windows /Linux)</param>
        /// <param name="upgradeStrategy">UAT= plná instalace</param> 
        /// <returns>Xml element s informace o modulu v client aplikaci</returns>
        XmlElement IsUpdateHotfixNeeded(string productCode, string[] hotfixNames, bool localOnly, XmlElement webxml, string upgradeStrategy);
        /// <summary>
        /// The UI level is written into the update element itself, so it has to be set before
        /// PerformUpdateHotfix reads it.
        /// </summary>
        void SetUiLevelToXml(XmlElement updateInfoElement, string uilevel);
    }


}
