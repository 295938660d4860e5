/*
 * Hosts the form for creating (ADD) or editing (EDIT) an institution account and drives its
 * submission. Initalize parses the user and input XML, settles the tarif in ADD mode and loads the
 * institution into registrationDataList and the shared static DataContract; it must run before
 * BeforeShowDialog, which reads xmlUser and DataContract, wires the child panels, starts the
 * background server check and creates contractFetch. The OK click validates, then either creates a
 * contract through contractFetch, whose events carry on, or goes straight to
 * SendInstitutionToClickBox_OnStarted; the asynchronous send ends in
 * SendInstitutionToNcc_OnStarted, which stores identifiers and tarif and builds the result.
 * Progress, error and success panels are shown by assigning DialogControl, which covers pnlForm.
 * IsEdited decides whether the close button closes the parent form, and the outcome is read back
 * through ToString, XmlOutput and LastException.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reactive;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using valvivex.clickbox.dto;
using valvivex.clickbox.logger;
using valvivex.clickbox.Services;
using valvivex.clickbox.Tools;
using valvivex.clickbox.UI.Controls;
using Newtonsoft.Json;
using Form = System.Windows.Forms.Form;
using Helper = valvivex.clickbox.Tools.Helper;
using Xml = valvivex.clickbox.Tools.Xml;


namespace valvivex.clickbox.UI.Forms
{
    /// <summary>
    /// Child detail panels (customer, institution, doctors, tarif) edit the same Institution, while
    /// this control owns validation, the send sequence and the result panels.
    /// </summary>
    public class RegistrFormControl : UserControl
    {
        /// <summary>
        /// Format string with two placeholders: {0} gets the lower-cased AIS type and {1} the token
        /// in Initalize. OnClick_btnHelp also uses it unformatted when the help button has no Tag.
        /// </summary>
        private const string valvivexSvetUrl = "https://www.help-portal.example/blog/clickbox-1774/?utm_source=ais&utm_content={0}&bearer={1}";
        /// <summary>
        /// Last ICO seen by OnChanged_CustomerDetailIco. It stays null until the first change, so
        /// the first ICO is only recorded and starts no tarif check.
        /// </summary>
        private string InitialIco { get; set; }
        /// <summary>
        /// OnClick_btnClose closes the parent form only while this is false. The error, success and
        /// activation-warning paths set it to false, and ShowRegistrationForm sets it back to true.
        /// </summary>
        public bool IsEdited { get; set; } = true;
        /// <summary>
        /// Created in BeforeShowDialog. Dispose unsubscribes from it, so Dispose needs
        /// BeforeShowDialog to have run outside design mode.
        /// </summary>
        private ContractFaktory contractFetch { get; set; }
        private AliveWrapper backgroundAlive;
        /// <summary>
        /// Starts as the wrapper passed to Initalize and is replaced when the background check
        /// finishes. OnClick_Registruj and SendContractToNcc_OnStarted ask it whether the services
        /// respond.
        /// </summary>
        internal AliveWrapper AliveServers { get; private set; }

        private FormMode _formMode { get; set; }
        /// <summary>
        /// The setter writes the parent form's caption, so ParentForm must already be set when this
        /// is assigned. EDIT mode also switches the ICO combo to DropDown so its text can be typed,
        /// and the mode is passed on to institutionDetail.
        /// </summary>
        public FormMode FormMode {
            get { return _formMode; }
            set {
                _formMode = value;
                ParentForm.Text = value == FormMode.ADD
                    ? Localization.Instance.GetString("RegistrFormControl.Caption.New")
                    : Localization.Instance.GetString("RegistrFormControl.Caption.Edit");
                if (value == FormMode.EDIT)
                    customerDetail.cbIco.DropDownStyle = ComboBoxStyle.DropDown;
                if (institutionDetail != null)
                    institutionDetail.FormMode = value;
            }
        }

        private Control _dialogControl { get; set; }
        /// <summary>
        /// Overlay shown in place of the form. The setter runs inside Helper.SafeCall: it removes
        /// and disposes the previous overlay, docks the new one to fill the control, and hides
        /// pnlForm while an overlay exists. Assigning null returns to the editable form. Any
        /// reference kept to a replaced overlay then points to a disposed control.
        /// </summary>
        public Control DialogControl {
            get { return _dialogControl; }
            set {
                Helper.SafeCall(this, (MethodInvoker)delegate
                {
                    //remove previous
                    if (_dialogControl != null)
                    {
                        Controls.Remove(_dialogControl);
                        _dialogControl.Dispose();
                        _dialogControl = null;
                    }

                    //add new
                    if (value != null && _dialogControl == null)
                    {
                        _dialogControl = value;
                        Controls.Add(_dialogControl);
                        _dialogControl.Dock = DockStyle.Fill;
                        _dialogControl.Refresh();
                    }
                    // pnlForm is visible exactly when no overlay is present.
                    pnlForm.Visible = (_dialogControl == null);
                    Refresh();
                });
            }
        }

        /// <summary>
        /// GetInstitutionDetail resets this to an empty string. It then fills it with the detail
        /// call's response on failure, or with the activation helper's output when the account is
        /// not registered or not activated.
        /// </summary>
        public string XmlOutput { get; private set; }
        /// <summary>
        /// Taken from the parent form: NONE when there is no parent or the parent is not an
        /// IRegisterForm. In the constructor the control has no parent yet, so this still yields
        /// NONE there.
        /// </summary>
        private FormType formType {
            get
            {
                if (ParentForm == null)
                    return FormType.NONE;

                if (ParentForm is IRegisterForm)
                {
                    return ((IRegisterForm)ParentForm).FormType;
                }
                return FormType.NONE;
            }
        }
        /// <summary>
        /// A new wrapper is created for each send in SendInstitutionToClickBox_OnStarted. Its
        /// OnFinished leads to SendInstitutionToClickBox_OnFinished.
        /// </summary>
        private InstitutionSendAsyncWrapper institutionService { get; set; }
        /// <summary>
        /// Parsed in Initalize and handed to child panels and services. Dispose empties it and sets
        /// it to null.
        /// </summary>
        public Xml xmlUser { get; private set; }
        /// <summary>
        /// Caller input read for ico, sapid, contractico, vxinstitutionuid and institutionkey.
        /// </summary>
        private Xml xmlInput { get; set; }
        public ComStarter Starter { get; private set; }

        /// <summary>
        /// Set on every failure path so a caller that gets false or an error panel can read the
        /// cause.
        /// </summary>
        public Exception LastException { get; private set; }

        /// <summary>
        /// Static, so one Institution is shared by every instance of this control. The Contract
        /// property reads and writes this same field, so Contract and DataContract always name the
        /// same object.
        /// </summary>
        public static Institution DataContract { get; set; }
        public Institution Contract {
            get => DataContract;
            set {
                if (!DesignMode && DataContract == null)
                    DataContract = new Institution();
                DataContract = value;
            }
        }

        /// <summary>
        /// Forwards to a RegisterFormBase parent. It reads false without such a parent, and the
        /// setter does nothing then.
        /// </summary>
        public bool IsServiceLogin {
            get
            {
                var parent = this.ParentForm as RegisterFormBase;
                return parent == null ? false : parent.IsServiceLogin;
            }
            private set {
                var parent = this.ParentForm as RegisterFormBase;
                if (parent != null)
                    parent.IsServiceLogin = value;
            }
        }
        /// <summary>
        /// Passes straight through to institutionDetail.IsInternalAccount.
        /// </summary>
        public bool TestAccount {
            get
            {
                return institutionDetail.IsInternalAccount;
            }
            set
            {
                institutionDetail.IsInternalAccount = value;
            }
        }

        /// <summary>
        /// GetInstitutionDetail adds one entry per successful call, and Initalize uses entry 0 as
        /// the Contract.
        /// </summary>
        private BindingList<Institution> registrationDataList { get; set; } = new BindingList<Institution>();
        /// <summary>
        /// Shares btnCancel with the child panels and subscribes to their events. Exceptions here
        /// are logged and kept in LastException instead of thrown.
        /// </summary>
        public RegistrFormControl()
        {
            InitializeComponent();
            try
            {
                Localization.LocalizeForm(this, "RegistrFormControl");
                institutionDetail.btnCancel = btnCancel;
                doctorDetail.btnCancel = btnCancel;

                // ParentForm is still null here, so this assigns NONE; Initalize assigns formType
                // again once the control has a parent.
                doctorDetail.formType = formType;
                doctorDetail.OnAktualizujSeznamy += DoctorDetail_OnAktualizujSeznamy;

                customerDetail.btnCancel = btnCancel;
                customerDetail.OnIcoChanged += OnChanged_CustomerDetailIco;

                checkAgreement.AgreementChanged += OnAgreementChanged;
            }
            catch (Exception exc)
            {
                logger.Logger.Exception(exc);
                LastException = exc;
            }
        }

        /// <summary>
        /// Passes the ICP and ODB lists raised by the doctor panel on to the institution panel.
        /// </summary>
        private void DoctorDetail_OnAktualizujSeznamy(object sender, AktualizujSeznamyArgs e)
        {
            institutionDetail.ChangeIcpList(e.icpList);
            institutionDetail.ChangeOdbList(e.odbList);
        }

        /// <summary>
        /// Runs after Initalize, because it uses xmlUser and DataContract. Until the background
        /// server check reports back, btnOK stays hidden behind lbl_NoServers.
        /// </summary>
        internal void BeforeShowDialog()
        {
            lblVersion.Text = "Version: " + Assembly.GetAssembly(typeof(ComStarter)).GetName().Version.ToString();

            // The parent form's Mode overrides the mode given to Initalize when the parent is one
            // of these two types.
            if (ParentForm is RegisterFormFromAis)
                FormMode = ((RegisterFormFromAis)this.ParentForm).Mode;
            else if (ParentForm is RegisterFormStandalone)
                FormMode = ((RegisterFormStandalone)this.ParentForm).Mode;

            // Background server check; its result arrives in
            // BackgroundAlive_TestBackgroundFinished.
            backgroundAlive = new AliveWrapper(xmlUser.ToString(), true, false);
            backgroundAlive.TestBackgroundFinished += BackgroundAlive_TestBackgroundFinished;
            backgroundAlive.RunInBackground();

            if (FormMode == FormMode.ADD)
                institutionDetail.GenerateEmailAsynch();

            // Puts the label exactly over the hidden OK button's bounds, so the message appears
            // where the button will later be.
            btnOK.Visible = false;
            lbl_NoServers.Left = btnOK.Left;
            lbl_NoServers.Top = btnOK.Top;
            lbl_NoServers.Width = btnOK.Width;
            lbl_NoServers.Height = btnOK.Height;
            lbl_NoServers.Visible = true;

            tarifDetail.BeforeShow(FormMode, formType);
            tarifDetail.Refresh();
            customerDetail.SetUserXml(xmlUser);
            // contractFetch raises progress messages, the list download, the PDF-sign step
            // (SendContractToNcc_OnStarted) and the finish (SendContractToNcc_OnFinished).
            contractFetch = new ContractFaktory(this, xmlUser, DataContract.CorporateSapId, FormMode);
            contractFetch.OnFetchListDownloaded += ContractFetch_OnFetchListDownloaded;
            contractFetch.OnProgressMessageChange += ContractFetch_OnProgressMessageChange;
            contractFetch.OnFinished += SendContractToNcc_OnFinished;
            contractFetch.OnPdfSign += SendContractToNcc_OnStarted;
            doctorDetail.BeforeShowDialog();
            // The grid gets a new list of only the active doctors, so later changes to DoktorList
            // do not reach the grid by themselves.
            doctorDetail.gridDoctors.DataSource = Contract.DoktorList.Where(p => p.Active).ToList(); ;
            institutionDetail.CalculateLength();
            customerDetail.BeforeShowDialog(FormMode, formType);
            institutionDetail.BeforeShow();
            institutionDetail.IsInternalAccount = Contract.TestAccount;
            checkAgreement.BeforeShow();
            // ContractFetch_OnFetchListDownloaded may change this text again once the list
            // arrives.
            btnOK.Text = Localization.GetResource("RegistrFormControl.btnOK");
        }

        /// <summary>
        /// The OK button appears only when the Clickbox, Life and NCC servers all report alive. If
        /// any one does not, a message box and a red label replace it. The body runs inside
        /// Helper.SafeCall.
        /// </summary>
        private void BackgroundAlive_TestBackgroundFinished(object sender, AsyncAliveFinishedArgs e)
        {
            Helper.SafeCall(this, (MethodInvoker)delegate
            {
                // Replaces the wrapper from Initalize with one that carries this check's result.
                AliveServers = new AliveWrapper(xmlUser, false, e.Alive);

                if (!e.Alive.ClickboxServer || !e.Alive.LifeServer || !e.Alive.NccServer)
                {
                    MessageBox.Show(Localization.GetResource("RegistrFormControl.ServerNoAlive"), Localization.GetResource("RegistrFormControl.ServerNoAlive.Caption"));
                    btnOK.Visible = false;
                    lbl_NoServers.ForeColor = Color.Red;
                    lbl_NoServers.Text = Localization.GetResource("RegistrFormControl.lbl_NoServersAlive");
                    lbl_NoServers.Visible = true;
                }
                else
                {
                    lbl_NoServers.Visible = false;
                    btnOK.Visible = true;
                }
            });
        }

        /// <summary>
        /// Returns false, with LastException set, on each failure. For example, in ADD mode with an
        /// ico in the input: if the tenant service reports an InstitutionCount of 0, the count by
        /// sapid is tried; if that is also 0 the tarif dialog is shown, otherwise the tarif comes
        /// from TarifCheckForIco. The institution detail is then loaded and bound.
        /// </summary>
        public bool Initalize(ComStarter starter, string xmlUser, string xmlInput, FormMode mode, AliveWrapper aliveWrapper)
        {
            bool res = true;
            logger.Logger.Method();

            try
            {
                this.Starter = starter;
                this.xmlUser = new Xml(xmlUser);
                this.xmlInput = new Xml(xmlInput);
                this.AliveServers = aliveWrapper;
                // The FormMode setter writes ParentForm.Text, so the control must already sit on
                // its form here.
                this.FormMode = mode;

                institutionDetail.xmlUser = this.xmlUser;
                tarifDetail.xmlUser = this.xmlUser;
                doctorDetail.formType = formType;

                // Uses the manual link from the user XML when present. Otherwise it uses the
                // formatted help URL, which OnClick_btnHelp opens.
                if (this.xmlUser.SelectSingleValue("linkPdfManual") != null)
                {
                    btnHelp.Tag = this.xmlUser.SelectSingleValue("linkPdfManual");
                    btnHelp.Text = Localization.GetResource("RegistrFormControl.Navod");
                }
                else
                {
                    btnHelp.Tag = string.Format(valvivexSvetUrl, ComStarter.Core.AisType.ToLower(), ComStarter.Token);
                    btnHelp.Text = Localization.GetResource("RegistrFormControl.btnHelp");
                }

                // Stays null outside ADD mode, which keeps the tarif loaded with the institution.
                int? tarif = null;

                if (FormMode == FormMode.ADD)
                {
                    int clickboxServerTenantsCount = 0;
                    // The tenant service is asked only when the input has an ico. A contact-sales
                    // block stops the whole initialisation.
                    if (Helper.IsNotNullOrEmpty(this.xmlInput.SelectSingleValue("ico")))
                    {
                        using (TenantsInfoService service = new TenantsInfoService(this.xmlUser))
                        {
                            if (service.IsNeedContactSales())
                            {
                                Logger.Result(new LoggerParams("IsNeedContactSales", true));
                                LastException = new UserException("Vytvoření komunikačního účtu je blokováno požadavkem obchodního oddělení VALVIVEX.");
                                return false;
                            }
                            clickboxServerTenantsCount = service.InstitutionCount;
                            IsServiceLogin = service.IsServiceLogin;
                        }
                    }

                    // When the tenant service gave no institutions, the count is asked again by
                    // sapid. Return code 0 means the call succeeded, and its count (default 0) is
                    // added.
                    if (clickboxServerTenantsCount == 0)
                    {
                        using (var xmlCount = Xml.Root("data"))
                        {
                            xmlCount.Add("sapid", this.xmlInput.SelectSingleValue("sapid"));
                            if (starter.institutionController.InstitutionCountBySapID(this.xmlUser, xmlCount, out Xml outResultXml) == 0)
                                clickboxServerTenantsCount += outResultXml.SelectSingleInt("count", 0).Value;
                        }
                    }
                    
                    if (clickboxServerTenantsCount == 0)
                    {
                        //no clickbox - select tarif
                        using (ChangeTarifForm frm = new ChangeTarifForm(this.xmlUser, Helper.ToInt(this.xmlInput.SelectSingleValue("contractico"), 0) ?? 0, -1, false, formType))
                        {
                            frm.Wait = true;
                            frm.SapID = this.xmlInput.SelectSingleValue("sapid");
                            frm.Wait = false;
                            frm.IsSignatureRequired = false;
                            if (frm.Tarif == -1 && frm.ShowDialog() != DialogResult.OK)
                            {
                                Logger.Result(new LoggerParams("ChangeTarifForm", false));
                                LastException = new ArgumentException("Nebyla vybrána úroveň služby.");
                                return false;
                            }
                            // Either the tarif already known to the dialog or the one the user
                            // picked.
                            tarif = frm.Tarif;
                        }
                    }
                    else
                    {
                        //institution in ClickBox - get tarif
                        using (ContractService contractService = new ContractService(this.xmlUser, null))
                        {
                            // Collects every ico element under the input root and checks the tarif
                            // for all of them together with sapid.
                            List<string> icoList = new List<string>();
                            foreach (XmlElement icoNode in this.xmlInput.DocumentElement.SelectNodes("ico"))
                                icoList.Add(icoNode.InnerText);
                            tarif = contractService.TarifCheckForIco(this.xmlInput.SelectSingleValue("sapid"), icoList.ToArray());
                        }
                    }

                }

                // Fills registrationDataList; on failure it may already have shown an error panel
                // or closed the parent form.
                if (!GetInstitutionDetail(mode))
                {
                    Logger.Result(new LoggerParams("GetInstitutionDetail", false));
                    LastException = new ArgumentException("Požadovaný komunikační účet nebyl na VALVIVEX CLICKBOX nalezen.");
                    return false;
                }

                if (registrationDataList.Count == 0)
                {
                    Logger.Result(new LoggerParams("registrationDataList.Count", 0));
                    LastException = new ArgumentException("Požadovaný komunikační účet nebyl na VALVIVEX CLICKBOX nalezen.");
                    return false;
                }

                // Entry 0 becomes the shared static contract for every instance.
                Contract = registrationDataList[0];
                // A tarif chosen or looked up here overrides the loaded one and is marked as not
                // verified.
                if (tarif != null)  //if tarif has been selected
                {
                    Contract.Tarif = tarif.GetValueOrDefault();
                    Contract.TarifVerified = false;
                }

                institutionDetail.DataBinding();
                // Checking is switched off before SetTarif, so setting the initial tarif does not
                // count as a user change.
                tarifDetail.TarifChecking = false;

                tarifDetail.SetTarif(Contract.Tarif);

                customerDetail.DataBinding();
                doctorDetail.DataBinding();
            }
            catch (Exception exc)
            {
                // Any exception turns the whole initialisation into a false result.
                res = false;
                logger.Logger.Exception(exc, false);
                LastException = exc;
            }
            Logger.Result(new LoggerParams("res", res));
            return res;
        }

        /// <summary>
        /// Releases this form's state; the designer's Dispose(bool) further below is a separate
        /// method. Contract is the shared static object, so disposing it affects every instance.
        /// </summary>
        public void Dispose()
        {
            if (!DesignMode)
            {
                contractFetch.OnProgressMessageChange -= ContractFetch_OnProgressMessageChange;
                contractFetch.OnFetchListDownloaded -= ContractFetch_OnFetchListDownloaded;
            }

            xmlUser.RemoveAll();
            xmlUser = null;

            if (Starter != null)
                Starter = null;

            Contract?.Dispose();
            registrationDataList.Clear();
            registrationDataList = null;
        }

        #region GUI
        /// <summary>
        /// Result returned by ToString. The error and success paths set it, and so does
        /// SetResultXml.
        /// </summary>
        private string resultXml { get; set; }
        public void SetResultXml(string resultXml)
        {
            this.resultXml = resultXml;
        }

        /// <summary>
        /// An empty result becomes an empty result element, so a caller always gets well-formed
        /// XML.
        /// </summary>
        public new string ToString()
        {
            if (string.IsNullOrEmpty(resultXml))
                return "<result></result>";
            return resultXml;
        }

        /// <summary>
        /// Each check below returns early and leaves the form editable: network, live services,
        /// mandatory fields plus a chosen tarif, panel validation, then the length of the
        /// institution name. Only after all of them pass is the OK button disabled and the send
        /// started.
        /// </summary>
        private void OnClick_Registruj(object sender, EventArgs e)
        {
            logger.Logger.Method();
            // Logs the contract's saved XML before any check runs.
            logger.Logger.Info(Contract.Save(true)?.OuterXml);

            if (!InternetUtils.IsNetworkAvailable())
            {
                MessageBox.Show(Localization.GetResource("RegistrFormControl.ComputerIsNotConnected"), Localization.GetResource("Dialog.Caption.Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                logger.Logger.ResultAndTrace(new LoggerParams("NotConnected", "Computer is not connected to LAN."));
                return;
            }

            string error;
            string warning;
            if (!AliveServers.AllServices(out warning, true))
                return;

            // A missing tarif is added as one more bullet. With error "• Name\r\n" the result is
            // "• Name\r\n• <tarif caption>\r\n"; with no other error it is the bullet alone,
            // without a newline.
            if (!ValidationHelper.MandatoryValidation(this, out error) || DataContract.TarifEnum == TarifEnum.None)
            {
                if (DataContract.TarifEnum == TarifEnum.None)
                {
                    if (!Helper.IsNullOrEmpty(error))
                        error += "• " + Localization.GetResource("RegistrFormControl.lblTarifInfoCaption") + Environment.NewLine;
                    else
                        error = "• " + Localization.GetResource("RegistrFormControl.lblTarifInfoCaption");
                }
                MessageBox.Show(Localization.GetResource("Dialog.MandatoryError", error), Localization.GetResource("Dialog.Caption.Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                logger.Logger.Result(new LoggerParams("Validation", "MandatoryValidation"));
                return;
            }

            if (!customerDetail.IsValidation() || !institutionDetail.IsValidation())
            {
                MessageBox.Show(Localization.GetResource("Dialog.Validation.Mistake"), Localization.GetResource("Dialog.Caption.Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                logger.Logger.Result(new LoggerParams("Validation", "ValidateContent"));
                return;
            }

            if (!DataContract.TestLengthInstitutonName(true))
            {
                logger.Logger.Result(new LoggerParams("Validation", "TestLengthInstitutonName"));
                return;
            }

            // Starting value only; CreateNewContract replaces it through its out parameter.
            string xmlOutput = Xml.Root("result").ToString();

            // Stays disabled until ShowRegistrationForm re-enables it according to the agreement
            // checkbox.
            btnOK.Enabled = false;
            if (FormMode == FormMode.ADD)
            {
                // Marked closed while sending; ShowRegistrationForm reopens it when the user goes
                // back.
                customerDetail.IsRegisterProcessOpen = false;
                ShowProgressCustom progresStateMachine = new ShowProgressCustom("ProgressForm.About", new object [] { (FormMode == FormMode.ADD ? Localization.GetResource("Part.Zalozeni") : Localization.GetResource("Part.Ulozeni")) });
                DialogControl = progresStateMachine;

                logger.Logger.Info(new LoggerParams("FormMode", "ADD"));

                try
                {
                    ProgressBarMessage(Localization.GetResource("RegistrationProcess.Init"));
                    // A null return sends the institution at once. Otherwise nothing more happens
                    // here, and the following steps depend on contractFetch's events.
                    if (contractFetch.CreateNewContract(DataContract, out xmlOutput) == null)
                    {
                        logger.Logger.Info(new LoggerParams("SendInstitutionToClickBox()", xmlOutput));
                        SendInstitutionToClickBox_OnStarted(0, xmlOutput);
                    }
                }
                catch (Exception exc)
                {
                    LastException = exc;
                    logger.Logger.Exception(exc);
                    // The error panel offers close and back, where back returns to the form
                    // through ShowRegistrationForm.
                    using (ExceptionWriter exceptionWriter = new ExceptionWriter(exc))
                        ShowErrorControl(exc, exceptionWriter.ToString(), OnClick_btnClose, ShowRegistrationForm);
                }
            }
            else
            {
                logger.Logger.Info(new LoggerParams("SendInstitutionToClickBox()", xmlOutput));
                // EDIT creates no contract and goes straight to sending the institution.
                SendInstitutionToClickBox_OnStarted(0, xmlOutput); //begin for OTHER
            }
            logger.Logger.Result();
        }
        #endregion

        #region Events
        /// <summary>
        /// Handles contractFetch's PDF-sign step. Result 0 stores the contract document from the
        /// response, checks the NCC service, shows progress and sends the signed contract. Result
        /// 509 returns to the form. Any other result shows the response as an error with close and
        /// back.
        /// </summary>
        private void SendContractToNcc_OnStarted(object sender, PdfSignArgs e)
        {
            logger.Logger.Method();

            if (e.Result == 0)
            {
                using (Xml xml = new Xml(e.XmlOutput))
                {
                    contractFetch.contractDocument = xml.SelectSingleValue("smlouva");
                }

                // When the NCC service does not respond, its error text is shown instead of
                // sending.
                if (AliveServers.NccService(out string error, false))
                {
                    DialogControl = new ShowProgressCustom("ProgressForm.About", new object[] { Localization.GetResource("Part.Zalozeni") });
                    string certificate = contractFetch.PushContractSignature(e.Certificate);
                    contractFetch.SendToNcc(certificate);
                }
                else
                    ShowErrorControl(null, error, OnClick_btnClose, ShowRegistrationForm);
            }
            else if (e.Result == 509)
            {
                customerDetail.IsRegisterProcessOpen = true;
                ShowRegistrationForm(sender, EventArgs.Empty);
            }
            else
                ShowErrorControl(null, e.XmlOutput, OnClick_btnClose, ShowRegistrationForm);
            logger.Logger.ResultAndTrace(new LoggerParams("res", e.Result));
        }

        /// <summary>
        /// Acts only on res 0; any other value returns without changing the view. The institution
        /// is serialised from the shared Contract and sent asynchronously, and the answer comes
        /// back in SendInstitutionToClickBox_OnFinished.
        /// </summary>
        private void SendInstitutionToClickBox_OnStarted(int res, string xmlOutput)
        {
            logger.Logger.Info(new LoggerParams("SendInstitutionToClickBox", res));
            if (res == 0)
            {
                try
                {
                    Xml xmlInstitution = new Xml(Contract.Save(false));
                    institutionService = new InstitutionSendAsyncWrapper(this, xmlUser, xmlInstitution, FormMode);
                    institutionService.OnFinished += SendInstitutionToClickBox_OnFinished;
                    institutionService.SendToClickboxAsync();
                }
                catch (Exception exc)
                {
                    LastException = exc;
                    logger.Logger.Exception(exc, false);
                    using (ExceptionWriter exceptionWriter = new ExceptionWriter(exc))
                        ShowErrorControl(exc, exceptionWriter.ToString(), OnClick_btnClose, ShowRegistrationForm);
                }
            }
        }

        /// <summary>
        /// Works through the server answer in a fixed order: store identifiers and push the tarif
        /// (ADD only), then the response's exception, then a failed ADD, then a tarif error. Only
        /// when none of these apply does it build the result, save it to a temp file and show the
        /// success panel. Every branch sets IsEdited to false.
        /// </summary>
        private void SendInstitutionToNcc_OnStarted(int res, Xml xmlOutput)
        {
            logger.Logger.MethodAndTrace();
            using (RegisterInstitutionResponse registerInstitutionResponse = new RegisterInstitutionResponse(res, xmlOutput))
            {   
                // The answer of a failed tarif push, or the error of storing the identifiers.
                Xml tarifError = null;
                try
                {
                    // LifeUID and LifeKey are stored before checking the response. The tarif is
                    // then pushed to the server in ADD mode even if the response later reports an
                    // error; a failure of either is reported after the response's own errors.
                    if (FormMode == FormMode.ADD)
                    {
                        //Store lifeUID and lifeKey
                        Contract.LifeUID = registerInstitutionResponse.LifeUID;
                        Contract.LifeKey = registerInstitutionResponse.LifeKey;

                        //Store tarif
                        Xml tarifXml = new Xml(Contract.BuildNccTarifInfoXml(false).Root.ToString());
                        using (ContractService contractService = new ContractService(xmlUser, tarifXml))
                        {
                            // A non-zero TarifChange result keeps the server's answer as the tarif
                            // error.
                            if (contractService.TarifChange() != 0)
                                tarifError = contractService.ResponseXml;
                        }
                    }
                }
                catch (Exception exc)
                {
                    LastException = exc;
                    // An exception is turned into error XML so it goes through the same tarifError
                    // branch as a server refusal.
                    tarifError = ExceptionWriter.ToXml(exc);
                }

                if (registerInstitutionResponse.IsException)
                {
                    try
                    {
                        EventHandler errorControlBackClickHandler = null;
                        // For status 508 and 510 the back handler stays null, so ShowErrorControl
                        // hides the back button and the user can only close. Every other status
                        // can return to the form.
                        switch (res)
                        {
                            case 508:
                            case 510:
                                break;
                            default:
                                errorControlBackClickHandler = ShowRegistrationForm;
                                break;
                        }


                        var ctrl = ShowErrorControl(null, registerInstitutionResponse.xmlResponse.ToString(), OnClick_btnClose, errorControlBackClickHandler);
                        // The error XML is built against the panel just shown, and the result is
                        // read from the response only afterwards.
                        registerInstitutionResponse.GenerateErrorXml(ctrl);

                        resultXml = registerInstitutionResponse.xmlResponse.ToString();
                    }
                    catch (Exception exc)
                    {
                        LastException = exc;
                        logger.Logger.Exception(exc, false);
                    }

                    // Lets the close button close the parent form.
                    IsEdited = false;
                    logger.Logger.ResultAndTrace();
                    return;
                }
                
                // An ADD that was not successful but reported no exception shows close only and
                // saves an error report for the contract.
                if (FormMode == FormMode.ADD && !registerInstitutionResponse.IsSuccess)
                {
                    try
                    {
                        ShowErrorControl(null, registerInstitutionResponse.xmlResponse.ToString(), OnClick_btnClose, null);
                        registerInstitutionResponse.SaveErrorReport(DataContract);
                        resultXml = registerInstitutionResponse.xmlResponse.ToString();
                    }
                    catch (Exception exc)
                    {
                        LastException = exc;
                        logger.Logger.Exception(exc, false);
                    }

                    IsEdited = false;
                    logger.Logger.ResultAndTrace();
                    return;
                }

                // A registration whose tarif was not stored on the server is no success: the
                // failure is shown with close only and becomes the result.
                if (tarifError != null)
                {
                    ShowErrorControl(null, tarifError.ToString(), OnClick_btnClose, null);
                    resultXml = tarifError.ToString();
                    IsEdited = false;
                    logger.Logger.ResultAndTrace();
                    return;
                }

                #region ToResultXml
                if (FormMode == FormMode.ADD)
                {
                    DataContract.LifeUID = registerInstitutionResponse.LifeUID;
                    DataContract.LifeKey = registerInstitutionResponse.LifeKey;
                }

                try
                {
                    // The contract document is set only when the PDF-sign step ran, so it can be
                    // empty here.
                    registerInstitutionResponse.AddToResult("fileSmlouva", contractFetch.contractDocument);

                    registerInstitutionResponse.AddRegistrationData(DataContract);

                    //register info
                    resultXml = registerInstitutionResponse.xmlResponse.ToString();

                    //temp/institutionRegister_{ICO}_{LifeUID}.xml
                    registerInstitutionResponse.Save(Path.GetTempPath() + "\\InstitutionRegister_" + Contract.Ico + "_" + Contract.LifeUID + ".xml");
                }
                catch (Exception exc)
                {
                    LastException = exc;
                    logger.Logger.Exception(exc, false);
                }
                #endregion

                // EDIT always reports a modification. ADD reports creation with or without a
                // contract, depending on whether contractFetch still needs a contract for the ico.
                string successMessageID = "SuccessForm.SuccessModify";
                if (FormMode == FormMode.ADD)
                {
                    successMessageID = contractFetch.IsNeedContract(DataContract.Ico, FormMode.ADD)
                        ? "SuccessForm.SuccessCreateWithContract"
                        : "SuccessForm.SuccessCreate";
                }

                // Inside Helper.SafeCall the success panel becomes the overlay and its close
                // button is wired. The save-attachments button is shown only when a contract
                // document exists, and that document is added to the download list.
                Helper.SafeCall(this, (MethodInvoker)delegate
                {
                    DialogControl = new RegistrationSuccessControl(successMessageID);

                    if (DialogControl as RegistrationSuccessControl is RegistrationSuccessControl pnlSuccess)
                    {
                        pnlSuccess.btnClose.Click += OnClick_btnClose;

                        if (!string.IsNullOrEmpty(contractFetch.contractDocument))
                        {
                            pnlSuccess.btnSaveAttachments.Visible = true;
                            pnlSuccess.btnSaveAttachments.Click += OnClick_btnSaveAttachments;
                            pnlSuccess.fileForDownload.Add(contractFetch.contractDocument);
                        }

                        IsEdited = false;
                    }
                });
            }
            logger.Logger.ResultAndTrace();
        }

        /// <summary>
        /// An exception stores the answer as the result and shows it with close only. Otherwise the
        /// status code and answer go to SendInstitutionToNcc_OnStarted.
        /// </summary>
        private void SendInstitutionToClickBox_OnFinished(object sender, FinishedAsyncEventArgs e)
        {
            logger.Logger.MethodAndTrace();
            if (e.IsException)
            {
                resultXml = e.XmlOutput.ToString();
                ShowErrorControl(null, e.XmlOutput.ToString(), OnClick_btnClose, null);
            }
            else
            {
                SendInstitutionToNcc_OnStarted(e.StatusCode, e.XmlOutput);
            }
            logger.Logger.ResultAndTrace();
        }

        /// <summary>
        /// Handles contractFetch's OnFinished. An exception shows the answer with close only.
        /// Otherwise the status code goes to SendInstitutionToClickBox_OnStarted, which does
        /// nothing when the code is not 0.
        /// </summary>
        private void SendContractToNcc_OnFinished(object sender, FinishedAsyncEventArgs e)
        {
            logger.Logger.MethodAndTrace();
            if (e.IsException)
            {
                resultXml = e.XmlOutput.ToString();
                ShowErrorControl(null, e.XmlOutput.ToString(), OnClick_btnClose, null);
            }
            else
            {
                SendInstitutionToClickBox_OnStarted(e.StatusCode, XmlOutput);
            }
            logger.Logger.ResultAndTrace();
        }

        /// <summary>
        /// Updates the text only while the overlay is a progress panel; in any other state the
        /// message is dropped.
        /// </summary>
        private void ProgressBarMessage(string message)
        {
            if (_dialogControl is ShowProgressCustom pnlProgress)
            {
                Helper.SafeCall(this, (MethodInvoker)delegate
                {
                    pnlProgress.ShowProgressAbout = message;
                    pnlProgress.Refresh();
                });
            }
        }

        private void ContractFetch_OnProgressMessageChange(object sender, MessageEventArgs e)
        {
            ProgressBarMessage(e.Message);
        }

        /// <summary>
        /// A count above 0 gives the "without contract" button text and hides the seat fields. A
        /// count of 0 shows those fields in ADD mode and gives the "with contract" text; for
        /// example, a count of 2 hides the fields.
        /// </summary>
        private void ContractFetch_OnFetchListDownloaded(object sender, EventContractFetchDownload e)
        {
            logger.Logger.MethodAndTrace();
            Helper.SafeCall(this, (MethodInvoker)delegate
            {
                customerDetail.IsSidloVisible = e.Count == 0 && FormMode == FormMode.ADD;
                btnOK.Text = (e.Count > 0) ? Localization.GetResource("RegistrFormControl.btnOK.withoutContract") : Localization.GetResource("RegistrFormControl.btnOK.withContract");
            });
            logger.Logger.ResultAndTrace();
        }

        #endregion

        /// <summary>
        /// Malformed XML is logged and ignored; any other exception is logged and rethrown to the
        /// caller.
        /// </summary>
        public void AddedDoctorFromXml(string extendedSourceXml)
        {
            try
            {
                DataContract.AddedDoctor(extendedSourceXml);
            }
            catch (XmlException exc)
            {
                logger.Logger.Exception(exc, false);
            }
            catch (Exception exc)
            {
                logger.Logger.Exception(exc, false);
                throw;
            }
        }

        /// <summary>
        /// Loads the XML into the shared contract. Returns 0 on success, -2 for an XmlException and
        /// -3 for any other exception. In standalone mode the SAP caption and field are shown only
        /// when a corporate SAP id exists, MNET is enabled and the number fields are hidden.
        /// </summary>
        public int FromXml(string sourceXml)
        {
            int res = 0;
            try
            {
                using (Xml xml = new Xml(sourceXml))
                {
                    Contract.Load(xml, false);
                    institutionDetail.IsInternalAccount = DataContract.TestAccount;
                    
                    if (formType == FormType.STANDALLONE)
                    {
                        customerDetail.SAP.Visible = !Helper.IsNullOrEmpty(DataContract.CorporateSapId);
                        customerDetail.SAP.Text = DataContract.CorporateSapId;
                        institutionDetail.MNET.Enabled = true;
                        customerDetail.SAPCaption.Visible = !Helper.IsNullOrEmpty(DataContract.CorporateSapId);
                        customerDetail.lblValvivexNumber.Visible = false;
                        customerDetail.teValvivexNumber.Visible = false;
                    }
                }
            }
            catch (XmlException)
            {
                res = -2;
            }
            catch (Exception)
            {
                res = -3;
            }

            return res;
        }

        /// <summary>
        /// With no uid or key in the input, an empty Institution is added. ADD adds one that
        /// carries only the ids, and EDIT fetches the detail through Starter. An unregistered or
        /// unactivated account shows the activation warning, closes the parent form and returns
        /// false. Exceptions show an error panel with close only and return false.
        /// </summary>
        public bool GetInstitutionDetail(FormMode mode)
        {
            XmlOutput = "";
            try
            {
                // A missing element gives null through ?., which then takes the empty-Institution
                // branch.
                string lifeUID = xmlInput.DocumentElement.SelectSingleNode("vxinstitutionuid")?.InnerText;
                string lifeKey = xmlInput.DocumentElement.SelectSingleNode("institutionkey")?.InnerText;

                if (string.IsNullOrEmpty(lifeUID) || string.IsNullOrEmpty(lifeKey))
                {
                    registrationDataList.Add(new Institution());
                    return true;
                }

                if (mode == FormMode.ADD)
                {
                    registrationDataList.Add(new Institution() { LifeUID = lifeUID, LifeKey = lifeKey });
                    return true;
                }

                string resDetailStr; 
                Institution institution;

                using (XmlSimpleBuilder comInputDetailXml = new XmlSimpleBuilder("data", ""))
                {
                    comInputDetailXml.Add("vxinstitutionuid", lifeUID);
                    comInputDetailXml.Add("institutionkey", lifeKey);

                    // Any non-zero return is a failure, and the raw response is kept in XmlOutput.
                    if (Starter.InstitutionDetailAccountStr(xmlUser.DocumentElement.OuterXml, comInputDetailXml.ToString(), out resDetailStr, out institution) != 0)
                    {
                        XmlOutput = resDetailStr;
                        return false;
                    }
                }

                if (institution != null)
                {
                    institution.LifeUID = lifeUID;
                    institution.LifeKey = lifeKey;

                    if (institution.ClickboxRegistered == false)
                    {
                        using (ActivateWarningHelper activation = new ActivateWarningHelper(institution, Starter, xmlUser.ToString()))
                        {
                            activation.Show();
                            LastException = new UserException("Komunikační účet není registrovaný v VALVIVEX CLICKBOX.");
                            XmlOutput = activation.xmlOutput("Institution isn't registered.");
                        }
                        IsEdited = false;
                        ParentForm.Close();
                        return false;
                    }
                    else if (institution.Status.clickboxActivated == false)
                    {
                        using (ActivateWarningHelper activation = new ActivateWarningHelper(institution, Starter, xmlUser.ToString()))
                        {
                            activation.Show();
                            LastException = new UserException("Komunikační účet nemá dokončenou registraci v VALVIVEX CLICKBOX.");
                            XmlOutput = activation.xmlOutput($"Institution '{institution.OrganizationName}' isn't activated.");
                        }
                        IsEdited = false;
                        ParentForm.Close();
                        return false;
                    }
                }


                registrationDataList.Add(institution ?? new Institution());

                // The number and SAP fields stay editable only for a saved account (LifeUID set)
                // that has no value yet. For example, LifeUID "u1" with an empty ValvivexNumber
                // enables the number field; once ValvivexNumber is "N", it is disabled.
                customerDetail.teValvivexNumber.Enabled = !string.IsNullOrEmpty(institution.LifeUID) && string.IsNullOrEmpty(institution.ValvivexNumber);
                customerDetail.SAP.Enabled = !string.IsNullOrEmpty(institution.LifeUID) && string.IsNullOrEmpty(institution.CorporateSapId);
                tarifDetail?.Refresh();
                return true;

            }
            catch (Exception exc)
            {
                logger.Logger.Exception(exc, false);
                using (ExceptionWriter exceptionWriter = new ExceptionWriter(exc))
                    ShowErrorControl(exc, exceptionWriter.ToString(), OnClick_btnClose, null);
                return false;
            }
        }

        /// <summary>
        /// Keeps the shown error message as the result before closing.
        /// </summary>
        private void OnClick_CloseButtonWithError(object sender, EventArgs e)
        {
            if (DialogControl as RegistrationErrorControl is RegistrationErrorControl pnlError)
                resultXml = pnlError.errorMessage.OuterXml;
            OnClick_btnClose(sender, e);
        }

        private void OnClick_btnSaveAttachments(object sender, EventArgs e)
        {
            if (DialogControl as RegistrationSuccessControl is RegistrationSuccessControl pnlSuccess)
            {
                pnlSuccess.btnSaveAttachmentsClick();
            }
        }

        /// <summary>
        /// While IsEdited is true the click does nothing, so the form cannot be closed from an
        /// overlay before a send has finished.
        /// </summary>
        private void OnClick_btnClose(object sender, EventArgs e)
        {
            if (!this.IsEdited)
                this.ParentForm.Close();
        }

        /// <summary>
        /// Back handler for error panels. It removes the overlay, makes the form editable again,
        /// and enables OK only when the agreement is checked.
        /// </summary>
        private void ShowRegistrationForm(object sender, EventArgs e)
        {
            customerDetail.IsRegisterProcessOpen = true;
            DialogControl = null;
            IsEdited = true;
            btnOK.Enabled = checkAgreement.IsChecked;
            logger.Logger.Result();
        }

        /// <summary>
        /// Acts only in ADD mode: it rebuilds the name and marks the tarif unsaved. A real ICO
        /// change rechecks the tarif, with the combo's current text, only when an earlier ICO was
        /// recorded. For example, null → "111" only records it, and "111" → "222" starts the check.
        /// </summary>
        private void OnChanged_CustomerDetailIco(object sender, EventIcoChanged e)
        {
            if (FormMode == FormMode.ADD)
            {
                institutionDetail?.BuildOfLifeName();
                tarifDetail.IsSaved = false;

                if (InitialIco != e.ICO)
                {
                    if (InitialIco != null)
                    {
                        tarifDetail.TarifChecking = true;
                        tarifDetail.TarifCheckByIco(Contract.TenantSapId, new string[] { customerDetail.cbIco.Text });
                    }
                    
                    tarifDetail.Refresh();
                    InitialIco = e.ICO;
                    institutionDetail.PracovisteGenerated = false;
                }
            }
        }

        private void OnAgreementChanged(object sender, EventArgs e)
        {
            // OK follows the agreement checkbox; BackgroundAlive_TestBackgroundFinished decides
            // separately whether it is visible.
            btnOK.Enabled = checkAgreement.IsChecked;
        }

        /// <summary>
        /// Only the part before '?' is logged, which keeps the query string with the token out of
        /// the log. An empty Tag falls back to the unformatted constant, and UseShellExecute opens
        /// the URL with the system's default handler.
        /// </summary>
        private void OnClick_btnHelp(object sender, EventArgs e)
        {
            string url = btnHelp.Tag?.ToString();
            logger.Logger.Info("HelpButton.Click", new LoggerParams("url", url?.Split('?')[0]));
            if (Helper.IsNullOrEmpty(url))
                url = valvivexSvetUrl;

            ProcessStartInfo sInfo = new ProcessStartInfo { FileName = url, UseShellExecute = true };
            Process.Start(sInfo);
        }

        /// <summary>
        /// Builds the panel from the exception, from parsed error XML, or empty when both are
        /// missing. A null handler hides its button. The panel becomes the overlay and IsEdited
        /// turns false. A failure while building it is only logged, so the returned value can be
        /// null.
        /// </summary>
        private RegistrationErrorControl ShowErrorControl(Exception exc, string xmlError, EventHandler buttonOKClickHandler, EventHandler buttonCancelClickHandler)
        {
            RegistrationErrorControl errorControl = null;
            try
            {
                Helper.SafeCall(this, (MethodInvoker)delegate
                {
                    errorControl = exc != null ? new RegistrationErrorControl(exc, xmlError)
                        : !Helper.IsNullOrEmpty(xmlError) ? new RegistrationErrorControl(new Xml(xmlError))
                        : new RegistrationErrorControl();

                    if (buttonOKClickHandler != null)
                        errorControl.ButtonOkClick += buttonOKClickHandler;
                    else
                        errorControl.IsButtonOkVisable = false;

                    if (buttonCancelClickHandler != null)
                        errorControl.ButtonCancelClick += buttonCancelClickHandler;
                    else
                        errorControl.IsButtonCancelVisable = false;

                    DialogControl = errorControl;
                    errorControl.Refresh();
                    IsEdited = false;
                });
            }
            catch (Exception innerException)
            {
                logger.Logger.Exception(innerException);
            }
            return errorControl;
        }

        #region Designer
        private IContainer components;
        public DoctorDetailControl doctorDetail;
        public InstitutionDetailControl institutionDetail;
        private GradientPanel pnlButtons;
        private GradientPanel pnlForm;
        private GradientPanel pnlTarifInfo;
        private Panel pnlTop;
        private Label lblOrganizaceCaption;
        private Button btnCancel;
        private Button btnOK;
        private Button btnHelp;
        public CorparateDetailControl customerDetail;
        private Label lblVersion;
        private CheckAgreementControl checkAgreement;
        private Label lbl_NoServers;
        public TarifInfoControl tarifDetail;

        /// <summary>
        /// Designer cleanup of the components container, separate from the parameterless Dispose
        /// above.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Controls added later dock first: pnlTop (37 high) sits at 0, customerDetail (143) at 37,
        /// institutionDetail (321) at 180, and doctorDetail fills 501 to 885 above the 116-high
        /// button bar. btnOK starts hidden and disabled until the server check and the agreement
        /// allow it.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlForm = new GradientPanel();
            this.doctorDetail = new DoctorDetailControl();
            this.institutionDetail = new InstitutionDetailControl();
            this.customerDetail = new CorparateDetailControl();
            this.pnlButtons = new GradientPanel();
            this.lbl_NoServers = new Label();
            this.checkAgreement = new CheckAgreementControl();
            this.lblVersion = new Label();
            this.btnHelp = new Button();
            this.btnCancel = new Button();
            this.btnOK = new Button();
            this.pnlTop = new Panel();
            this.pnlTarifInfo = new GradientPanel();
            this.tarifDetail = new TarifInfoControl();
            this.lblOrganizaceCaption = new Label();
            this.pnlForm.SuspendLayout();
            this.pnlButtons.SuspendLayout();
            this.pnlTop.SuspendLayout();
            this.pnlTarifInfo.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlForm
            // 
            this.pnlForm.Angle = 0F;
            this.pnlForm.Controls.Add(this.doctorDetail);
            this.pnlForm.Controls.Add(this.institutionDetail);
            this.pnlForm.Controls.Add(this.customerDetail);
            this.pnlForm.Controls.Add(this.pnlButtons);
            this.pnlForm.Controls.Add(this.pnlTop);
            this.pnlForm.Dock = DockStyle.Fill;
            this.pnlForm.FromColor = Color.White;
            this.pnlForm.Location = new Point(0, 0);
            this.pnlForm.Margin = new Padding(4);
            this.pnlForm.Name = "pnlForm";
            this.pnlForm.Size = new Size(1116, 1001);
            this.pnlForm.TabIndex = 68;
            // 
            // doctorDetail
            // 
            this.doctorDetail.BackColor = Color.FromArgb(224, 224, 224);
            this.doctorDetail.btnCancel = null;
            this.doctorDetail.Contract = null;
            this.doctorDetail.Dock = DockStyle.Fill;
            this.doctorDetail.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            this.doctorDetail.formType = FormType.AIS;
            this.doctorDetail.Location = new Point(0, 501);
            this.doctorDetail.Margin = new Padding(5, 4, 5, 4);
            this.doctorDetail.Name = "doctorDetail";
            this.doctorDetail.Size = new Size(1116, 384);
            this.doctorDetail.TabIndex = 2;
            // 
            // institutionDetail
            // 
            this.institutionDetail.btnCancel = null;
            this.institutionDetail.Contract = null;
            this.institutionDetail.Dock = DockStyle.Top;
            this.institutionDetail.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            this.institutionDetail.IsInternalAccount = false;
            this.institutionDetail.Location = new Point(0, 180);
            this.institutionDetail.Margin = new Padding(33, 0, 0, 0);
            this.institutionDetail.Name = "institutionDetail";
            this.institutionDetail.Size = new Size(1116, 321);
            this.institutionDetail.TabIndex = 1;
            this.institutionDetail.xmlUser = null;
            // 
            // customerDetail
            // 
            this.customerDetail.BackColor = Color.FromArgb(224, 224, 224);
            this.customerDetail.Dock = DockStyle.Top;
            this.customerDetail.formData = null;
            this.customerDetail.Location = new Point(0, 37);
            this.customerDetail.Margin = new Padding(5);
            this.customerDetail.Name = "customerDetail";
            this.customerDetail.Size = new Size(1116, 143);
            this.customerDetail.TabIndex = 0;
            // 
            // pnlButtons
            // 
            this.pnlButtons.Angle = 0F;
            this.pnlButtons.BackColor = Color.FromArgb(224, 224, 224);
            this.pnlButtons.Controls.Add(this.lbl_NoServers);
            this.pnlButtons.Controls.Add(this.checkAgreement);
            this.pnlButtons.Controls.Add(this.lblVersion);
            this.pnlButtons.Controls.Add(this.btnHelp);
            this.pnlButtons.Controls.Add(this.btnCancel);
            this.pnlButtons.Controls.Add(this.btnOK);
            this.pnlButtons.Dock = DockStyle.Bottom;
            this.pnlButtons.FromColor = Color.White;
            this.pnlButtons.Location = new Point(0, 885);
            this.pnlButtons.Margin = new Padding(4);
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Size = new Size(1116, 116);
            this.pnlButtons.TabIndex = 4;
            // 
            // lbl_NoServers
            // 
            this.lbl_NoServers.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            this.lbl_NoServers.ForeColor = SystemColors.ControlText;
            this.lbl_NoServers.Location = new Point(291, 60);
            this.lbl_NoServers.Name = "lbl_NoServers";
            this.lbl_NoServers.Size = new Size(540, 23);
            this.lbl_NoServers.TabIndex = 70;
            this.lbl_NoServers.Tag = "";
            this.lbl_NoServers.Text = "label1";
            this.lbl_NoServers.TextAlign = ContentAlignment.MiddleCenter;
            this.lbl_NoServers.Visible = false;
            // 
            // checkAgreement
            // 
            this.checkAgreement.BackColor = Color.Transparent;
            this.checkAgreement.Dock = DockStyle.Top;
            this.checkAgreement.Location = new Point(0, 0);
            this.checkAgreement.Margin = new Padding(5);
            this.checkAgreement.Name = "checkAgreement";
            this.checkAgreement.Size = new Size(1116, 41);
            this.checkAgreement.TabIndex = 69;
            this.checkAgreement.WrapCertificateInfo = false;
            // 
            // lblVersion
            // 
            this.lblVersion.AutoSize = true;
            this.lblVersion.BackColor = Color.Transparent;
            this.lblVersion.ForeColor = Color.Gray;
            this.lblVersion.Location = new Point(985, 96);
            this.lblVersion.Margin = new Padding(4, 0, 4, 0);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new Size(103, 16);
            this.lblVersion.TabIndex = 5;
            this.lblVersion.Tag = "0";
            this.lblVersion.Text = "Version: 1.0.0.91";
            // 
            // btnHelp
            // 
            this.btnHelp.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnHelp.Location = new Point(24, 52);
            this.btnHelp.Margin = new Padding(5);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new Size(252, 37);
            this.btnHelp.TabIndex = 3;
            this.btnHelp.Text = "Nápověda";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new EventHandler(this.OnClick_btnHelp);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnCancel.Location = new Point(855, 52);
            this.btnCancel.Margin = new Padding(5);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(232, 37);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Storno";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.btnOK.Enabled = false;
            this.btnOK.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            this.btnOK.ImageAlign = ContentAlignment.MiddleRight;
            this.btnOK.Location = new Point(285, 52);
            this.btnOK.Margin = new Padding(4);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(560, 37);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "Odeslat";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Visible = false;
            this.btnOK.Click += new EventHandler(this.OnClick_Registruj);
            // 
            // pnlTop
            // 
            this.pnlTop.Controls.Add(this.pnlTarifInfo);
            this.pnlTop.Dock = DockStyle.Top;
            this.pnlTop.Location = new Point(0, 0);
            this.pnlTop.Margin = new Padding(4);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new Size(1116, 37);
            this.pnlTop.TabIndex = 67;
            // 
            // pnlTarifInfo
            // 
            this.pnlTarifInfo.Angle = 0F;
            this.pnlTarifInfo.BackColor = Color.FromArgb(224, 224, 224);
            this.pnlTarifInfo.Controls.Add(this.tarifDetail);
            this.pnlTarifInfo.Controls.Add(this.lblOrganizaceCaption);
            this.pnlTarifInfo.Dock = DockStyle.Right;
            this.pnlTarifInfo.FromColor = Color.White;
            this.pnlTarifInfo.Location = new Point(-1, 0);
            this.pnlTarifInfo.Margin = new Padding(4);
            this.pnlTarifInfo.Name = "pnlTarifInfo";
            this.pnlTarifInfo.Size = new Size(1117, 37);
            this.pnlTarifInfo.TabIndex = 80;
            // 
            // tarifDetail
            // 
            this.tarifDetail.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.tarifDetail.BackColor = Color.Transparent;
            this.tarifDetail.Contract = null;
            this.tarifDetail.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            this.tarifDetail.IsSaved = false;
            this.tarifDetail.IsServiceLogin = false;
            this.tarifDetail.Location = new Point(513, 0);
            this.tarifDetail.Margin = new Padding(5, 4, 5, 4);
            this.tarifDetail.Name = "tarifDetail";
            this.tarifDetail.Size = new Size(604, 34);
            this.tarifDetail.TabIndex = 83;
            this.tarifDetail.xmlUser = null;
            // 
            // lblOrganizaceCaption
            // 
            this.lblOrganizaceCaption.BackColor = Color.Transparent;
            this.lblOrganizaceCaption.Dock = DockStyle.Left;
            this.lblOrganizaceCaption.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            this.lblOrganizaceCaption.Location = new Point(0, 0);
            this.lblOrganizaceCaption.Margin = new Padding(4, 0, 4, 0);
            this.lblOrganizaceCaption.Name = "lblOrganizaceCaption";
            this.lblOrganizaceCaption.Padding = new Padding(11, 0, 0, 0);
            this.lblOrganizaceCaption.Size = new Size(460, 37);
            this.lblOrganizaceCaption.TabIndex = 80;
            this.lblOrganizaceCaption.Text = "Uživatel";
            this.lblOrganizaceCaption.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // RegistrFormControl
            // 
            this.AutoScaleDimensions = new SizeF(8F, 16F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.pnlForm);
            this.Margin = new Padding(4);
            this.Name = "RegistrFormControl";
            this.Size = new Size(1116, 1001);
            this.pnlForm.ResumeLayout(false);
            this.pnlButtons.ResumeLayout(false);
            this.pnlButtons.PerformLayout();
            this.pnlTop.ResumeLayout(false);
            this.pnlTarifInfo.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
