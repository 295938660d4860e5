namespace valvivex.clickbox.UI.Forms
{
    partial class RegisterFormStandalone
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RegisterFormStandalone));
            this.pnlProductLogo = new System.Windows.Forms.Panel();
            this.imgClickboxLogo = new System.Windows.Forms.PictureBox();
            this.imgProductLogo = new System.Windows.Forms.PictureBox();
            this.regForm = new RegistrFormControl();
            this.pnlProductLogo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imgClickboxLogo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgProductLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlProductLogo
            // 
            this.pnlProductLogo.BackColor = System.Drawing.Color.White;
            this.pnlProductLogo.Controls.Add(this.imgClickboxLogo);
            this.pnlProductLogo.Controls.Add(this.imgProductLogo);
            this.pnlProductLogo.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlProductLogo.Location = new System.Drawing.Point(0, 0);
            this.pnlProductLogo.Name = "pnlProductLogo";
            this.pnlProductLogo.Size = new System.Drawing.Size(838, 126);
            this.pnlProductLogo.TabIndex = 0;
            // 
            // imgClickboxLogo
            // 
            this.imgClickboxLogo.Dock = System.Windows.Forms.DockStyle.Right;
            this.imgClickboxLogo.Image = ((System.Drawing.Image)(resources.GetObject("imgClickboxLogo.Image")));
            this.imgClickboxLogo.Location = new System.Drawing.Point(697, 0);
            this.imgClickboxLogo.Name = "imgClickboxLogo";
            this.imgClickboxLogo.Size = new System.Drawing.Size(141, 126);
            this.imgClickboxLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.imgClickboxLogo.TabIndex = 1;
            this.imgClickboxLogo.TabStop = false;
            // 
            // imgProductLogo
            // 
            this.imgProductLogo.Dock = System.Windows.Forms.DockStyle.Left;
            this.imgProductLogo.Image = ((System.Drawing.Image)(resources.GetObject("imgProductLogo.Image")));
            this.imgProductLogo.Location = new System.Drawing.Point(0, 0);
            this.imgProductLogo.Name = "imgProductLogo";
            this.imgProductLogo.Size = new System.Drawing.Size(404, 126);
            this.imgProductLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.imgProductLogo.TabIndex = 0;
            this.imgProductLogo.TabStop = false;
            // 
            // regForm
            // 
            this.regForm.Dock = System.Windows.Forms.DockStyle.Fill;
            this.regForm.IsEdited = true;
            this.regForm.Location = new System.Drawing.Point(0, 126);
            this.regForm.Name = "regForm";
            this.regForm.Size = new System.Drawing.Size(838, 615);
            this.regForm.TabIndex = 1;
            this.regForm.TestAccount = false;
            this.regForm.Load += new System.EventHandler(this.regForm_Load);
            // 
            // RegisterFormStandalone
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(838, 741);
            this.Controls.Add(this.regForm);
            this.Controls.Add(this.pnlProductLogo);
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "RegisterFormStandalone";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.RegisterFormFromAis_FormClosing);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RegisterFormStandalone_KeyDown);
            this.pnlProductLogo.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.imgClickboxLogo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgProductLogo)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel pnlProductLogo;
        private RegistrFormControl regForm;
        private System.Windows.Forms.PictureBox imgClickboxLogo;
        private System.Windows.Forms.PictureBox imgProductLogo;
    }
}
