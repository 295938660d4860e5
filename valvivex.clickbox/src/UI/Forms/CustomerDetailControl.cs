/*
 * A user control that edits the organisation part of a registration: the ICO choice, name, seat,
 * SAP ID and VALVIVEX number, bound to the Institution in formData. The host calls DataBinding,
 * then BeforeShowDialog with the form mode. That call fills the ICO list and announces the current
 * ICO through OnIcoChanged. In edit mode it also fills name and seat from an ARES lookup, or from
 * a built-in resource when ComStarter.IsArmy() is true. Leaving the ICO box validates it and
 * repeats the notification and lookup, and Unhide opens the SAP and number fields for service
 * logins.
 */
using valvivex.clickbox.Properties;
using valvivex.clickbox.Tools;
using valvivex.clickbox.UI.Controls;
using valvivex.clickbox.dto;
using valvivex.clickbox.dto.ares;
using valvivex.clickbox.logger;
using valvivex.clickbox.Services;
using System;
using System.Linq;
using System.Windows.Forms;

namespace valvivex.clickbox.UI.Forms
{
    /// <summary>
    /// Uživatelský Control s daty Customer
    /// </summary>
    public partial class CustomerDetailControl : UserControl
    {
        /// <summary>
        /// Reads and writes RegistrFormControl.DataContract, so bindings and edits here act on that
        /// object.
        /// </summary>
        public Institution formData { get => RegistrFormControl.DataContract; set => RegistrFormControl.DataContract = value; }
        /// <summary>
        /// Only its Focused state is read: leaving the ICO box while it has focus skips validation,
        /// which takes effect once the host assigns the button it actually shows.
        /// </summary>
        public Button btnCancel { get; set; } = new Button();

        public TextBox SAP { get; set; }

        public Label SAPCaption { get; set; }

        public bool IsRegisterProcessOpen { get; set; } = true;

        FormMode mode { get; set; }

        private bool _isEdit = false;

        protected bool IsEdit
        {
            get => _isEdit; set
            {
                _isEdit = value;
                this.lblSidloCaption.Visible = !value;
                this.teSidlo.Visible = !value;
                this.teSidlo.Tag = !value ? "10|lblSidloCaption" : "";
                this.lblSidlo_Asterisk.Visible = !value;
                // Edit mode hides the seat row and shrinks the control; at designer sizes the
                // height is 23+94+10=127 outside edit mode and 84+2+10=96 in it.
                this.Height = !value ? layout.Bottom + 10 : pnlShortLine.Bottom + 10;
            }
        }

        /// <summary>
        /// Konstruktror
        /// </summary>
        public CustomerDetailControl()
        {
            InitializeComponent();
            SAP = teSapID;
            SAPCaption = lblSapID;
        }

        /// <summary>
        /// Two-way bindings to formData property names; formData must be set first, and a second
        /// call would add duplicate Text bindings, which WinForms rejects with an exception.
        /// </summary>
        public void DataBinding()
        {
            //nazev
            teOrganizationName.DataBindings.Add("Text", formData, "Zarizeni");
            //ico
            cbIco.DataBindings.Add("Text", formData, "Ico");
            //cgsSAPId
            teSapID.DataBindings.Add("Text", formData, "CorporateSapId");
            //sidlo
            teSidlo.DataBindings.Add("Text", formData, "Sidlo");
            //VALVIVEX
            teValvivexNumber.DataBindings.Add("Text", formData, "ValvivexNumber");
        }

        public void BeforeShowDialog(FormMode mode)
        {
            this.mode = mode;
            this.IsEdit = (mode == FormMode.EDIT);

            //ICO
            cbIco.Items.Clear();
            // The army variant only relabels the ICO caption; the list is still filled from
            // Availableico.
            if (ComStarter.IsArmy()) { lblICO.Text = "Armáda"; }
            if (formData?.Availableico != null)
            {
                foreach (Ico ico in formData?.Availableico)
                {
                    cbIco.Items.Add(ico.ico);
                }
                if (!string.IsNullOrEmpty(formData.Ico))
                {
                    // IndexOf returns -1 for an ICO not in the list, which clears the selection
                    // instead of throwing.
                    cbIco.SelectedIndex = cbIco.Items.IndexOf(formData.Ico);
                }
                if (formData.Availableico?.Count == 1)
                {
                    // With exactly one ICO that one becomes the chosen ICO, even if formData.Ico
                    // held something else.
                    formData.Ico = formData.Availableico.First().ico;
                }
                // Listeners get the combo text as it stands now, which may be empty when nothing
                // is selected.
                OnIcoChanged?.Invoke(cbIco, new EventStringArg(cbIco.Text));
                if (mode == FormMode.EDIT)
                {
                    if (!ComStarter.IsArmy())
                    {
                        AresServices ares = new AresServices();
                        ares.OnAresAsynchDownloaded += OnAresAsychDownloaded;
                        ares.GetAsynch(cbIco.Text);
                    }
                    else
                    {
                        // Army mode skips the network and synchronously feeds a stored ARES answer
                        // from the resources to the same handler.
                        valvivex.clickbox.dto.ares.Ares ap = new valvivex.clickbox.dto.ares.Ares(new Xml(Resources.Ares_Army));
                        OnAresAsychDownloaded(this, new AresCheckArgs(ap.AresOdpoved.Zaznam));
                    }
                }
            }
            if (!string.IsNullOrEmpty(formData.LifeUID))
            {
                // For an institution with a LifeUID, a filled name or ICO becomes read-only and
                // the required markers disappear.
                teOrganizationName.Enabled = string.IsNullOrEmpty(formData.Zarizeni);
                cbIco.Enabled = string.IsNullOrEmpty(formData.Ico);
                lblOrganizationIco_Asterisk.Visible = false;
                lblOrganizationName_Asterisk.Visible = false;
            }

        }

        public void Unhide()
        {
            isServiceLogin = false;

            if (this.ParentForm is RegisterFormBase form)
            {
                isServiceLogin = form.IsServiceLogin;
            }

            // Only service logins of a RegisterFormBase parent get the extra fields; otherwise
            // nothing changes.
            if (!isServiceLogin) { return; }

            lblSapID.Visible = true;
            teSapID.Visible = true;

            teSapID.Enabled = true;
            teValvivexNumber.Enabled = true;
            teOrganizationName.Enabled = true;
            cbIco.Enabled = true;
            // DropDown lets the ICO be typed freely instead of picked from the list.
            cbIco.DropDownStyle = ComboBoxStyle.DropDown;

            // The guard keeps the height from growing twice when Unhide runs again.
            if (!teSidlo.Visible) { this.Height += 29; teSidlo.Visible = true; lblSidloCaption.Visible = true; lblSidlo_Asterisk.Visible = true; }
        }

        private void OnLeave_cbIco(object sender, EventArgs e)
        {
            // No validation or lookup runs while cancelling or after the registration process is
            // closed.
            if (this.btnCancel.Focused || !IsRegisterProcessOpen) { return; }

            // An invalid ICO stops here, so neither OnIcoChanged nor ARES sees it.
            if (!ValidationHelper.ValidateICO(sender, false)) { return; }

            //informuj okolí o změně v ičku
            OnIcoChanged?.Invoke(cbIco, new EventStringArg(cbIco.Text));

            //jen u editace zavolej ares
            if (this.mode == FormMode.EDIT)
            {
                if (!ComStarter.IsArmy())
                {
                    //naplň formulář
                    AresServices ares = new AresServices();
                    ares.OnAresAsynchDownloaded += OnAresAsychDownloaded;
                    ares.GetAsynch(cbIco.Text);
                }
                else
                {
                    valvivex.clickbox.dto.ares.Ares ap = new valvivex.clickbox.dto.ares.Ares(new Xml(Resources.Ares_Army));
                    OnAresAsychDownloaded(this, new AresCheckArgs(ap.AresOdpoved.Zaznam));
                }
            }
        }

        private void OnTextChanged_cbIco(object sender, EventArgs e)
        {
            Logger.Method();
        }

        private void OnAresAsychDownloaded(object sender, AresCheckArgs e)
        {
            // Copies name and seat from the record into both the text boxes and formData; with no
            // record the existing name is kept, and the closing OnLeave call syncs
            // formData.Zarizeni with the box.
            this.SafeCall(() =>
            {
                valvivex.clickbox.dto.ares.Ares.AresZaznam aresZaznam = e.ares;
                Logger.Method();
                if (aresZaznam != null)
                {
                    teOrganizationName.Text = aresZaznam.Nazev;
                    formData.Zarizeni = aresZaznam.Nazev;

                    formData.Sidlo = aresZaznam.FullAddress;
                    teSidlo.Text = aresZaznam.FullAddress;
                }
                else
                {
                    teOrganizationName.Text = formData.Zarizeni.IsNotNullOrEmpty() ? formData.Zarizeni : teOrganizationName.Text;
                }
                Logger.Result();
                OnLeave_teOrganizationName(sender, e);
            });
        }

        private void OnLeave_teOrganizationName(object sender, EventArgs e)
        {
            // An empty box never wipes the stored name.
            formData.Zarizeni = teOrganizationName.Text.IsNotNullOrEmpty() ? teOrganizationName.Text : formData.Zarizeni;
        }

        #region IS a SET
        public event EventHandler<EventArgs> OnIcoChanged;

        #endregion

        #region Helpers


        /// <summary>
        /// Zjistí jestli jsou data validní
        /// </summary>
        /// <returns></returns>
        internal bool IsValidation()
        {
            // Only the ICO is checked here; name and seat are not part of this validation.
            if (!ValidationHelper.ValidateICO(this.cbIco, true))
            {
                return false;
            }
            return true;
        }

        private bool isServiceLogin;

        private Xml xmlUser;
        #endregion


        internal void SetUserXml(Xml xmlUser)
        {
            this.xmlUser = xmlUser;
        }
    }
}
