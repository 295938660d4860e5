namespace valvivex.clickbox
{
    partial class ShowProgressCustom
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
            this.panel1 = new valvivex.clickbox.UI.Controls.GradientPanel();
            this.pnlProgress = new System.Windows.Forms.Panel();
            this.lblProcessName = new System.Windows.Forms.Label();
            this.pbStav = new System.Windows.Forms.ProgressBar();
            this.lblAbout = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.pnlProgress.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Angle = 0F;
            this.panel1.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.panel1.Controls.Add(this.pnlProgress);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.FromColor = System.Drawing.Color.White;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(580, 409);
            this.panel1.TabIndex = 0;
            // 
            // pnlProgress
            // 
            this.pnlProgress.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.pnlProgress.BackColor = System.Drawing.Color.White;
            this.pnlProgress.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlProgress.Controls.Add(this.lblProcessName);
            this.pnlProgress.Controls.Add(this.pbStav);
            this.pnlProgress.Controls.Add(this.lblAbout);
            this.pnlProgress.Location = new System.Drawing.Point(86, 94);
            this.pnlProgress.Name = "pnlProgress";
            this.pnlProgress.Size = new System.Drawing.Size(409, 204);
            this.pnlProgress.TabIndex = 1;
            // 
            // lblProcessName
            // 
            this.lblProcessName.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.lblProcessName.AutoSize = true;
            this.lblProcessName.Location = new System.Drawing.Point(9, 153);
            this.lblProcessName.Name = "lblProcessName";
            this.lblProcessName.Size = new System.Drawing.Size(59, 13);
            this.lblProcessName.TabIndex = 14;
            this.lblProcessName.Text = "Inicializace";
            // 
            // pbStav
            // 
            this.pbStav.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.pbStav.BackColor = System.Drawing.SystemColors.Control;
            this.pbStav.Location = new System.Drawing.Point(12, 169);
            this.pbStav.Maximum = 6;
            this.pbStav.Name = "pbStav";
            this.pbStav.Size = new System.Drawing.Size(380, 20);
            this.pbStav.Step = 1;
            this.pbStav.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.pbStav.TabIndex = 13;
            // 
            // lblAbout
            // 
            this.lblAbout.BackColor = System.Drawing.Color.White;
            this.lblAbout.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 238);
            this.lblAbout.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblAbout.Location = new System.Drawing.Point(30, 15);
            this.lblAbout.Name = "lblAbout";
            this.lblAbout.Size = new System.Drawing.Size(345, 115);
            this.lblAbout.TabIndex = 12;
            this.lblAbout.Text = "Vyčkejte prosím, probíhají jednotlivé kroky registrace instituce.\r\nPo ukončení registrace bude něco.";
            this.lblAbout.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ShowProgressCustom
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panel1);
            this.Name = "ShowProgressCustom";
            this.Size = new System.Drawing.Size(580, 409);
            this.panel1.ResumeLayout(false);
            this.pnlProgress.ResumeLayout(false);
            this.pnlProgress.PerformLayout();
            this.ResumeLayout(false);
        }

        private valvivex.clickbox.UI.Controls.GradientPanel panel1;
        private System.Windows.Forms.Panel pnlProgress;
        private System.Windows.Forms.Label lblProcessName;
        private System.Windows.Forms.ProgressBar pbStav;
        private System.Windows.Forms.Label lblAbout;
    }
}
