using System;
using System.Collections.Generic;
using System.Runtime.InteropServices.ComTypes;
using System.Windows.Forms;
using valvivex.clickbox.Classes;
using valvivex.clickbox.logger;
using valvivex.clickbox.Tools;
using valvivex.clickbox.UI;
using valvivex.clickbox.UI.Forms;

namespace valvivex.clickbox.Services
{
    /// <summary>
    /// Změna nastavení úrovně služby
    /// </summary>
    internal class TarifFaktory : IDisposable
    {
        #region ~ private comutable property ~

        /// <summary>
        /// Služba udržující spojení aktivní
        /// </summary>
        private AliveWrapper AliveService;

        /// <summary>
        /// Input xml
        /// </summary>
        private Xml _xmlUser;

        /// <summary>
        /// Output xml
        /// </summary>
        private Xml _xmlOutput;

        /// <summary>
        /// Data xml
        /// </summary>
        private Xml xmlData;

        /// <summary>
        /// Struktura formuláře
        /// </summary>
        internal Institution formData
        {
            // Reads and writes static state on RegistrFormControl, so it is shared across all
            // instances.
            get => RegistrFormControl.DataContract;
            set => RegistrFormControl.DataContract = value;
        }

        /// <summary>
        /// User xml obsahuje informace o uživateli
        /// </summary>
        public Xml xmlUser
        {
            get => _xmlUser;
            private set
            {
                _xmlUser    = value;
                // Every assignment of the user document creates a new AliveWrapper; the token is
                // stored globally only if none is set yet.
                AliveService = new AliveWrapper(xmlUser.ToString(), true, true);
                if (Helper.IsNullOrEmpty(ComStarter.Token))
                {
                    ComStarter.Token = xmlUser.SelectSingleValue("token");
                }
            }
        }

        /// <summary>
        /// Výstup od služby. Obsahuje tarif, který byl aktuálně v aplikaci nastaven.
        /// </summary>
        public Xml ResponseXml
        {
            // Never returns null; when nothing was set, an empty result element is produced, but
            // it is not stored.
            get { return _xmlOutput == null ? new Xml("<result />") : _xmlOutput; }
            set {_xmlOutput = value; }
        }

        /// <summary>
        /// Vrací číselnou hodnotu hodnotu aktuálně nastaveného tarifu. 
        /// </summary>
        public int Tarif => _tarif;

        /// <summary>
        /// SAP ID korporátního účtu
        /// </summary>
        private string corporateSapId
        {
            get
            {
                // Data sapid takes precedence; the token's corporate account id is the fallback
                // and may be null.
                string sapId = xmlData.SelectSingleValue("sapid");
                if (Helper.IsNullOrEmpty(sapId))
                {
                    sapId = ComStarter.TokenReader?.CorporateAccountSapId;
                }
                return sapId;
            }
        }

        /// <summary>
        /// SAP ID tenanta
        /// </summary>
        private string tenantSapId
        {
            get
            {
                string sapId = xmlData.SelectSingleValue("tenantid");
                if (Helper.IsNullOrEmpty(sapId))
                {
                    sapId = ComStarter.TokenReader?.TenantSapId;
                }

                return sapId;
            }
        }

        #endregion ~ private function ~

        /// <summary>
        /// Obsahuje informace o seznamu institucí
        /// </summary>
        private Dictionary<string, string> seznamInstituci = new Dictionary<string, string>();

        private int _tarif;

        #region ~ constructor ~

        /// <summary>
        /// Konstruktor služby ComServices.TarifFaktory
        /// Služba startuje GUI s Questa formulářem pro editaci servisního modulu s nastaveným aktuálním tarifem.
        /// </summary>
        /// <param name="xmlUser">Xml obsahující informace o uživateli (token a jeho parametry).</param>
        /// <param name="xmlData">Xml obsahující data pro zpracování služby.</param>
        public TarifFaktory(Xml xmlUser, Xml xmlData)
        {
            this.xmlUser = xmlUser;
            this.xmlData = xmlData;
        }

        /// <summary>
        /// Konstruktor služby ComServices.TarifFaktory
        /// Služba startuje GUI s Questa formulářem pro editaci servisního modulu s nastaveným aktuálním tarifem.
        /// </summary>
        /// <param name="xmlUser">Xml obsahující informace o uživateli (token a jeho parametry).</param>
        /// <param name="xmlData">Xml obsahující data pro zpracování služby.</param>
        public TarifFaktory(string xmlUser, string xmlData) : this(new Xml(xmlUser), new Xml(xmlData))
        { }

        /// <summary>
        /// Konstruktor služby ComServices.TarifFaktory
        /// </summary>
        /// <param name="xmlUser">Xml jako datový proud obsahující informace o uživateli (token a jeho parametry).</param>
        /// <param name="xmlData">Xml jako datový proud obsahující data pro zpracování služby.</param>
        public TarifFaktory(IStream xmlUser, IStream xmlData) : this(new Xml(xmlUser), new Xml(xmlData))
        { }

        /// <summary>
        /// Uvolní objekty z paměti
        /// </summary>
        public void Dispose()
        {
            // Disposes the caller's Xml objects, so the caller must not reuse documents passed in.
            xmlUser?.Dispose();
            xmlData?.Dispose();
            seznamInstituci.Clear();
        }

        #endregion ~ constructor ~

        #region ~ public function ~

        /// <summary>
        /// Služba startuje GUI s Questa formulářem pro editaci servisního modulu s nastaveným aktuálním tarifem.
        /// </summary>
        /// <returns>Návratový DialogResult.</returns>
        internal DialogResult ShowModal()
        {
            // When no tarif is supplied this may query the service and show message boxes before
            // the form opens.
            if (!ZjistiTarifPokudNeni())
            {
                Logger.Info("Nebyl zjištěn žádný tarif.");
                return DialogResult.Ignore;
            }

            // A missing ico becomes 0 and a missing tarif -1, which the form receives as its
            // defaults.
            ChangeTarifForm form = new ChangeTarifForm(
                xmlUser,
                xmlData.SelectSingleInt("ico", null) ?? default(int),
                xmlData.SelectSingleInt("tarif", null) ?? -1,
                false,
                FormType.AIS)
            {
                SapID = xmlData.SelectSingleValue("sapid") ?? ComStarter.TokenReader?.CorporateAccountSapId,
                IsSignatureAssigned = false
            };

            DialogResult res = form.ShowDialog();
            if (res == DialogResult.OK)
            {
                _tarif = form.Tarif;
                // Disposes the Institution after use; its data is built into the request XML
                // first.
                using (Institution inst = new Institution())      // Institution naplní aktuálními daty za pochodu.
                {
                    inst.CorporateSapId = corporateSapId;
                    inst.TenantSapId    = tenantSapId;
                    inst.Tarif          = form.Tarif;
                    inst.CM             = form.GetAssignedCertificate();

                    Xml xmlInstData = new Xml(inst.BuildNccTarifInfoXml(true).Root.ToString());
                    using (ContractService service = new ContractService(xmlUser, xmlInstData))
                    {
                        int errorCode = service.TarifChange();

                        // 406 aborts and returns immediately, reporting the server message as an
                        // application cancel instead of the service response.
                        if (errorCode == 406)
                        {
                            res         = DialogResult.Abort;
                            ResponseXml = Xml.Cancel("Application", service.ResponseXml.SelectSingleValue("originalErrors/errors/message"));
                            return res;
                        }

                        // On other non-zero codes the raw service response is returned, while the
                        // dialog result stays OK.
                        ResponseXml = (errorCode == 0) ? TarifResponse(inst.Tarif) : service.ResponseXml;
                    }
                }
            }
            else
            {
                ResponseXml = Xml.Cancel("UserCancel");
            }
            return res;
        }

        /// <summary>
        /// Vygeneruj xml v response obsahující tarif
        /// </summary>
        /// <param name="tarif">Tarif</param>
        /// <returns>Výstupní xml</returns>
        private Xml TarifResponse(int tarif)
        {
            Xml xml = Xml.Root("result");
            xml.Add("tarif", tarif);
            return xml;
        }

        #endregion ~ public function ~

        #region ~ private function ~
        
        private bool ZjistiTarifPokudNeni()
        {
            // A present tarif element skips the lookup entirely and counts as found.
            bool zjisten = xmlData.SelectSingleValue("tarif") != null;
            if (xmlData.SelectSingleValue("tarif") == null)
            {
                // The lookup needs at least a sapid or one ico element; every ico element is sent.
                if ((xmlData.SelectSingleValue("sapid") != null) || (xmlData.DocumentElement.SelectNodes("ico").Count > 0))
                {
                    using (ContractService service = new ContractService(xmlUser, xmlData))
                    {
                        List<string> icoArr = new List<string>();
                        foreach (System.Xml.XmlElement ico in xmlData.DocumentElement.SelectNodes("ico"))
                        {
                            icoArr.Add(ico.InnerText);
                        }

                        int res = service.TarifCheckForIco(xmlData.SelectSingleValue("sapid"), icoArr.ToArray());
                        // The result is written back into data so ShowModal passes it to the form;
                        // -1 and 99 are stored too.
                        xmlData.InsertUpdateChild("tarif", res);

                        // -1 means no account was found and 99 means only deactivated accounts;
                        // both stop the change with a message box.
                        if (res == -1)
                        {
                            zjisten = false;
                            Logger.Info("Zjištění tarifu: Žádný tarif nebyl nalezen.", new LoggerParams("ico", icoArr.ToArray()), new LoggerParams("sapid", xmlData.SelectSingleValue("sapid")));
                            MessageBox.Show("Změnu nastavení úrovně služby nelze provést, protože nebyl nalezen žádný přiřazený komunikační účet.", "Nastavení úrovně služby nelze provést");
                        }
                        else if (res == 99)
                        {
                            zjisten = false;
                            Logger.Info("Zjištění tarifu: Byly nalezeny pouze deaktivované účty.", new LoggerParams("ico", icoArr.ToArray()), new LoggerParams("sapid", xmlData.SelectSingleValue("sapid")));
                            MessageBox.Show("Změnu nastavení úrovně služby nelze provést, protože přiřazené komunikační účty jsou deaktivované.\nPro případnou opětovnou aktivaci komunikačního účtu kontaktujte obchodní oddělení.", "Nastavení úrovně služby nelze provést");
                        }
                        else
                        {
                            zjisten = true;
                        }
                    }
                }
                else
                {
                    // Without the show-error flag the missing identifiers are thrown to the
                    // caller; with it a warning dialog is shown instead.
                    if (!ComStarter.ShowErrorRequested)
                    {
                        throw new ApplicationException("Nelze provést načtení úrovně služby, protože data neobsahují potřebné elementy.", new Exception("Chybí elementy 'sapid' a 'ico' v předaném xml pro službu ZjistiTarifPokudNeni."));
                    }
                    Logger.InfoAndTrace("Není možné načíst aktuální úroveň služby. Chybí základní identifikační údaje z licence.", new LoggerParams("xmlData", xmlData.OuterXml));
                    MessageBox.Show("Není možné načíst aktuální úroveň služby.\nChybí základní identifikační údaje z licence.", "Chyba aplikace", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    zjisten = false;
                }
            }

            return zjisten;
        }

        #endregion ~ private function ~
    }
}
