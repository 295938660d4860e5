namespace valvivex.clickbox
{
    partial class RegistrationSuccessControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.pnlButtons = new valvivex.clickbox.UI.Controls.GradientPanel();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnSaveAttachments = new System.Windows.Forms.Button();
            this.pnlMain = new valvivex.clickbox.UI.Controls.GradientPanel();
            this.plnMessage = new System.Windows.Forms.Panel();
            this.webInfo = new System.Windows.Forms.WebBrowser();
            this.pnlButtons.SuspendLayout();
            this.pnlMain.SuspendLayout();
            this.plnMessage.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlButtons
            // 
            this.pnlButtons.Angle = 180F;
            this.pnlButtons.BackColor = System.Drawing.Color.White;
            this.pnlButtons.Controls.Add(this.btnClose);
            this.pnlButtons.Controls.Add(this.btnSaveAttachments);
            this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlButtons.FromColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.pnlButtons.Location = new System.Drawing.Point(0, 504);
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Size = new System.Drawing.Size(840, 46);
            this.pnlButtons.TabIndex = 18;
            // 
            // btnClose
            // 
            this.btnClose.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnClose.Location = new System.Drawing.Point(729, 6);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(102, 30);
            this.btnClose.TabIndex = 17;
            this.btnClose.Text = "Zavřít";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnSaveAttachments
            // 
            this.btnSaveAttachments.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.btnSaveAttachments.Location = new System.Drawing.Point(80, 6);
            this.btnSaveAttachments.Name = "btnSaveAttachments";
            this.btnSaveAttachments.Size = new System.Drawing.Size(641, 30);
            this.btnSaveAttachments.TabIndex = 16;
            this.btnSaveAttachments.Text = "Uložit přílohy";
            this.btnSaveAttachments.UseVisualStyleBackColor = true;
            this.btnSaveAttachments.Visible = false;
            // 
            // pnlMain
            // 
            this.pnlMain.Angle = 180F;
            this.pnlMain.BackColor = System.Drawing.Color.White;
            this.pnlMain.Controls.Add(this.plnMessage);
            this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMain.FromColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.pnlMain.Location = new System.Drawing.Point(0, 0);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(840, 504);
            this.pnlMain.TabIndex = 19;
            // 
            // plnMessage
            // 
            this.plnMessage.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.plnMessage.BackColor = System.Drawing.Color.White;
            this.plnMessage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.plnMessage.Controls.Add(this.webInfo);
            this.plnMessage.Location = new System.Drawing.Point(154, 109);
            this.plnMessage.Name = "plnMessage";
            this.plnMessage.Size = new System.Drawing.Size(532, 286);
            this.plnMessage.TabIndex = 20;
            // 
            // webInfo
            // 
            this.webInfo.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.webInfo.IsWebBrowserContextMenuEnabled = false;
            this.webInfo.Location = new System.Drawing.Point(8, 9);
            this.webInfo.MinimumSize = new System.Drawing.Size(20, 20);
            this.webInfo.Name = "webInfo";
            this.webInfo.ScrollBarsEnabled = false;
            this.webInfo.Size = new System.Drawing.Size(514, 266);
            this.webInfo.TabIndex = 20;
            this.webInfo.WebBrowserShortcutsEnabled = false;
            // 
            // RegistrationSuccessControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.pnlMain);
            this.Controls.Add(this.pnlButtons);
            this.Name = "RegistrationSuccessControl";
            this.Size = new System.Drawing.Size(840, 550);
            this.pnlButtons.ResumeLayout(false);
            this.pnlMain.ResumeLayout(false);
            this.plnMessage.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private valvivex.clickbox.UI.Controls.GradientPanel pnlButtons;
        public System.Windows.Forms.Button btnClose;
        public System.Windows.Forms.Button btnSaveAttachments;
        private valvivex.clickbox.UI.Controls.GradientPanel pnlMain;
        private System.Windows.Forms.Panel plnMessage;
        private System.Windows.Forms.WebBrowser webInfo;
    }
}
