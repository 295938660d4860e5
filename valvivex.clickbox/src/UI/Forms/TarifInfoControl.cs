/*
 * Shows the contract's current tarif in a label and lets the user change it through a
 * ChangeTarifForm dialog. BeforeShow must run first, once xmlUser and Contract are set: it creates
 * the ContractService, subscribes OnTarifChecked and records the starting ICO and tarif.
 * TarifCheckByIco starts an asynchronous check, and its result comes back through OnTarifChecked.
 * Both that handler and the dialog pass the new value to SetTarif, which decides whether it
 * replaces the current one.
 */
using valvivex.clickbox.Services;
using valvivex.clickbox.Tools;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace valvivex.clickbox.UI.Forms
{

    public class TarifInfoControl : System.Windows.Forms.UserControl
    {
        bool _isServiceLogin;
        public Xml xmlUser { get; set; }
        ContractService contractService { get; set; }
        /// <summary>
        /// The contract is read from and written to RegistrFormControl.DataContract, not stored in
        /// this control.
        /// </summary>
        public Institution Contract { get => RegistrFormControl.DataContract; set => RegistrFormControl.DataContract = value; }
        public bool IsSaved { get; set; }
        FormType FormType { get; set; }
        FormMode FormMode { get; set; }
        public bool IsServiceLogin { get => _isServiceLogin; set => _isServiceLogin = value; }

        bool _tarifChecking { get; set; }
        /// <summary>
        /// While true, the change link is disabled and Refresh shows a loading text instead of the
        /// tarif name.
        /// </summary>
        public bool TarifChecking
        {
            get => _tarifChecking;
            set
            {
                _tarifChecking = value;
                Helper.SafeCall(this, () => { lblTarifChange.Enabled = !value; });
            }
        }
        public string InitialIco { get; private set; }
        /// <summary>
        /// InitialTarif starts at -1, so before BeforeShow or a check sets it, a non-null contract
        /// counts as changed unless its tarif is also -1.
        /// </summary>
        public bool TarifChanged => Contract != null && InitialTarif != Contract.Tarif;
                private int InitialTarif { get; set; } = -1;

        public TarifInfoControl()
        {
            InitializeComponent();
        }
        public new void Refresh()
        {
            if (Contract != null)
            {
                lblTarif.Text = TarifChecking ? $"Načítám tarif..." : $"{Contract.TarifName}";
            }
            base.Refresh();
        }
        public void BeforeShow(FormMode formMode, FormType formType)
        {
            FormType = formType;
            FormMode = formMode;

            // Each call creates a fresh service and subscribes OnTarifChecked to it.
            contractService = new ContractService(xmlUser, null);
            contractService.OnTarifChecked += OnTarifChecked;
            TarifChecking = false;
            InitialIco = Contract.Ico;
            InitialTarif = Contract.Tarif;
            SetTarif(Contract.Tarif);
        }
        /// <summary>
        /// Nothing is checked when the list is empty or every ICO equals InitialIco. For each ICO
        /// that differs, the whole list goes to the service, and the result arrives later in
        /// OnTarifChecked.
        /// </summary>
        public void TarifCheckByIco(string sapid, params string[] ico)
        {
            if (ico.Length == 0)
            {
                logger.Logger.Warning($"TarifCheckByIco", new logger.LoggerParams("ico.Length", ico.Length));
                return;
            }
            foreach (var item in ico)
            {
                if (item != InitialIco)
                {
                    TarifChecking = true;
                    contractService.TarifCheckForIcoAsync(sapid, ico);
                }
            }
        }
        /// <summary>
        /// On a verified contract any value is taken as given. Otherwise only a higher value is
        /// taken, and taking it marks the tarif verified. Example: with an unverified tarif of 2,
        /// SetTarif(1) keeps 2 and SetTarif(3) stores 3 and sets TarifVerified.
        /// </summary>
        public void SetTarif(int tarif)
        {
            Helper.SafeCall(this, () =>
            {
                if (Contract.TarifVerified)
                {
                    Contract.Tarif = tarif;
                }
                else if (Contract.Tarif < tarif)
                {
                    Contract.Tarif = tarif;
                    Contract.TarifVerified = true;
                }
                lblTarif.Visible = true;
                Refresh();
            });
        }
        private void OnClick_lblTarifChange(object sender, LinkLabelLinkClickedEventArgs e)
        {
            var isFromServicePortal = false;
            if (ParentForm is RegisterFormBase rfb)
            {
                isFromServicePortal = rfb.IsServiceLogin;
            }
            // GetValueOrDefault turns a null from Helper.ToInt into ICO 0. The fourth argument is
            // true only for a saved, unchanged tarif outside service login; that flag reads this
            // control's IsServiceLogin, while the dialog's own IsServiceLogin comes from the
            // parent form.
            var changeTarifForm = new ChangeTarifForm(xmlUser, Helper.ToInt(Contract.Ico, null).GetValueOrDefault(), Contract.Tarif, !IsServiceLogin && !TarifChanged && IsSaved, FormType)
            {
                SapID = Contract.CorporateSapId,
                IsServiceLogin = isFromServicePortal,
                FormType = FormType,
            };
            // The chosen tarif still goes through SetTarif's rule, so a lower value on an
            // unverified contract is dropped.
            if (changeTarifForm.ShowDialog() == DialogResult.OK && Contract.Tarif != changeTarifForm.Tarif)
            {
                SetTarif(changeTarifForm.Tarif);
            }
        }
        private void OnTarifChecked(object sender, TarifCheckArgs e)
        {
            // A negative result is stored as tarif 0 and marks the contract unsaved: e.Tarif -1
            // gives InitialTarif 0, IsSaved false and SetTarif(0). InitialTarif is updated first
            // so that TarifChanged compares against the checked value.
            InitialTarif = Math.Max(0, e.Tarif);
            TarifChecking = false;
            IsSaved = e.Tarif >= 0;
            SetTarif(InitialTarif);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
                this.lblTarifInfoCaption = new System.Windows.Forms.Label();
                this.lblPevna_Asterisk = new System.Windows.Forms.Label();
                this.lblTarif = new System.Windows.Forms.Label();
                this.lblTarifChange = new System.Windows.Forms.LinkLabel();
                this.SuspendLayout();
                // 
                // lblTarifInfoCaption
                // 
                this.lblTarifInfoCaption.BackColor = System.Drawing.Color.Transparent;
                this.lblTarifInfoCaption.Dock = System.Windows.Forms.DockStyle.Right;
                this.lblTarifInfoCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
                this.lblTarifInfoCaption.Location = new System.Drawing.Point(-86, 0);
                this.lblTarifInfoCaption.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
                this.lblTarifInfoCaption.Name = "lblTarifInfoCaption";
                this.lblTarifInfoCaption.Size = new System.Drawing.Size(240, 36);
                this.lblTarifInfoCaption.TabIndex = 86;
                this.lblTarifInfoCaption.Text = "Aktuální tarif:";
                this.lblTarifInfoCaption.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
                // 
                // lblPevna_Asterisk
                // 
                this.lblPevna_Asterisk.BackColor = System.Drawing.Color.Transparent;
                this.lblPevna_Asterisk.Dock = System.Windows.Forms.DockStyle.Right;
                this.lblPevna_Asterisk.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
                this.lblPevna_Asterisk.ForeColor = System.Drawing.Color.Red;
                this.lblPevna_Asterisk.Location = new System.Drawing.Point(154, 0);
                this.lblPevna_Asterisk.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
                this.lblPevna_Asterisk.Name = "lblPevna_Asterisk";
                this.lblPevna_Asterisk.Size = new System.Drawing.Size(17, 36);
                this.lblPevna_Asterisk.TabIndex = 87;
                this.lblPevna_Asterisk.Tag = "0";
                this.lblPevna_Asterisk.Text = "*";
                this.lblPevna_Asterisk.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                // 
                // lblTarif
                // 
                this.lblTarif.BackColor = System.Drawing.Color.Transparent;
                this.lblTarif.Dock = System.Windows.Forms.DockStyle.Right;
                this.lblTarif.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
                this.lblTarif.ForeColor = System.Drawing.Color.Black;
                this.lblTarif.Location = new System.Drawing.Point(171, 0);
                this.lblTarif.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
                this.lblTarif.Name = "lblTarif";
                this.lblTarif.Size = new System.Drawing.Size(199, 36);
                this.lblTarif.TabIndex = 85;
                this.lblTarif.Tag = "0";
                this.lblTarif.Text = "Načítám ...";
                this.lblTarif.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                // 
                // lblTarifChange
                // 
                this.lblTarifChange.BackColor = System.Drawing.Color.Transparent;
                this.lblTarifChange.Dock = System.Windows.Forms.DockStyle.Right;
                this.lblTarifChange.Location = new System.Drawing.Point(370, 0);
                this.lblTarifChange.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
                this.lblTarifChange.Name = "lblTarifChange";
                this.lblTarifChange.Size = new System.Drawing.Size(123, 36);
                this.lblTarifChange.TabIndex = 84;
                this.lblTarifChange.TabStop = true;
                this.lblTarifChange.Text = "Změnit tarif";
                this.lblTarifChange.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                this.lblTarifChange.Visible = false;
                this.lblTarifChange.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnClick_lblTarifChange);
                // 
                // TarifInfoControl
                // 
                this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
                this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
                this.Controls.Add(this.lblTarifInfoCaption);
                this.Controls.Add(this.lblPevna_Asterisk);
                this.Controls.Add(this.lblTarif);
                this.Controls.Add(this.lblTarifChange);
                this.Margin = new System.Windows.Forms.Padding(4);
                this.Name = "TarifInfoControl";
                this.Size = new System.Drawing.Size(493, 36);
                this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lblTarifInfoCaption;
        private System.Windows.Forms.Label lblTarif;
        private System.Windows.Forms.LinkLabel lblTarifChange;
        private System.Windows.Forms.Label lblPevna_Asterisk;
    }
}
