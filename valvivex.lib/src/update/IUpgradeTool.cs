using System.Xml;

namespace valvivex.update
{
    public interface IUpgradeTool
    {
        /// <summary>
        /// G2 verze, uživatelské jméno a heslo jsou parametry.
        /// </summary>
        /// <param name="productCode"></param>
        /// <param name="deployxmlpath"></param>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="url"></param>
        /// <param name="dialogupPath"></param>
        /// <param name="serverversion"></param>
        /// <param name="logFileName"></param>
        /// <param name="msiParameters"></param>
        /// <param name="restartApplication"></param>
        /// <param name="uilevel"></param>
        /// <param name="nettype"></param>
        /// <returns></returns>
        bool GetWebUpdates(string productCode, string deployxmlpath, string username, string password, string url, string dialogupPath, string serverversion, string logFileName, string msiParameters, string restartApplication, string uilevel, string nettype);

        /// <summary>
        /// G3 verze, aktualizace z aplikačního serveru
        /// </summary>
        /// <param name="productCode"></param>
        /// <param name="deployXmlPath"></param>
        /// <param name="dialogupPath"></param>
        /// <param name="serverversion"></param>
        /// <param name="logFileName"></param>
        /// <param name="msiParameters"></param>
        /// <param name="restartApplication"></param>
        /// <param name="uilevel"></param>
        /// <param name="nettype"></param>
        /// <param name="reportfilePath"></param>
        /// <param name="downgrade"></param>
        /// <returns></returns>
        bool GetUpdatesFromApplicationServer(string productCode, string deployXmlPath, string dialogupPath, string serverversion, string logFileName, string msiParameters, string restartApplication, string uilevel, string nettype, string reportfilePath, bool downgrade);
        /// <summary>
        /// updateInfo is the element returned by GetXmlDocumentOfApplicablePackages.
        /// </summary>
        void InstallUpdates(XmlElement updateInfo);
        /// <summary>
        /// This overload works out the applicable packages online using credentials and a url.
        /// </summary>
        XmlElement GetXmlDocumentOfApplicablePackages(string productCode, string userid, string password, string deployxmlpath, string dialogupPath, string serverVersion, string url, string nettype, bool downgrade = false);
        /// <summary>
        /// This overload takes a document of available packages that has already been fetched, so
        /// it needs no credentials.
        /// </summary>
        XmlElement GetXmlDocumentOfApplicablePackages(string productCode, string deployxmlpath, XmlDocument availablepackages, string serverversion, string nettype, string dialogup, bool downgrade = false);
    }
}
