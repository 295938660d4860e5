namespace valvivex.clickbox.UI.Forms
{
    partial class RegisterFormFromAis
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
            this.regForm = new RegistrFormControl();
            this.SuspendLayout();
            // 
            // regForm
            // 
            this.regForm.Location = new System.Drawing.Point(0, 0);
            this.regForm.Name = "regForm";
            this.regForm.Size = new System.Drawing.Size(841, 639);
            this.regForm.TabIndex = 0;
            // 
            // RegisterFormFromAis
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(841, 639);
            this.Controls.Add(this.regForm);
            this.Location = new System.Drawing.Point(0, 0);
            this.Margin = new System.Windows.Forms.Padding(48, 22, 48, 22);
            this.Name = "RegisterFormFromAis";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.RegisterFormFromAis_FormClosing);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RegisterFormFromAis_KeyDown);
            this.ResumeLayout(false);
        }

        public RegistrFormControl regForm;
    }
}
