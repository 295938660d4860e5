namespace valvivex.clickbox.UI.Forms
{
    partial class CustomerDetailControl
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

        private void InitializeComponent()
        {
            this.pnlOrganization = new valvivex.clickbox.UI.Controls.GradientPanel();
            this.pnlShortLine = new System.Windows.Forms.Panel();
            this.layout = new System.Windows.Forms.TableLayoutPanel();
            this.lblICO = new System.Windows.Forms.Label();
            this.teSidlo = new System.Windows.Forms.TextBox();
            this.lblSidlo_Asterisk = new System.Windows.Forms.Label();
            this.teValvivexNumber = new System.Windows.Forms.TextBox();
            this.cbIco = new System.Windows.Forms.ComboBox();
            this.teSapID = new System.Windows.Forms.TextBox();
            this.lblNazevOrganizace = new System.Windows.Forms.Label();
            this.teOrganizationName = new System.Windows.Forms.TextBox();
            this.lblSidloCaption = new System.Windows.Forms.Label();
            this.lblValvivexNumber = new System.Windows.Forms.Label();
            this.lblSapID = new System.Windows.Forms.Label();
            this.lblOrganizationIco_Asterisk = new System.Windows.Forms.Label();
            this.lblOrganizationName_Asterisk = new System.Windows.Forms.Label();
            this.pnlOrganization.SuspendLayout();
            this.layout.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlOrganization
            // 
            this.pnlOrganization.Angle = 0F;
            this.pnlOrganization.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.pnlOrganization.Controls.Add(this.pnlShortLine);
            this.pnlOrganization.Controls.Add(this.layout);
            this.pnlOrganization.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlOrganization.FromColor = System.Drawing.Color.White;
            this.pnlOrganization.Location = new System.Drawing.Point(0, 0);
            this.pnlOrganization.Margin = new System.Windows.Forms.Padding(4);
            this.pnlOrganization.Name = "pnlOrganization";
            this.pnlOrganization.Size = new System.Drawing.Size(1113, 135);
            this.pnlOrganization.TabIndex = 2;
            // 
            // pnlShortLine
            // 
            this.pnlShortLine.Location = new System.Drawing.Point(4, 84);
            this.pnlShortLine.Margin = new System.Windows.Forms.Padding(4);
            this.pnlShortLine.Name = "pnlShortLine";
            this.pnlShortLine.Size = new System.Drawing.Size(1116, 2);
            this.pnlShortLine.TabIndex = 84;
            this.pnlShortLine.Visible = false;
            // 
            // layout
            // 
            this.layout.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.layout.BackColor = System.Drawing.Color.Transparent;
            this.layout.ColumnCount = 6;
            this.layout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 173F));
            this.layout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.layout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.layout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 157F));
            this.layout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 207F));
            this.layout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.layout.Controls.Add(this.lblICO, 0, 0);
            this.layout.Controls.Add(this.teSidlo, 1, 2);
            this.layout.Controls.Add(this.lblSidlo_Asterisk, 5, 2);
            this.layout.Controls.Add(this.teValvivexNumber, 4, 1);
            this.layout.Controls.Add(this.cbIco, 1, 0);
            this.layout.Controls.Add(this.teSapID, 4, 0);
            this.layout.Controls.Add(this.lblNazevOrganizace, 0, 1);
            this.layout.Controls.Add(this.teOrganizationName, 1, 1);
            this.layout.Controls.Add(this.lblSidloCaption, 0, 2);
            this.layout.Controls.Add(this.lblValvivexNumber, 3, 1);
            this.layout.Controls.Add(this.lblSapID, 3, 0);
            this.layout.Controls.Add(this.lblOrganizationIco_Asterisk, 2, 0);
            this.layout.Controls.Add(this.lblOrganizationName_Asterisk, 2, 1);
            this.layout.Location = new System.Drawing.Point(20, 23);
            this.layout.Margin = new System.Windows.Forms.Padding(4);
            this.layout.Name = "layout";
            this.layout.RowCount = 3;
            this.layout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.layout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.layout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.layout.Size = new System.Drawing.Size(1048, 94);
            this.layout.TabIndex = 83;
            // 
            // lblICO
            // 
            this.lblICO.AutoSize = true;
            this.lblICO.BackColor = System.Drawing.Color.Transparent;
            this.lblICO.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblICO.Location = new System.Drawing.Point(3, 2);
            this.lblICO.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.lblICO.Name = "lblICO";
            this.lblICO.Size = new System.Drawing.Size(167, 27);
            this.lblICO.TabIndex = 67;
            this.lblICO.Text = "IČ organizace:";
            this.lblICO.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // teSidlo
            // 
            this.teSidlo.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.teSidlo.BackColor = System.Drawing.SystemColors.Window;
            this.layout.SetColumnSpan(this.teSidlo, 4);
            this.teSidlo.Location = new System.Drawing.Point(177, 66);
            this.teSidlo.Margin = new System.Windows.Forms.Padding(4);
            this.teSidlo.Name = "teSidlo";
            this.teSidlo.Size = new System.Drawing.Size(843, 22);
            this.teSidlo.TabIndex = 2;
            this.teSidlo.Tag = "10|lblSidloCaption";
            // 
            // lblSidlo_Asterisk
            // 
            this.lblSidlo_Asterisk.AutoSize = true;
            this.lblSidlo_Asterisk.BackColor = System.Drawing.Color.Transparent;
            this.lblSidlo_Asterisk.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblSidlo_Asterisk.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblSidlo_Asterisk.ForeColor = System.Drawing.Color.Red;
            this.lblSidlo_Asterisk.Location = new System.Drawing.Point(1024, 64);
            this.lblSidlo_Asterisk.Margin = new System.Windows.Forms.Padding(0, 2, 3, 2);
            this.lblSidlo_Asterisk.Name = "lblSidlo_Asterisk";
            this.lblSidlo_Asterisk.Size = new System.Drawing.Size(16, 28);
            this.lblSidlo_Asterisk.TabIndex = 82;
            this.lblSidlo_Asterisk.Tag = "0";
            this.lblSidlo_Asterisk.Text = "*";
            // 
            // teValvivexNumber
            // 
            this.teValvivexNumber.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.teValvivexNumber.BackColor = System.Drawing.SystemColors.Window;
            this.teValvivexNumber.Enabled = false;
            this.teValvivexNumber.Location = new System.Drawing.Point(821, 35);
            this.teValvivexNumber.Margin = new System.Windows.Forms.Padding(4);
            this.teValvivexNumber.Name = "teValvivexNumber";
            this.teValvivexNumber.Size = new System.Drawing.Size(199, 22);
            this.teValvivexNumber.TabIndex = 4;
            // 
            // cbIco
            // 
            this.cbIco.BackColor = System.Drawing.SystemColors.Window;
            this.cbIco.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbIco.FormattingEnabled = true;
            this.cbIco.Location = new System.Drawing.Point(177, 4);
            this.cbIco.Margin = new System.Windows.Forms.Padding(4);
            this.cbIco.MaxLength = 8;
            this.cbIco.Name = "cbIco";
            this.cbIco.Size = new System.Drawing.Size(453, 24);
            this.cbIco.TabIndex = 0;
            this.cbIco.Tag = "10|lblICO";
            this.cbIco.TextChanged += new System.EventHandler(this.OnTextChanged_cbIco);
            this.cbIco.Leave += new System.EventHandler(this.OnLeave_cbIco);
            // 
            // teSapID
            // 
            this.teSapID.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.teSapID.BackColor = System.Drawing.SystemColors.Window;
            this.teSapID.Enabled = false;
            this.teSapID.Location = new System.Drawing.Point(821, 4);
            this.teSapID.Margin = new System.Windows.Forms.Padding(4);
            this.teSapID.Name = "teSapID";
            this.teSapID.Size = new System.Drawing.Size(199, 22);
            this.teSapID.TabIndex = 3;
            this.teSapID.Tag = "";
            // 
            // lblNazevOrganizace
            // 
            this.lblNazevOrganizace.AutoSize = true;
            this.lblNazevOrganizace.BackColor = System.Drawing.Color.Transparent;
            this.lblNazevOrganizace.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblNazevOrganizace.Location = new System.Drawing.Point(3, 33);
            this.lblNazevOrganizace.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.lblNazevOrganizace.Name = "lblNazevOrganizace";
            this.lblNazevOrganizace.Size = new System.Drawing.Size(167, 27);
            this.lblNazevOrganizace.TabIndex = 64;
            this.lblNazevOrganizace.Text = "Název organizace:";
            this.lblNazevOrganizace.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // teOrganizationName
            // 
            this.teOrganizationName.BackColor = System.Drawing.SystemColors.Window;
            this.teOrganizationName.Location = new System.Drawing.Point(177, 35);
            this.teOrganizationName.Margin = new System.Windows.Forms.Padding(4);
            this.teOrganizationName.Name = "teOrganizationName";
            this.teOrganizationName.Size = new System.Drawing.Size(453, 22);
            this.teOrganizationName.TabIndex = 1;
            this.teOrganizationName.Tag = "10|lblNazevOrganizace";
            this.teOrganizationName.Leave += new System.EventHandler(this.OnLeave_teOrganizationName);
            // 
            // lblSidloCaption
            // 
            this.lblSidloCaption.AutoSize = true;
            this.lblSidloCaption.BackColor = System.Drawing.Color.Transparent;
            this.lblSidloCaption.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblSidloCaption.Location = new System.Drawing.Point(3, 64);
            this.lblSidloCaption.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.lblSidloCaption.Name = "lblSidloCaption";
            this.lblSidloCaption.Size = new System.Drawing.Size(167, 28);
            this.lblSidloCaption.TabIndex = 80;
            this.lblSidloCaption.Text = "Sídlo organizace:";
            this.lblSidloCaption.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblValvivexNumber
            // 
            this.lblValvivexNumber.BackColor = System.Drawing.Color.Transparent;
            this.lblValvivexNumber.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblValvivexNumber.Location = new System.Drawing.Point(663, 33);
            this.lblValvivexNumber.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.lblValvivexNumber.Name = "lblValvivexNumber";
            this.lblValvivexNumber.Size = new System.Drawing.Size(151, 27);
            this.lblValvivexNumber.TabIndex = 77;
            this.lblValvivexNumber.Text = "VALVIVEX NUMBER:";
            this.lblValvivexNumber.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblSapID
            // 
            this.lblSapID.BackColor = System.Drawing.Color.Transparent;
            this.lblSapID.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblSapID.Location = new System.Drawing.Point(663, 2);
            this.lblSapID.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.lblSapID.Name = "lblSapID";
            this.lblSapID.Size = new System.Drawing.Size(151, 27);
            this.lblSapID.TabIndex = 70;
            this.lblSapID.Text = "VALVIVEX SAP ID:";
            this.lblSapID.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblOrganizationIco_Asterisk
            // 
            this.lblOrganizationIco_Asterisk.AutoSize = true;
            this.lblOrganizationIco_Asterisk.BackColor = System.Drawing.Color.Transparent;
            this.lblOrganizationIco_Asterisk.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblOrganizationIco_Asterisk.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblOrganizationIco_Asterisk.ForeColor = System.Drawing.Color.Red;
            this.lblOrganizationIco_Asterisk.Location = new System.Drawing.Point(636, 2);
            this.lblOrganizationIco_Asterisk.Margin = new System.Windows.Forms.Padding(0, 2, 3, 2);
            this.lblOrganizationIco_Asterisk.Name = "lblOrganizationIco_Asterisk";
            this.lblOrganizationIco_Asterisk.Size = new System.Drawing.Size(16, 27);
            this.lblOrganizationIco_Asterisk.TabIndex = 73;
            this.lblOrganizationIco_Asterisk.Tag = "0";
            this.lblOrganizationIco_Asterisk.Text = "*";
            // 
            // lblOrganizationName_Asterisk
            // 
            this.lblOrganizationName_Asterisk.AutoSize = true;
            this.lblOrganizationName_Asterisk.BackColor = System.Drawing.Color.Transparent;
            this.lblOrganizationName_Asterisk.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblOrganizationName_Asterisk.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblOrganizationName_Asterisk.ForeColor = System.Drawing.Color.Red;
            this.lblOrganizationName_Asterisk.Location = new System.Drawing.Point(636, 33);
            this.lblOrganizationName_Asterisk.Margin = new System.Windows.Forms.Padding(0, 2, 3, 2);
            this.lblOrganizationName_Asterisk.Name = "lblOrganizationName_Asterisk";
            this.lblOrganizationName_Asterisk.Size = new System.Drawing.Size(16, 27);
            this.lblOrganizationName_Asterisk.TabIndex = 72;
            this.lblOrganizationName_Asterisk.Tag = "0";
            this.lblOrganizationName_Asterisk.Text = "*";
            // 
            // CustomerDetailControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlOrganization);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "CustomerDetailControl";
            this.Size = new System.Drawing.Size(1113, 135);
            this.pnlOrganization.ResumeLayout(false);
            this.layout.ResumeLayout(false);
            this.layout.PerformLayout();
            this.ResumeLayout(false);
        }

        private valvivex.clickbox.UI.Controls.GradientPanel pnlOrganization;
        private System.Windows.Forms.Label lblSidlo_Asterisk;
        private System.Windows.Forms.TextBox teSidlo;
        private System.Windows.Forms.Label lblSidloCaption;
        public System.Windows.Forms.Label lblValvivexNumber;
        public System.Windows.Forms.TextBox teValvivexNumber;
        private System.Windows.Forms.TextBox teSapID;
        private System.Windows.Forms.Label lblSapID;
        private System.Windows.Forms.Label lblICO;
        private System.Windows.Forms.TextBox teOrganizationName;
        private System.Windows.Forms.Label lblNazevOrganizace;
        private System.Windows.Forms.Label lblOrganizationName_Asterisk;
        private System.Windows.Forms.Label lblOrganizationIco_Asterisk;
        public System.Windows.Forms.ComboBox cbIco;
        private System.Windows.Forms.TableLayoutPanel layout;
        private System.Windows.Forms.Panel pnlShortLine;
    }
}
