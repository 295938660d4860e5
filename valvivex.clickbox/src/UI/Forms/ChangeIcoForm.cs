/*
 * Dialog for editing a client's SAP IDs, IČ and organization name. Load fills the fields from XML
 * and puts the old SAP ID into the title. OK closes the dialog only when at least one of the three
 * ID fields is filled. Save returns a data element with oldsapid plus only the non-empty fields.
 */
using System;
using System.Windows.Forms;

using valvivex.clickbox.Tools;

namespace valvivex.clickbox.UI.Forms
{
    public partial class ChangeIcoForm : Form
	{
		public String Caption
        {
            get { return this._caption; }
            // Replaces the designer's title template; the old SAP ID is kept so Save can echo it
            // back.
            set { _caption = value; this.Text = Helper.Format("Změna údajú o zadavateli zakázky {0}", value); }
        }
        public String NewCorporateSapID
        {
            get { return this.teCorporateID.Text; }
            set { this.teCorporateID.Text = value; }
        }
        public String TenantSapID
        {
            get { return this.teTenantID.Text; }
            set { this.teTenantID.Text = value; }
        }
        public String ICO
        {
            get { return this.teIco.Text; }
            set { this.teIco.Text = value; }
        }
        public String Zarizeni
        {
            get { return this.teZarizeni.Text; }
            set { this.teZarizeni.Text = value; }
        }

        /// <summary>
        /// Stays empty when neither Load nor Caption sets it, so Save then writes an empty
        /// oldsapid.
        /// </summary>
        private String _caption = String.Empty;

        public ChangeIcoForm()
        {
            InitializeComponent();
        }

        private void OnLeave_teNewIco(Object sender, EventArgs e)
        {
            // Skipped for an empty field or when focus moved to Cancel, so leaving toward Cancel
            // triggers no validation.
            if (Helper.IsNotNullOrEmpty(teIco.Text) && !btnCancel.Focused)
            {
                ValidationHelper.ValidateICO(teIco, false);
            }
        }

        private void OnClick_btnOK(Object sender, EventArgs e)
        {
            // The organization name does not count; a dialog with only that field filled cannot be
            // confirmed.
            if (Helper.IsNullOrEmpty(teCorporateID.Text) && Helper.IsNullOrEmpty(teTenantID.Text) && Helper.IsNullOrEmpty(teIco.Text))
            {
                MessageBox.Show("   Alespoň jedna z těchto položek musí být vyplněna.\n\n    ● SAP ID Zadavetele zakázky\n    ● SAP ID Provozovny \n    ● IČ Zadavatele zakázky", "Upozornění", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            this.btnOK.DialogResult = DialogResult.OK;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Caption is set first, from oldsapid; the organization name is not loaded and stays as it
        /// was.
        /// </summary>
        internal void Load(Xml xmlData)
        {
            Caption = xmlData.SelectSingleValue("oldsapid");
            teCorporateID.Text = xmlData.SelectSingleValue("newsapid");
			teTenantID.Text = xmlData.SelectSingleValue("tenantsapid");
            teIco.Text = xmlData.SelectSingleValue("ico");
        }

        /// <summary>
        /// Empty fields are omitted: with only IČ filled, the result holds just oldsapid and ico.
        /// </summary>
        internal Xml Save()
        {
            Xml xmlData = Xml.Root("data");
            xmlData.Add("oldsapid", this._caption);
            if (Helper.IsNotNullOrEmpty(teCorporateID.Text)) { xmlData.Add("newsapid", teCorporateID.Text); }
            if (Helper.IsNotNullOrEmpty(teTenantID.Text)) { xmlData.Add("tenantsapid", teTenantID.Text); }
            if (Helper.IsNotNullOrEmpty(teIco.Text)) { xmlData.Add("ico", teIco.Text); }
            if (Helper.IsNotNullOrEmpty(teZarizeni.Text)) { xmlData.Add("zarizeni", teZarizeni.Text); }
            return xmlData;
        }
    }
}
