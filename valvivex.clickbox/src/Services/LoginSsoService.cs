using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using valvivex.clickbox.logger;
using valvivex.clickbox.Tools;
using valvivex.Tools;

namespace valvivex.clickbox.Services
{
    /// <summary>
    /// Služba, která slouží pro předání informace o přihlášeném uživateli do služby SSO a spuštění SSO.
    /// </summary>
    [ComVisible(false)]
    internal class LoginSsoService : IDisposable
    {
        /// <summary>
        /// Link / výsledek služby LoginSSO
        /// </summary>
        public string UrlLink { get; private set; }

        /// <summary>
        /// Data xml obsahuje vstupní informace pro zpracování služby
        /// </summary>
        private Xml xmlData { get; set; }

        /// <summary>
        /// User xml obsahuje informace o uživateli
        /// </summary>
        private Xml xmlUser { get; set; }

        #region ~ constructor ~

        /// <summary>
        /// Konstruktor třídy VALVIVEX.CAK
        /// </summary>
        /// <param name="xmlUser">Xml jako datový proud obsahující informace o uživateli (token a jeho parametry)</param>
        /// <param name="xmlData">Xml jako datový proud obsahující data pro zpracování služby</param>
        public LoginSsoService(IStream xmlUser, IStream xmlData) : this(new Xml(xmlUser), new Xml(xmlData))
        { }

        /// <summary>
        /// Konstruktor třídy VALVIVEX.CAK
        /// </summary>
        /// <param name="xmlUser">Xml jako string obsahující informace o uživateli (token a jeho parametry)</param>
        /// <param name="xmlData">Xml jako string obsahující data pro zpracování služby</param>
        public LoginSsoService(string xmlUser, string xmlData) : this(new Xml(xmlUser), new Xml(xmlData))
        { }

        /// <summary>
        /// Konstruktor třídy VALVIVEX.CAK
        /// </summary>
        /// <param name="xmlUser">Xml jako klasické Xml obsahující informace o uživateli (token a jeho parametry)</param>
        /// <param name="xmlData">Xml jako klasické Xml obsahující data pro zpracování služby</param>
        public LoginSsoService(Xml xmlUser, Xml xmlData)
        {
            this.xmlUser = xmlUser;
            this.xmlData = xmlData;
        }

        /// <summary>
        /// Uvolní objekty z paměti
        /// </summary>
        public void Dispose()
        {
            xmlData    = null;
            xmlUser    = null;

            // Logs the method result at disposal, so the logged exit happens only when the
            // instance is disposed.
            Logger.ResultAndTrace();
        }

        #endregion ~ constructor ~

        #region ~ public function ~

        /// <summary>
        /// Vyvolá getter služby LoginSSO
        /// </summary>
        /// <returns>Návratový int dle standardu clickboxu</returns>
        public int GetLoginSso()
        {
            Logger.MethodAndTrace();

            // Exceptions are not caught here, unlike the other services; a failed call returns its
            // code and leaves UrlLink unset.
            int res = SendToService.Json("login-sso", xmlUser, xmlData, out Xml outputXml);
            if (res == 0)
            {
                string ssoInfo = outputXml.SelectSingleValue("sso");
                try
                {
                    // The sso value is Base64 text; when it is empty or cannot be decoded, UrlLink
                    // holds an error message instead of a link, while the return code stays 0.
                    UrlLink = !string.IsNullOrEmpty(ssoInfo)
                                  ? Base64.Decode(ssoInfo)
                                  : new ExceptionWriter(Localization.GetResource("Exception.VALVIVEXServerNotResponse")).ToString();
                }
                catch (Exception ex)
                {
                    Logger.Exception(ex, false, new LoggerParams("xmlOutput", outputXml));
                    UrlLink = ExceptionMessage.ErrorMessageToString(ex);
                }
            }

            Logger.ResultAndTrace(new LoggerParams("return", outputXml));
            return res;
        }

        #endregion ~ public function ~
    }
}
