namespace valvivex.clickbox
{
    partial class RegistrationErrorControl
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
            this.btnRepair = new System.Windows.Forms.Button();
            this.pnlButtons = new valvivex.clickbox.UI.Controls.GradientPanel();
            this.btnClose = new System.Windows.Forms.Button();
            this.pnlMain = new valvivex.clickbox.UI.Controls.GradientPanel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.pnlProgress = new System.Windows.Forms.Panel();
            this.lblDetail = new System.Windows.Forms.Label();
            this.lblError = new System.Windows.Forms.Label();
            this.pnlButtons.SuspendLayout();
            this.pnlMain.SuspendLayout();
            this.panel2.SuspendLayout();
            this.pnlProgress.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnRepair
            // 
            this.btnRepair.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.btnRepair.BackColor = System.Drawing.SystemColors.Control;
            this.btnRepair.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnRepair.Location = new System.Drawing.Point(80, 6);
            this.btnRepair.Name = "btnRepair";
            this.btnRepair.Size = new System.Drawing.Size(641, 30);
            this.btnRepair.TabIndex = 16;
            this.btnRepair.Text = "Opravit údaje";
            this.btnRepair.UseVisualStyleBackColor = false;
            this.btnRepair.Click += new System.EventHandler(this.btnRepair_Click);
            // 
            // pnlButtons
            // 
            this.pnlButtons.Angle = 180F;
            this.pnlButtons.BackColor = System.Drawing.Color.White;
            this.pnlButtons.Controls.Add(this.btnClose);
            this.pnlButtons.Controls.Add(this.btnRepair);
            this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlButtons.ForeColor = System.Drawing.SystemColors.ControlText;
            this.pnlButtons.FromColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.pnlButtons.Location = new System.Drawing.Point(0, 504);
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Size = new System.Drawing.Size(840, 46);
            this.pnlButtons.TabIndex = 17;
            // 
            // btnClose
            // 
            this.btnClose.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnClose.BackColor = System.Drawing.SystemColors.Control;
            this.btnClose.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnClose.Location = new System.Drawing.Point(729, 6);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(102, 30);
            this.btnClose.TabIndex = 17;
            this.btnClose.Text = "Zavřít";
            this.btnClose.UseVisualStyleBackColor = false;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // pnlMain
            // 
            this.pnlMain.Angle = 0F;
            this.pnlMain.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.pnlMain.Controls.Add(this.panel2);
            this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMain.FromColor = System.Drawing.Color.White;
            this.pnlMain.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.pnlMain.Location = new System.Drawing.Point(0, 0);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(840, 504);
            this.pnlMain.TabIndex = 18;
            // 
            // panel2
            // 
            this.panel2.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.panel2.BackColor = System.Drawing.Color.White;
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.pnlProgress);
            this.panel2.Controls.Add(this.lblError);
            this.panel2.Location = new System.Drawing.Point(157, 106);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(527, 293);
            this.panel2.TabIndex = 19;
            // 
            // pnlProgress
            // 
            this.pnlProgress.BackColor = System.Drawing.Color.White;
            this.pnlProgress.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlProgress.Controls.Add(this.lblDetail);
            this.pnlProgress.Location = new System.Drawing.Point(11, 52);
            this.pnlProgress.Name = "pnlProgress";
            this.pnlProgress.Size = new System.Drawing.Size(507, 214);
            this.pnlProgress.TabIndex = 20;
            // 
            // lblDetail
            // 
            this.lblDetail.BackColor = System.Drawing.Color.White;
            this.lblDetail.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblDetail.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
            this.lblDetail.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblDetail.Location = new System.Drawing.Point(0, 0);
            this.lblDetail.Name = "lblDetail";
            this.lblDetail.Padding = new System.Windows.Forms.Padding(25);
            this.lblDetail.Size = new System.Drawing.Size(505, 212);
            this.lblDetail.TabIndex = 12;
            this.lblDetail.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblError
            // 
            this.lblError.BackColor = System.Drawing.Color.Transparent;
            this.lblError.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblError.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 238);
            this.lblError.ForeColor = System.Drawing.Color.Red;
            this.lblError.Location = new System.Drawing.Point(0, 0);
            this.lblError.Name = "lblError";
            this.lblError.Size = new System.Drawing.Size(525, 46);
            this.lblError.TabIndex = 19;
            this.lblError.Text = "Při registraci došlo k neočekávané chybě...";
            this.lblError.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // RegistrationErrorControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlMain);
            this.Controls.Add(this.pnlButtons);
            this.Name = "RegistrationErrorControl";
            this.Size = new System.Drawing.Size(840, 550);
            this.Load += new System.EventHandler(this.RegistrationErrorControl_Load);
            this.pnlButtons.ResumeLayout(false);
            this.pnlMain.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.pnlProgress.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        public System.Windows.Forms.Button btnRepair;
        private valvivex.clickbox.UI.Controls.GradientPanel pnlButtons;
        public System.Windows.Forms.Button btnClose;
        private valvivex.clickbox.UI.Controls.GradientPanel pnlMain;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel pnlProgress;
        private System.Windows.Forms.Label lblDetail;
        private System.Windows.Forms.Label lblError;
    }
}
