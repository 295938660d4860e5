using System;
using System.Runtime.InteropServices;
using valvivex.clickbox.logger;
using valvivex.clickbox.Tools;

namespace valvivex.clickbox.Services
{
    /// <summary>
    /// Služba řeší využití komunikačních služeb pro standalone službu.
    /// </summary>
    [ComVisible(false)]
    internal class StandaloneServices : IDisposable
    {
        #region ~ comutable property

        /// <summary>
        /// User xml obsahuje informace o uživateli
        /// </summary>
        private Xml xmlUser { get; set; }

        /// <summary>
        /// Data xml obsahuje vstupní informace pro zpracování služby
        /// </summary>
        private Xml xmlData { get; set; }

        /// <summary>
        /// Výstupní informace od služby
        /// </summary>
        public Xml ResponseXml { get; private set; }

        #endregion

        #region ~ constructor ~

        /// <summary>
        /// Konstruktor služby ComServices.StandaloneServices
        /// </summary>
        /// <param name="xmlUser">Cesta k souboru obsahující informace o uživateli (token a jeho parametry).</param>
        /// <param name="xmlData">Cesta k souboru obsahující data pro zpracování služby.</param>
        public StandaloneServices(Xml xmlUser, Xml xmlData)
        {
            // Both documents are kept by reference; no copy is made, so later changes by the
            // caller are visible here.
            this.xmlUser = xmlUser;
            this.xmlData = xmlData;
        }

        /// <summary>
        /// Konstruktor služby ComServices.StandaloneServices
        /// </summary>
        /// <param name="xmlUser">Xml obsahující informace o uživateli (token a jeho parametry).</param>
        /// <param name="xmlData">Xml obsahující data pro zpracování služby.</param>
        public StandaloneServices(string xmlUser, string xmlData) : this(new Xml(xmlUser), new Xml(xmlData))
        { }

        /// <summary>
        /// Uvolní objekty z paměti
        /// </summary>
        public void Dispose()
        {
            // Dispose only drops references; it does not dispose the Xml objects, and ResponseXml
            // is left intact for the caller to read afterwards.
            xmlUser       = null;
            xmlData       = null;
        }

        #endregion

        #region ~ public function ~

        /// <summary>
        /// Ziskej datovou schránku z nastaveného cache adresáře
        /// </summary>
        /// <returns>Návratový kód</returns>
        public int InboxGetCached()
        {
            Logger.Method();
            int res;
            try
            {
                // Every exception is caught here, so callers always get a return code and a
                // ResponseXml, either from the service or from ExceptionWriter.
                res = SendToService.Json("standalone-inbox-get-cached", xmlUser, xmlData, out Xml outputXml);
                ResponseXml = outputXml;
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                using (ExceptionWriter writer = new ExceptionWriter(ex))
                {
                    res         = writer.ErrorCode;
                    ResponseXml = writer.ToXml();
                }
            }

            return res;
        }

        #endregion
    }
}
