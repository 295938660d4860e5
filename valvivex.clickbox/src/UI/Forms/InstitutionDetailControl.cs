/*
 * Edits one Institution record through the boxes built in InitializeComponent. DataBinding ties
 * the boxes to the record's properties, and enter, leave and key handlers then strip, validate,
 * reformat and restyle single fields. The ICZ, ICP and ODB lists change only through a modal
 * ItemsEditForm or through ChangeIcpList and ChangeOdbList. The workplace name keeps a
 * 50-character budget, shown in lblDelka and flagged orange-red when
 * Contract.TestLengthInstitutonName fails. The account name arrives either from
 * GenerateEmailAsynch's callback or from SafeSetAccountName. Contract and xmlUser must be set
 * before binding or before any handler runs, because most members dereference them without checks.
 */
using valvivex.clickbox.logger;
using valvivex.clickbox.Services;
using valvivex.clickbox.Tools;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace valvivex.clickbox.UI.Forms
{
    public partial class InstitutionDetailControl : UserControl
    {
        /// <summary>
        /// DataContract
        /// </summary>
        public Institution Contract
        {
            // The record is not held in a field of this control; both accessors only forward to
            // RegistrFormControl.DataContract.
            get { return RegistrFormControl.DataContract; }
            set { RegistrFormControl.DataContract = value; }
        }

        /// <summary>
        /// Service pro vygenerovani nepouzite mailove adresy z login serveru
        /// </summary>
        private Services.InstitutionEmailGenerateService emailGenerate { get; set; }

        /// <summary>
        /// Its ToString() is the user document passed to InstitutionExists and to the email
        /// generation service, so it must be assigned before IsFreeEmailFromClickbox or
        /// GenerateEmailAsynch is called.
        /// </summary>
        public Tools.Xml xmlUser { get; set; }

        /// <summary>
        /// Email control pro funkcionalitu 
        /// </summary>
        public System.Windows.Forms.TextBox Email { get; set; }
        /// <summary>
        /// MNET control pro funkcionalitu
        /// </summary>
        public System.Windows.Forms.TextBox MNET { get; set; }
        /// <summary>
        /// ActountName control
        /// </summary>
        public System.Windows.Forms.TextBox AccountName { get; set; }

        /// <summary>
        /// The visibility of the red banner label is the flag itself. DataBinding also binds that
        /// Visible to the record's TestAccount, so the banner can change without this setter.
        /// </summary>
        public bool IsInternalAccount
        {
            get { return lblInternalAccount.Visible; }
            set { 
                lblInternalAccount.Visible = value;

                // Writes 1 or 0. With no record assigned, only the banner changes.
                if (Contract!=null) Contract.InternalAccount = value ? 1 : 0;
            }
        }

        /// <summary>
        /// Formular je v mode novy nebo edit
        /// </summary>
        public FormMode FormMode { get; set; }= FormMode.EDIT;
        /// <summary>
        /// Starts as a Button that is never placed on a form, so its Focused stays false and every
        /// leave check runs until a host assigns its own cancel button.
        /// </summary>
        public Button btnCancel { get; set; } = new Button();
        /// <summary>
        /// True pokud si uzivatel sam nezadal nazev pracoviste
        /// </summary>
        public bool PracovisteGenerated { get; set; }

        public InstitutionDetailControl()
        {
            // The designer fields are null until InitializeComponent runs, so the public aliases
            // below must be assigned after it.
            InitializeComponent();

            Email = teEmail;
            MNET = teMNET;
            AccountName = lblAccountName;

        }

        /// <summary>
        /// Databidning
        /// </summary>
        internal void DataBinding()
        {
            // Call once, after Contract is set. Adding a second binding for the same property of a
            // control throws, and a later Contract is not picked up by these bindings.
            teLifeName.DataBindings.Add("Text", this.Contract, "OrganizationName");
            tePracoviste.DataBindings.Add("Text", this.Contract, "Pracoviste");
            teUlice.DataBindings.Add("Text", this.Contract, "Street");
            teCPopisne.DataBindings.Add("Text", this.Contract, "CisloPopisne");
            teCOrientacni.DataBindings.Add("Text", this.Contract, "CisloOrientacni");

            tePSC.DataBindings.Add("Text", this.Contract, "Psc");
            teMesto.DataBindings.Add("Text", this.Contract, "City");

            teMNET.DataBindings.Add("Text", this.Contract, "Mnet");
            teMNET.DataBindings.Add("Enabled", this.Contract, "MnetEnabled");

            tePevna.DataBindings.Add("Text", this.Contract, "PhoneOffice");
            teMobil.DataBindings.Add("Text", this.Contract, "PhoneMobile");
            teEmail.DataBindings.Add("Text", this.Contract, "EmailContact");

            teICZ.DataBindings.Add("Text", this.Contract, "IczListAsString");
            teICP.DataBindings.Add("Text", this.Contract, "IcpListAsString");
            teODB.DataBindings.Add("Text", this.Contract, "OdbListAsString");

            lblAccountName.DataBindings.Add("Text", this.Contract, "EmailRegistr");
            lblInternalAccount.DataBindings.Add("Visible", this.Contract, "TestAccount");

        }

        /// <summary>
        /// Sestaveni nazvu pracoviste z nazvu zarizeni a pracoviste
        /// </summary>
        internal void BuildOfLifeName()
        {
            // With Zarizeni "A" and Pracoviste "B" the name becomes "A B". A null part formats as
            // empty, giving for example "A ".
            Contract.OrganizationName = string.Format("{0} {1}", Contract.Zarizeni, Contract.Pracoviste);
            teLifeName.Text = Contract.OrganizationName;
            // Runs the key handler directly with no key, to refresh the remaining-character
            // counter and the highlight.
            OnKeyUp_teLifeName(this, new KeyEventArgs(Keys.None));
        }

        /// <summary>
        /// Zjisti delku nazvu pracoviste a vypise 
        /// </summary>
        internal void CalculateLength()
        {
            // Only applies the error style and re-enables the box. It never restores the normal
            // look; OnKeyUp_teLifeName and OnLeave_teLifeName do that.
            if (!Contract.TestLengthInstitutonName(false))
            {
                teLifeName.Font = new Font(teLifeName.Font, FontStyle.Bold);
                teLifeName.BackColor = Color.OrangeRed;
                teLifeName.ForeColor = Color.White;
                teLifeName.Enabled = true;
            }
            // Remaining = 50 minus the record's name length. For example, a 42-character name
            // shows 8, and a name over 50 shows a negative number.
            lblDelka.Text = Localization.GetResource("RegistrFormControl.lblDelka", 50 - Contract.InstitutionNameLength());
        }

        /// <summary>
        /// Zvaliduje vyplnena data
        /// </summary>
        /// <returns>True pokud neni chyba</returns>
        internal bool IsValidation()
        {
              // Uses the non-short-circuit & so every check runs and marks its own field even
              // after an earlier one has failed. The account-name box is checked with the email
              // validator.
              return 
                ValidationHelper.ValidateCisloOrientacni(teCOrientacni, true) &
                ValidationHelper.ValidatePhoneNumber(tePevna, true) &
                ValidationHelper.ValidatePhoneNumber(teMobil, true) &
                ValidationHelper.ValidateEmail(lblAccountName, true) &
                ValidationHelper.ValidatePSC(tePSC, true) &
                TestLength(teICZ) &
                TestLength(teICP) &
                TestLength(teODB);
        }

        internal void SafeSetAccountName(string email)
        {
            // Writes the record and the box together through Helper.SafeCall, as the generator
            // callback does, then repaints.
            Helper.SafeCall(this, () => 
            {
                Contract.EmailRegistr = email;
                lblAccountName.Text = email;
                this.Refresh();
            });
        }

        internal bool IsFreeEmailFromClickbox()
        {
            Logger.MethodAndTrace();
            // The address is sent as "email" inside a "data" document together with the user
            // document. It counts as free only when the returned text contains "false".
            string serviceName = "";
            using (Tools.XmlSimpleBuilder xmlAtributeEmail = new Tools.XmlSimpleBuilder("data", ""))
            {
                xmlAtributeEmail.Add("email", this.lblAccountName.Text);
                ComStarter.Starter.InstitutionExists(this.xmlUser.ToString(), xmlAtributeEmail.ToString(), out serviceName);
            }

            Logger.ResultAndTrace();
            return serviceName.Contains("false");
        }

        internal void GenerateEmailAsynch()
        {
            Logger.Method();
            //generovani jeste nezobrazenych accountName
            emailGenerate = new InstitutionEmailGenerateService(this.xmlUser.ToString());
            // On a freshly created service the removal finds nothing, so the += is the one
            // subscription. Generated addresses come back through EmailGenerate_OnEmailGenerated.
            emailGenerate.OnEmailGenerated -= new EventHandler<Classes.EmailGeneratedArgs>(this.EmailGenerate_OnEmailGenerated);
            emailGenerate.OnEmailGenerated += new EventHandler<Classes.EmailGeneratedArgs>(this.EmailGenerate_OnEmailGenerated);
            emailGenerate.GenerateAsynch();
            Logger.Result();
        }

        internal void Unhide()
        {
            // Without a RegisterFormBase parent, including when the control is not yet on a form,
            // isServiceLogin stays false and nothing is shown.
            bool isServiceLogin = false;
            RegisterFormBase basePageWithServiceLogin = this.ParentForm as RegisterFormBase;
            if (basePageWithServiceLogin != null)
            {
                isServiceLogin = basePageWithServiceLogin.IsServiceLogin;
            }

            if (!isServiceLogin) return;

            lblAccountName.Visible = true;
            lblAccountName.Enabled = true;
            lblAccountNameCaption.Visible = true;
            lbl_AccountNameAsterisk.Visible = true;
            teMNET.Enabled = true;
        }
        #region COMMON_TEXT_EVENTS
        private void OnLeave_tePracoviste(object sender, EventArgs e)
        {
            // Clears the yellow hint and stores the workplace on every leave. The automatic name
            // is built only when FormMode is not EDIT, which is the default.
            teLifeName.BackColor = System.Drawing.SystemColors.Window;
            Contract.Pracoviste = tePracoviste.Text;
            if (FormMode == FormMode.EDIT) return;


            // The name is generated once: PracovisteGenerated stops later leaves from overwriting
            // a name the user has since edited. When either part is empty, the name box turns
            // light yellow.
            if (Tools.Helper.IsNotNullOrEmpty(Contract.Zarizeni) &&
                    Tools.Helper.IsNotNullOrEmpty(Contract.Pracoviste) &&
                    !PracovisteGenerated)
            {
                Contract.OrganizationName = string.Format("{0} {1}", Contract.Zarizeni, Contract.Pracoviste);
                teLifeName.Text = Contract.OrganizationName;
                PracovisteGenerated = true;
                OnKeyUp_teLifeName(sender, new KeyEventArgs(Keys.None));
            }
            else
            {
                teLifeName.BackColor = System.Drawing.Color.LightYellow;
            }
        }

        private void OnKeyUp_teLifeName(object sender, KeyEventArgs keyEventArgs)
        {
            // Copies the text into the record on every key release, so the counter and the
            // highlight follow typing.
            Contract.OrganizationName = teLifeName.Text;
            lblDelka.Text = Localization.GetResource("RegistrFormControl.lblDelka", 50 - Contract.InstitutionNameLength());
            if (!Contract.TestLengthInstitutonName(false))
            {
                teLifeName.Font = new Font(teLifeName.Font, FontStyle.Bold);
                teLifeName.BackColor = Color.OrangeRed;
                teLifeName.ForeColor = Color.White;
            }
            else
            {
                teLifeName.Font = new Font(teLifeName.Font, FontStyle.Regular);
                teLifeName.BackColor = SystemColors.Window;
                teLifeName.ForeColor = SystemColors.WindowText;
            }
        }

        private void OnLeave_teCisloOrientacni(object sender, EventArgs e)
        {
            // Skips validation when focus has moved to the cancel button.
            if (btnCancel.Focused) return;
            ValidationHelper.ValidateCisloOrientacni(sender, false);
        }

        private void OnLeave_tePSC(object sender, EventArgs e)
        {
            if (btnCancel.Focused) return;
            // Formats only when the value passes validation. OnEnter_tePSC strips spaces again so
            // the user edits the bare value.
            if (ValidationHelper.ValidatePSC(sender, false))
            {
                tePSC.Text = FormaterHelper.FormatPSC(tePSC.Text);
            }

        }

        /// <summary>
        /// Wired only to tePevna, and it always formats tePevna whatever the sender; teMobil has
        /// its own leave handler.
        /// </summary>
        private void OnLeave_PhoneNumber(object sender, EventArgs e)
        {
            if (btnCancel.Focused) return;
            if (ValidationHelper.ValidatePhoneNumber(sender, false))
            {
                tePevna.Text = FormaterHelper.FormatPhoneNumber(tePevna.Text);
            }
        }

        private void OnLeave_teLifeName(object sender, EventArgs e)
        {
            //v registracni formulari muze dojit k chybe vlastnosti formulare (Enabled=false)
            //pokud uzivatel opravuje textbox a zmacne na tlacitko zrusit formular (viz testovaci ucty)
            if (btnCancel.Focused)
                return;

            // The same style toggle as OnKeyUp_teLifeName, without updating the counter.
            Contract.OrganizationName = teLifeName.Text;
            if (!Contract.TestLengthInstitutonName(false))
            {
                teLifeName.Font = new Font(teLifeName.Font, FontStyle.Bold);
                teLifeName.BackColor = Color.OrangeRed;
                teLifeName.ForeColor = Color.White;
            }
            else
            {
                teLifeName.Font = new Font(teLifeName.Font, FontStyle.Regular);
                teLifeName.BackColor = SystemColors.Window;
                teLifeName.ForeColor = SystemColors.WindowText;
            }
        }

        private void OnLeave_teEmail(object sender, EventArgs e)
        {
            //v registracni formulari muze dojit k chybe vlastnosti formulare (Enabled=false)
            //pokud uzivatel opravuje textbox a zmacne na tlacitko zrusit formular (viz testovaci ucty)
            if (btnCancel.Focused)
                return;
            
            // An invalid address pulls focus back, so the user cannot leave the box except by
            // focusing cancel.
            if (!ValidationHelper.ValidateEmail(sender, false))
            {
                teEmail.Focus();
            }
        }

        #endregion COMMON_TEXT_EVENTS

        #region ICZ_ICP_ODB

        /// <summary>
        /// The list boxes have TabStop false. Entering one moves focus to its button and opens the
        /// editor, so list text is never typed in place.
        /// </summary>
        private void OnEnter_teICZ(object sender, EventArgs e)
        {
            btnEditICZ.Focus();
            OnClick_btnEditICZ(sender, e);
        }

        private void OnEnter_teICP(object sender, EventArgs e)
        {
            btnEditICP.Focus();
            OnClick_btnEditICP(sender, e);
        }

        private void OnEnter_teODB(object sender, EventArgs e)
        {
            btnEditODB.Focus();
            OnClick_btnEditODB(sender, e);
        }

        /// <summary>
        /// MaxItems differs per list: 999 for ICP, 25 for ICZ and 60 for ODB. ParentForm must be
        /// non-null for the icon line. The record and the box change only when the dialog reports
        /// SaveData.
        /// </summary>
        private void OnClick_btnEditICP(object sender, EventArgs e)
        {

            Logger.Method();
            using (ItemsEditForm editForm = new ItemsEditForm())
            {
                editForm.MaxItems = 999;
                editForm.Icon = this.ParentForm.Icon;
                editForm.SetNode(this.Contract.IcpList, 8);
                editForm.ShowDialog(this);
                if (editForm.SaveData)
                {
                    Contract.IcpList = editForm.GetNode();
                    teICP.Text = Contract.IcpListAsString;
                }
            }
            Logger.Result();

        }

        private void OnClick_btnEditICZ(object sender, EventArgs e)
        {
            Logger.Method();

            using (ItemsEditForm editForm = new ItemsEditForm())
            {
                editForm.MaxItems = 25;
                editForm.Icon = this.ParentForm.Icon;
                editForm.SetNode(this.Contract.IczList, 8);
                editForm.ShowDialog(this);
                if (editForm.SaveData)
                {
                    Contract.IczList = editForm.GetNode();
                    teICZ.Text = Contract.IczListAsString;
                }
            }
            Logger.Result();
        }

        private void OnClick_btnEditODB(object sender, EventArgs e)
        {
            Logger.Method();
            using (ItemsEditForm editForm = new ItemsEditForm())
            {
                editForm.MaxItems = 60;
                editForm.Icon = this.ParentForm.Icon;
                editForm.SetNode(this.Contract.OdbList, 3);
                editForm.ShowDialog(this);
                if (editForm.SaveData)
                {
                    Contract.OdbList = editForm.GetNode();
                    teODB.Text = Contract.OdbListAsString;
                }
            }
            Logger.Result();
        }

        #endregion ICZ_ICP_ODB

        /// <summary>
        /// Stores the generated address in both the record and the account-name box through
        /// Helper.SafeCall.
        /// </summary>
        private void EmailGenerate_OnEmailGenerated(object sender, Classes.EmailGeneratedArgs e)
        {
            Helper.SafeCall(this, () => 
            {
                Logger.Method();
                Contract.EmailRegistr = e.EmailAddress;
                lblAccountName.Text = e.EmailAddress.ToString();
                Logger.Result();
            });
        }

        /// <summary>
        /// Spaces are stripped on entry and put back by FormatPhoneNumber on a valid leave. The
        /// same pattern is used for teMobil and tePSC.
        /// </summary>
        private void OnEnter_tePevna(object sender, EventArgs e)
        {
            tePevna.Text = tePevna.Text.Replace(" ", "");
        }

        private void OnEnter_teMobil(object sender, EventArgs e)
        {
            teMobil.Text = teMobil.Text.Replace(" ", "");
        }
        private void OnLeave_teMobil(object sender, EventArgs e)
        {
            if (btnCancel.Focused) return;
            if (ValidationHelper.ValidatePhoneNumber(sender, false))
            {
                teMobil.Text = FormaterHelper.FormatPhoneNumber(teMobil.Text);
            }
        }

        private void OnEnter_tePSC(object sender, EventArgs e)
        {
            tePSC.Text = tePSC.Text.Replace(" ", "");
        }

        internal void BeforeShow()
        {
            // Fits the control to the grid plus 10 pixels. The grid sits at y 23 with height 273,
            // so its Bottom is 296 and the height becomes 306.
            this.Height = LayoutGrid.Bottom + 10;
        }

        private void LblPracovisteAdresaCisla_Click(object sender, EventArgs e)
        {

        }

        private void OnTextChanged_teICZ(object sender, EventArgs e)
        {
            TestLength(teICZ);
        }

        /// <summary>
        /// MaxLength limits only typing, not Text assigned from code, so a joined list can exceed
        /// it. For example, 260 characters in teICZ (limit 250) turns it orange-red and returns
        /// false. The font is rebuilt from teLifeName's font.
        /// </summary>
        private bool TestLength(System.Windows.Forms.TextBox edit)
        {
            if (edit.TextLength > edit.MaxLength)
            {
                edit.Font = new Font(teLifeName.Font, FontStyle.Bold);
                edit.BackColor = Color.OrangeRed;
                edit.ForeColor = Color.White;
                return false;
            }
            else
            {
                edit.Font = new Font(teLifeName.Font, FontStyle.Regular);
                edit.BackColor = SystemColors.Window;
                edit.ForeColor = SystemColors.WindowText;
                return true;
            }
        }

        private void OnTextChanged_teICP(object sender, EventArgs e)
        {
            TestLength(teICP);
        }

        private void OnTextChanged_teODB(object sender, EventArgs e)
        {
            TestLength(teODB);
        }

        public void ChangeIcpList(List<string> icpList)
        {
            // Replaces the ICP list, re-renders its joined text and re-checks the length, all
            // inside Helper.SafeCall with a repaint.
            Helper.SafeCall(this, () => 
            {
                Contract.IcpList = icpList;
                teICP.Text = Contract.IcpListAsString;
                teICP.Refresh();
                TestLength(teICP);
            });
        }

        public void ChangeOdbList(List<string> odbList)
        {
            // The same steps as ChangeIcpList, run directly on the caller's thread without
            // Helper.SafeCall or a repaint.
            Contract.OdbList = odbList;
            teODB.Text = Contract.OdbListAsString;
            TestLength(teODB);
        }
    }
}
