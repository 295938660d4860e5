namespace valvivex.clickbox.UI.Forms
{
	partial class ChangeTarifForm
	{
		private System.ComponentModel.IContainer components = null;
		private valvivex.clickbox.UI.Controls.GradientPanel plnForm;
		private valvivex.clickbox.UI.Controls.GradientPanel pnlButtons;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCeník;
		private System.Windows.Forms.Panel pnlAbout;
		private System.Windows.Forms.TableLayoutPanel layout;
		private System.Windows.Forms.Label lblInfo;
		private System.Windows.Forms.Label lblInfoCaption;
		private System.Windows.Forms.Label lblTarifyCaption;
		private CheckAgreementControl checkAgreement;
		private System.Windows.Forms.RadioButton rbPlus;
		private System.Windows.Forms.RadioButton rbPro;
		private System.Windows.Forms.Button btnWhyNotChange;
		private System.Windows.Forms.TextBox teICO;
		private System.Windows.Forms.Label lblICO;
		private System.Windows.Forms.RadioButton rbBasic;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChangeTarifForm));
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.plnForm = new valvivex.clickbox.UI.Controls.GradientPanel();
			this.pnlAbout = new System.Windows.Forms.Panel();
			this.layout = new System.Windows.Forms.TableLayoutPanel();
			this.lblInfo = new System.Windows.Forms.Label();
			this.lblInfoCaption = new System.Windows.Forms.Label();
			this.lblTarifyCaption = new System.Windows.Forms.Label();
			this.checkAgreement = new CheckAgreementControl();
			this.lblICO = new System.Windows.Forms.Label();
			this.rbBasic = new System.Windows.Forms.RadioButton();
			this.rbPlus = new System.Windows.Forms.RadioButton();
			this.rbPro = new System.Windows.Forms.RadioButton();
			this.teICO = new System.Windows.Forms.TextBox();
			this.pnlButtons = new valvivex.clickbox.UI.Controls.GradientPanel();
			this.btnWhyNotChange = new System.Windows.Forms.Button();
			this.btnCeník = new System.Windows.Forms.Button();
			this.plnForm.SuspendLayout();
			this.pnlAbout.SuspendLayout();
			this.layout.SuspendLayout();
			this.pnlButtons.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnOK
			// 
			this.btnOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Enabled = false;
			this.btnOK.Location = new System.Drawing.Point(355, 10);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(164, 26);
			this.btnOK.TabIndex = 0;
			this.btnOK.Tag = "10";
			this.btnOK.Text = "Aktivovat tarif";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.OnClick_btnOK);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(525, 10);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(101, 26);
			this.btnCancel.TabIndex = 1;
			this.btnCancel.Tag = "10";
			this.btnCancel.Text = "Ukončit";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.OnClick_btnCancel);
			// 
			// plnForm
			// 
			this.plnForm.Angle = 90F;
			this.plnForm.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
			this.plnForm.Controls.Add(this.pnlAbout);
			this.plnForm.Controls.Add(this.pnlButtons);
			this.plnForm.Dock = System.Windows.Forms.DockStyle.Fill;
			this.plnForm.FromColor = System.Drawing.Color.White;
			this.plnForm.Location = new System.Drawing.Point(0, 0);
			this.plnForm.Name = "plnForm";
			this.plnForm.Size = new System.Drawing.Size(638, 383);
			this.plnForm.TabIndex = 0;
			// 
			// pnlAbout
			// 
			this.pnlAbout.BackColor = System.Drawing.Color.Transparent;
			this.pnlAbout.Controls.Add(this.layout);
			this.pnlAbout.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlAbout.Location = new System.Drawing.Point(0, 0);
			this.pnlAbout.Name = "pnlAbout";
			this.pnlAbout.Size = new System.Drawing.Size(638, 337);
			this.pnlAbout.TabIndex = 12;
			// 
			// layout
			// 
			this.layout.ColumnCount = 5;
			this.layout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 22F));
			this.layout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 237F));
			this.layout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.layout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 82F));
			this.layout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 15F));
			this.layout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 15F));
			this.layout.Controls.Add(this.lblInfo, 1, 2);
			this.layout.Controls.Add(this.lblInfoCaption, 1, 1);
			this.layout.Controls.Add(this.lblTarifyCaption, 1, 3);
			this.layout.Controls.Add(this.checkAgreement, 0, 6);
			this.layout.Controls.Add(this.lblICO, 2, 1);
			this.layout.Controls.Add(this.rbBasic, 2, 3);
			this.layout.Controls.Add(this.rbPlus, 2, 4);
			this.layout.Controls.Add(this.rbPro, 2, 5);
			this.layout.Controls.Add(this.teICO, 3, 1);
			this.layout.Dock = System.Windows.Forms.DockStyle.Fill;
			this.layout.Location = new System.Drawing.Point(0, 0);
			this.layout.Margin = new System.Windows.Forms.Padding(2);
			this.layout.Name = "layout";
			this.layout.RowCount = 7;
			this.layout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 16F));
			this.layout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 33F));
			this.layout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.layout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
			this.layout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
			this.layout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
			this.layout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 49F));
			this.layout.Size = new System.Drawing.Size(638, 337);
			this.layout.TabIndex = 16;
			// 
			// lblInfo
			// 
			this.lblInfo.BackColor = System.Drawing.Color.Transparent;
			this.layout.SetColumnSpan(this.lblInfo, 3);
			this.lblInfo.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.lblInfo.Location = new System.Drawing.Point(28, 52);
			this.lblInfo.Margin = new System.Windows.Forms.Padding(6, 3, 3, 3);
			this.lblInfo.Name = "lblInfo";
			this.lblInfo.Size = new System.Drawing.Size(592, 149);
			this.lblInfo.TabIndex = 16;
			this.lblInfo.Text = resources.GetString("lblInfo.Text");
			// 
			// lblInfoCaption
			// 
			this.lblInfoCaption.BackColor = System.Drawing.Color.Transparent;
			this.lblInfoCaption.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblInfoCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.lblInfoCaption.Location = new System.Drawing.Point(25, 19);
			this.lblInfoCaption.Margin = new System.Windows.Forms.Padding(3);
			this.lblInfoCaption.Name = "lblInfoCaption";
			this.lblInfoCaption.Size = new System.Drawing.Size(231, 27);
			this.lblInfoCaption.TabIndex = 18;
			this.lblInfoCaption.Text = "Základní informace k tarifům";
			this.lblInfoCaption.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblTarifyCaption
			// 
			this.lblTarifyCaption.BackColor = System.Drawing.Color.Transparent;
			this.lblTarifyCaption.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblTarifyCaption.Font = new System.Drawing.Font("Verdana", 10.2F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.lblTarifyCaption.Location = new System.Drawing.Point(25, 207);
			this.lblTarifyCaption.Margin = new System.Windows.Forms.Padding(3);
			this.lblTarifyCaption.Name = "lblTarifyCaption";
			this.lblTarifyCaption.Padding = new System.Windows.Forms.Padding(2);
			this.lblTarifyCaption.Size = new System.Drawing.Size(231, 22);
			this.lblTarifyCaption.TabIndex = 10;
			this.lblTarifyCaption.Text = "Úroveň služby";
			this.lblTarifyCaption.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// checkAgreement
			// 
			this.checkAgreement.BackColor = System.Drawing.Color.Transparent;
			this.layout.SetColumnSpan(this.checkAgreement, 5);
			this.checkAgreement.Dock = System.Windows.Forms.DockStyle.Fill;
			this.checkAgreement.Location = new System.Drawing.Point(4, 292);
			this.checkAgreement.Margin = new System.Windows.Forms.Padding(4);
			this.checkAgreement.Name = "checkAgreement";
			this.checkAgreement.Size = new System.Drawing.Size(630, 41);
			this.checkAgreement.TabIndex = 20;
			this.checkAgreement.Visible = false;
			this.checkAgreement.WrapCertificateInfo = true;
			this.checkAgreement.AgreementChanged += new System.EventHandler(this.OnAgreementChanged_checkAgreement);
			// 
			// lblICO
			// 
			this.lblICO.AutoSize = true;
			this.lblICO.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblICO.Enabled = false;
			this.lblICO.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.lblICO.Location = new System.Drawing.Point(262, 19);
			this.lblICO.Margin = new System.Windows.Forms.Padding(3);
			this.lblICO.Name = "lblICO";
			this.lblICO.Size = new System.Drawing.Size(276, 27);
			this.lblICO.TabIndex = 23;
			this.lblICO.Text = "IČ vlastníka účtu:";
			this.lblICO.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lblICO.Visible = false;
			// 
			// rbBasic
			// 
			this.rbBasic.BackColor = System.Drawing.Color.Transparent;
			this.layout.SetColumnSpan(this.rbBasic, 2);
			this.rbBasic.Dock = System.Windows.Forms.DockStyle.Fill;
			this.rbBasic.Font = new System.Drawing.Font("Verdana", 10.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.rbBasic.Location = new System.Drawing.Point(261, 206);
			this.rbBasic.Margin = new System.Windows.Forms.Padding(2);
			this.rbBasic.Name = "rbBasic";
			this.rbBasic.Size = new System.Drawing.Size(360, 24);
			this.rbBasic.TabIndex = 8;
			this.rbBasic.Text = "CLICKBOX BASIC";
			this.rbBasic.UseVisualStyleBackColor = false;
			this.rbBasic.CheckedChanged += new System.EventHandler(this.SetEnableForOkButton);
			// 
			// rbPlus
			// 
			this.rbPlus.BackColor = System.Drawing.Color.Transparent;
			this.layout.SetColumnSpan(this.rbPlus, 2);
			this.rbPlus.Dock = System.Windows.Forms.DockStyle.Fill;
			this.rbPlus.Font = new System.Drawing.Font("Verdana", 10.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.rbPlus.Location = new System.Drawing.Point(261, 234);
			this.rbPlus.Margin = new System.Windows.Forms.Padding(2);
			this.rbPlus.Name = "rbPlus";
			this.rbPlus.Size = new System.Drawing.Size(360, 24);
			this.rbPlus.TabIndex = 9;
			this.rbPlus.Text = "CLICKBOX PLUS";
			this.rbPlus.UseVisualStyleBackColor = false;
			this.rbPlus.CheckedChanged += new System.EventHandler(this.SetEnableForOkButton);
			// 
			// rbPro
			// 
			this.rbPro.BackColor = System.Drawing.Color.Transparent;
			this.layout.SetColumnSpan(this.rbPro, 2);
			this.rbPro.Dock = System.Windows.Forms.DockStyle.Fill;
			this.rbPro.Font = new System.Drawing.Font("Verdana", 10.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.rbPro.Location = new System.Drawing.Point(261, 262);
			this.rbPro.Margin = new System.Windows.Forms.Padding(2);
			this.rbPro.Name = "rbPro";
			this.rbPro.Size = new System.Drawing.Size(360, 24);
			this.rbPro.TabIndex = 13;
			this.rbPro.Text = "CLICKBOX PRO";
			this.rbPro.UseVisualStyleBackColor = false;
			this.rbPro.CheckedChanged += new System.EventHandler(this.SetEnableForOkButton);
			// 
			// teICO
			// 
			this.teICO.Dock = System.Windows.Forms.DockStyle.Fill;
			this.teICO.Enabled = false;
			this.teICO.Location = new System.Drawing.Point(544, 24);
			this.teICO.Margin = new System.Windows.Forms.Padding(3, 8, 3, 3);
			this.teICO.MaxLength = 8;
			this.teICO.Name = "teICO";
			this.teICO.Size = new System.Drawing.Size(76, 20);
			this.teICO.TabIndex = 22;
			this.teICO.Visible = false;
			this.teICO.Leave += new System.EventHandler(this.OnLeave_teICO);
			// 
			// pnlButtons
			// 
			this.pnlButtons.Angle = 90F;
			this.pnlButtons.BackColor = System.Drawing.Color.Transparent;
			this.pnlButtons.Controls.Add(this.btnWhyNotChange);
			this.pnlButtons.Controls.Add(this.btnCeník);
			this.pnlButtons.Controls.Add(this.btnCancel);
			this.pnlButtons.Controls.Add(this.btnOK);
			this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlButtons.FromColor = System.Drawing.Color.Transparent;
			this.pnlButtons.Location = new System.Drawing.Point(0, 337);
			this.pnlButtons.Name = "pnlButtons";
			this.pnlButtons.Size = new System.Drawing.Size(638, 46);
			this.pnlButtons.TabIndex = 0;
			// 
			// btnWhyNotChange
			// 
			this.btnWhyNotChange.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.btnWhyNotChange.Location = new System.Drawing.Point(121, 10);
			this.btnWhyNotChange.Name = "btnWhyNotChange";
			this.btnWhyNotChange.Size = new System.Drawing.Size(199, 26);
			this.btnWhyNotChange.TabIndex = 3;
			this.btnWhyNotChange.Tag = "10";
			this.btnWhyNotChange.Text = "Proč nemohu nastavit úroveň služby?";
			this.btnWhyNotChange.UseVisualStyleBackColor = true;
			this.btnWhyNotChange.Visible = false;
			this.btnWhyNotChange.Click += new System.EventHandler(this.OnClick_btnWhyNotChange);
			// 
			// btnCeník
			// 
			this.btnCeník.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.btnCeník.Location = new System.Drawing.Point(12, 10);
			this.btnCeník.Name = "btnCeník";
			this.btnCeník.Size = new System.Drawing.Size(103, 26);
			this.btnCeník.TabIndex = 2;
			this.btnCeník.Tag = "10";
			this.btnCeník.Text = "Cenik";
			this.btnCeník.UseVisualStyleBackColor = true;
			this.btnCeník.Click += new System.EventHandler(this.OnClick_btnCeník);
			// 
			// ChangeTarifForm
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(638, 383);
			this.Controls.Add(this.plnForm);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ChangeTarifForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "VALVIVEX CLICKBOX - Změna úrovně služby pro SAPID {0}";
			this.plnForm.ResumeLayout(false);
			this.pnlAbout.ResumeLayout(false);
			this.layout.ResumeLayout(false);
			this.layout.PerformLayout();
			this.pnlButtons.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
