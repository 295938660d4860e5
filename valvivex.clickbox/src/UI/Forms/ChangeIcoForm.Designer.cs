namespace valvivex.clickbox.UI.Forms
{
    partial class ChangeIcoForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.lblNewSapAccountID = new System.Windows.Forms.Label();
            this.lblNewTenantSapID = new System.Windows.Forms.Label();
            this.lblNewIco = new System.Windows.Forms.Label();
            this.lblNewZarizeniName = new System.Windows.Forms.Label();
            this.teCorporateID = new System.Windows.Forms.TextBox();
            this.teTenantID = new System.Windows.Forms.TextBox();
            this.teIco = new System.Windows.Forms.TextBox();
            this.teZarizeni = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // lblNewSapAccountID
            // 
            this.lblNewSapAccountID.AutoSize = true;
            this.lblNewSapAccountID.Location = new System.Drawing.Point(269, 29);
            this.lblNewSapAccountID.Name = "lblNewSapAccountID";
            this.lblNewSapAccountID.Size = new System.Drawing.Size(174, 16);
            this.lblNewSapAccountID.TabIndex = 0;
            this.lblNewSapAccountID.Text = "SAP ID Zadavetele zakázky";
            // 
            // lblNewTenantSapID
            // 
            this.lblNewTenantSapID.AutoSize = true;
            this.lblNewTenantSapID.Location = new System.Drawing.Point(458, 30);
            this.lblNewTenantSapID.Name = "lblNewTenantSapID";
            this.lblNewTenantSapID.Size = new System.Drawing.Size(124, 16);
            this.lblNewTenantSapID.TabIndex = 1;
            this.lblNewTenantSapID.Text = "SAP ID Provozovny";
            // 
            // lblNewIco
            // 
            this.lblNewIco.AutoSize = true;
            this.lblNewIco.Location = new System.Drawing.Point(652, 30);
            this.lblNewIco.Name = "lblNewIco";
            this.lblNewIco.Size = new System.Drawing.Size(143, 16);
            this.lblNewIco.TabIndex = 2;
            this.lblNewIco.Text = "IČ Zadavetele zakázky";
            // 
            // lblNewZarizeniName
            // 
            this.lblNewZarizeniName.AutoSize = true;
            this.lblNewZarizeniName.Location = new System.Drawing.Point(268, 95);
            this.lblNewZarizeniName.Name = "lblNewZarizeniName";
            this.lblNewZarizeniName.Size = new System.Drawing.Size(270, 16);
            this.lblNewZarizeniName.TabIndex = 3;
            this.lblNewZarizeniName.Text = "Nový název organizace zadavetele zakázky";
            // 
            // teCorporateID
            // 
            this.teCorporateID.Location = new System.Drawing.Point(269, 57);
            this.teCorporateID.MaxLength = 8;
            this.teCorporateID.Name = "teNewCorporateSapID";
            this.teCorporateID.Size = new System.Drawing.Size(170, 22);
            this.teCorporateID.TabIndex = 5;
            // 
            // teTenantID
            // 
            this.teTenantID.Location = new System.Drawing.Point(461, 57);
            this.teTenantID.MaxLength = 8;
            this.teTenantID.Name = "teNewTenantSAPID";
            this.teTenantID.Size = new System.Drawing.Size(171, 22);
            this.teTenantID.TabIndex = 6;
            // 
            // teIco
            // 
            this.teIco.Location = new System.Drawing.Point(655, 57);
            this.teIco.MaxLength = 8;
            this.teIco.Name = "teNewIco";
            this.teIco.Size = new System.Drawing.Size(140, 22);
            this.teIco.TabIndex = 7;
            this.teIco.Leave += new System.EventHandler(this.OnLeave_teNewIco);
            // 
            // teZarizeni
            // 
            this.teZarizeni.Location = new System.Drawing.Point(268, 118);
            this.teZarizeni.Name = "teNewZarizeniName";
            this.teZarizeni.Size = new System.Drawing.Size(527, 22);
            this.teZarizeni.TabIndex = 8;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(560, 179);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(118, 35);
            this.btnOK.TabIndex = 9;
            this.btnOK.Text = "Potvrdit";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.OnClick_btnOK);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(684, 179);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(121, 35);
            this.btnCancel.TabIndex = 10;
            this.btnCancel.Text = "Zrušit";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::valvivex.clickbox.Properties.Resources.change_contract;
            this.pictureBox1.Location = new System.Drawing.Point(28, 12);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(214, 202);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 11;
            this.pictureBox1.TabStop = false;
            // 
            // ChangeIcoForm
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(817, 226);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.teZarizeni);
            this.Controls.Add(this.teIco);
            this.Controls.Add(this.teTenantID);
            this.Controls.Add(this.teCorporateID);
            this.Controls.Add(this.lblNewZarizeniName);
            this.Controls.Add(this.lblNewIco);
            this.Controls.Add(this.lblNewTenantSapID);
            this.Controls.Add(this.lblNewSapAccountID);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ChangeIcoForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Změna údajů o zadavateli zakázky ({0})";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblNewSapAccountID;
        private System.Windows.Forms.Label lblNewTenantSapID;
        private System.Windows.Forms.Label lblNewIco;
        private System.Windows.Forms.Label lblNewZarizeniName;
        private System.Windows.Forms.TextBox teCorporateID;
        private System.Windows.Forms.TextBox teTenantID;
        private System.Windows.Forms.TextBox teIco;
        private System.Windows.Forms.TextBox teZarizeni;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.PictureBox pictureBox1;
    }
}
