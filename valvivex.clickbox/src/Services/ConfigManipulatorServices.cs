using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Xml;
using valvivex.clickbox.logger;
using valvivex.clickbox.Tools;

namespace valvivex.clickbox.Services
{
    /// <summary>
    /// Služba řeší metody pro vytvoření instalačních souborů / exportu/importu konfigurace / změny adresářů.
    /// </summary>
    [ComVisible(false)]
    public class ConfigManipulatorServices : IDisposable
    {
        #region ~ private variable ~

        /// <summary>
        /// Xml v požadovaném formátu
        /// </summary>
        private Xml xmlData;

        /// <summary>
        /// Xml v požadovaném formátu
        /// </summary>
        private Xml xmlUser;

        /// <summary>
        /// Xml result
        /// </summary>
        private Xml responseXml;

        /// <summary>
        /// Příznak, zda je vyžadováno stáhnout detail
        /// </summary>
        private bool detailNotRequired => xmlData?.SelectSingleValue("onlysave") == "1";

        #endregion

        #region ~ public variable ~

        /// <summary>
        /// Xml output
        /// </summary>
        public Xml ResponseXml
        {
            get { return responseXml; }
            private set { responseXml = value; }
        }

        #endregion

        #region ~ constructor ~

        /// <summary>
        /// Konstruktor služby ComServices.ConfigManipulatorServices
        /// </summary>
        /// <param name="xmlUser">Xml jako datový proud obsahující informace o uživateli (token a jeho parametry).</param>
        /// <param name="xmlData">Xml jako datový proud obsahující data pro zpracování služby.</param>
        public ConfigManipulatorServices(Xml xmlUser, Xml xmlData)
        {
            this.xmlData = xmlData;
            this.xmlUser = xmlUser;
        }

        /// <summary>
        /// Konstruktor služby ComServices.ConfigManipulatorServices
        /// </summary>
        /// <param name="xmlUser">Xml jako datový proud obsahující informace o uživateli (token a jeho parametry).</param>
        /// <param name="xmlData">Xml jako datový proud obsahující data pro zpracování služby.</param>
        public ConfigManipulatorServices(IStream xmlUser, IStream xmlData) : this(new Xml(xmlUser), new Xml(xmlData))
        { }

        /// <summary>
        /// Konstruktor služby ComServices.ConfigManipulatorServices
        /// </summary>
        /// <param name="xmlUser">Xml obsahující informace o uživateli (token a jeho parametry).</param>
        /// <param name="xmlData">Xml obsahující data pro zpracování služby.</param>
        public ConfigManipulatorServices(string xmlUser, string xmlData) : this(new Xml(xmlUser), new Xml(xmlData))
        { }

        /// <summary>
        /// Uvolní objekty
        /// </summary>
        public void Dispose()
        {
            // Dispose only clears references, including ResponseXml, so read the response before
            // disposing.
            xmlData     = null;
            xmlUser     = null;
            ResponseXml = null;
        }

        #endregion

        #region ~ public function ~

        /// <summary>
        /// Vytvoření exportu konfigurace z Nestoolu
        /// </summary>
        /// <returns>Návratový kód</returns>
        internal int Export()
        {
            Logger.Method();

            int res;
            try
            {
                res         = SendToService.Json("config-export", xmlUser, xmlData, out Xml outputXml);
                ResponseXml = outputXml;
                // Renames the root to config while keeping its children; if renaming fails, the
                // service response is returned with its original root.
                ChangeRootElement("config");
            }
            catch(Exception ex)
            {
                Logger.Exception(ex);
                using(ExceptionWriter writer = new ExceptionWriter(ex))
                {
                    res         = writer.ErrorCode;
                    ResponseXml = writer.ToXml();
                }
            }

            Logger.Result();
            return res;
        }

        /// <summary>
        /// Provedení importu konfigurace do NESTOOLU
        /// </summary>
        /// <returns>Návratový kód</returns>
        internal int Import()
        {
            Logger.Method();

            int res;
            try
            {
                // Import
                res = SendToService.Json("config-import", xmlUser, xmlData, out var outputXml);
                // configSaved is written before the early return so a failed import still reports
                // false in the output.
                outputXml.InsertUpdateChild("configSaved", res == 0);
                if (res != 0)
                {
                    // On failure the service's answer (with configSaved false) is the output.
                    ResponseXml = outputXml;
                    Logger.ResultAndTrace();
                    return res;
                }

                // With onlysave=1 the service output is discarded and replaced by a minimal data
                // document reporting success.
                if (detailNotRequired)
                {
                    Logger.Info("Stažení detailu o komunikačním účtu není požadováno.");
                    using (Xml xml = Xml.Root("data"))
                    {
                        xml.Add("configSaved", true);
                        xml.Add("message", "Stažení detailu o komunikačním účtu nebylo požadováno.");

                        ResponseXml = new Xml(xml.OuterXml);
                    }
                    Logger.ResultAndTrace();
                    return res;
                }

                // Assigned before the detail call so that, if the detail lookup fails or throws,
                // the import result is still returned with error details added.
                ResponseXml = outputXml;
                try
                {
                    // Detail
                    using (Xml xmlDetail = Xml.Root("data"))
                    {
                        // The id returned by the import becomes the institution uid for the detail
                        // request.
                        xmlDetail.Add("vxinstitutionuid", new Xml(outputXml).SelectSingleValue("id"));
                        using (InstitutionServices service = new InstitutionServices(xmlUser, xmlDetail))
                        {
                            int detailResult = service.GetInstitutionProperties();
                            if (detailResult == 0)
                            {
                                ResponseXml = service.ResponseXml;
                                // The detail response replaces the import output, so configSaved
                                // is added again here.
                                ResponseXml.InsertUpdateChild("configSaved", res == 0);
                            }
                            else
                            {
                                string errorDetailMessage = service.ResponseXml.SelectSingleValue("errorMessage");
                                ResponseXml.InsertUpdateChild("institutionProperty/error",   detailResult);
                                ResponseXml.InsertUpdateChild("institutionProperty/message", errorDetailMessage);
                            }
                        }
                    }
                }
                catch(Exception ex)
                {
                    // Detail failures are swallowed; the method still returns the import result
                    // code, which is 0 here.
                    Logger.Exception(ex);
                    ResponseXml.InsertUpdateChild("message", "Stažení detailu o komunikačním účtu se nezdařilo");
                    ResponseXml.InsertUpdateChild("exception", ex.Message);
                }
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

            Logger.ResultAndTrace();
            return res;
        }

        /// <summary>
        /// Změnit pracovní adresáře
        /// </summary>
        /// <returns>Návratový kód</returns>
        public int DirectoriesChange()
        {
            Logger.Method();

            int res;
            try
            {
                res         = SendToService.Json("config-directories-change", xmlUser, xmlData, out Xml outputXml);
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

            // Logs Method again rather than Result at exit.
            Logger.Method();
            return res;
        }

        #endregion

        #region ~ private function ~

        /// <summary>
        /// Změna defaultního názvu root elementu v xml
        /// </summary>
        /// <param name="rootElementName">Nový název Root elementu</param>
        private bool ChangeRootElement(string rootElementName)
        {
            bool resBool = true;

            try
            {
                XmlDocument xmlDocument   = ResponseXml;
                XmlDocument newXmlDoc     = new XmlDocument();
                XmlElement  newRootElemnt = newXmlDoc.CreateElement(rootElementName);

                newXmlDoc.AppendChild(newRootElemnt);
                // Only the children are copied; attributes of the original root element are not
                // carried over.
                newRootElemnt.InnerXml = xmlDocument.DocumentElement.InnerXml;

                ResponseXml            = new Xml(newXmlDoc.OuterXml);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                resBool = false;
            }

            return resBool;
        }

        #endregion
    }
}
