namespace progressbarServerupdates
{
    partial class Form1
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.RichTextBox richTextBox1;
        private System.Windows.Forms.Button detailButton;
        private System.Windows.Forms.Label progresLabel;
        private System.Windows.Forms.ProgressBar progressBar2;
        private System.Windows.Forms.Label logLabel;
        private System.Windows.Forms.Label failLabel;
        private System.Windows.Forms.Label actionLabel;
        private System.Windows.Forms.Button ok;
        private System.Windows.Forms.Button continuebtn;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button button1;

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
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.lblStatus = new System.Windows.Forms.Label();
            this.richTextBox1 = new System.Windows.Forms.RichTextBox();
            this.detailButton = new System.Windows.Forms.Button();
            this.progresLabel = new System.Windows.Forms.Label();
            this.progressBar2 = new System.Windows.Forms.ProgressBar();
            this.logLabel = new System.Windows.Forms.Label();
            this.failLabel = new System.Windows.Forms.Label();
            this.actionLabel = new System.Windows.Forms.Label();
            this.ok = new System.Windows.Forms.Button();
            this.continuebtn = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(23, 133);
            this.progressBar1.Margin = new System.Windows.Forms.Padding(4);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(361, 28);
            this.progressBar1.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.progressBar1.TabIndex = 1;
            // 
            // lblStatus
            // 
            this.lblStatus.AllowDrop = true;
            this.lblStatus.AutoSize = true;
            this.lblStatus.Font = new System.Drawing.Font("Calibri", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStatus.ForeColor = System.Drawing.Color.Black;
            this.lblStatus.Location = new System.Drawing.Point(23, 21);
            this.lblStatus.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(126, 27);
            this.lblStatus.TabIndex = 3;
            this.lblStatus.Text = "Probíhá příprava instalace serverový balíčků.";
            // 
            // richTextBox1
            // 
            this.richTextBox1.Location = new System.Drawing.Point(22, 243);
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.Size = new System.Drawing.Size(453, 215);
            this.richTextBox1.TabIndex = 4;
            this.richTextBox1.Text = "";
            this.richTextBox1.ReadOnly = true;
            // 
            // detailButton
            // 
            this.detailButton.Location = new System.Drawing.Point(401, 133);
            this.detailButton.Name = "detailButton";
            this.detailButton.Size = new System.Drawing.Size(75, 28);
            this.detailButton.TabIndex = 5;
            this.detailButton.Text = "detail";
            this.detailButton.UseVisualStyleBackColor = true;
            this.detailButton.Click += new System.EventHandler(this.detailButton_Click);
            // 
            // progresLabel
            // 
            this.progresLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.progresLabel.Location = new System.Drawing.Point(23, 94);
            this.progresLabel.Name = "progresLabel";
            this.progresLabel.Size = new System.Drawing.Size(361, 35);
            this.progresLabel.TabIndex = 6;
            this.progresLabel.Text = "";
            this.progresLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // progressBar2
            // 
            this.progressBar2.Location = new System.Drawing.Point(23, 53);
            this.progressBar2.Maximum = 5;
            this.progressBar2.Name = "progressBar2";
            this.progressBar2.Size = new System.Drawing.Size(361, 28);
            this.progressBar2.TabIndex = 7;
            // 
            // logLabel
            // 
            this.logLabel.AllowDrop = true;
            this.logLabel.AutoSize = true;
            this.logLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.logLabel.Location = new System.Drawing.Point(23, 220);
            this.logLabel.Name = "logLabel";
            this.logLabel.Size = new System.Drawing.Size(144, 20);
            this.logLabel.TabIndex = 8;
            this.logLabel.Text = "Instalační protokol";
            this.logLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.logLabel.Visible = false;
            // 
            // failLabel
            // 
            this.failLabel.AutoSize = true;
            this.failLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.failLabel.ForeColor = System.Drawing.Color.Red;
            this.failLabel.Location = new System.Drawing.Point(18, 159);
            this.failLabel.Name = "failLabel";
            this.failLabel.Size = new System.Drawing.Size(0, 20);
            this.failLabel.TabIndex = 9;
            this.failLabel.Visible = false;
            // 
            // actionLabel
            // 
            this.actionLabel.AutoSize = true;
            this.actionLabel.Location = new System.Drawing.Point(25, 162);
            this.actionLabel.Name = "actionLabel";
            this.actionLabel.Size = new System.Drawing.Size(0, 17);
            this.actionLabel.TabIndex = 10;
            // 
            // ok
            // 
            this.ok.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ok.Enabled = false;
            this.ok.Location = new System.Drawing.Point(401, 53);
            this.ok.Name = "ok";
            this.ok.Size = new System.Drawing.Size(86, 28);
            this.ok.TabIndex = 11;
            this.ok.Text = "ok";
            this.ok.UseVisualStyleBackColor = true;
            this.ok.Click += new System.EventHandler(this.ok_Click);
            // 
            // continuebtn
            // 
            this.continuebtn.Location = new System.Drawing.Point(401, 94);
            this.continuebtn.Name = "continuebtn";
            this.continuebtn.Size = new System.Drawing.Size(86, 28);
            this.continuebtn.TabIndex = 12;
            this.continuebtn.Text = "pokračovat";
            this.continuebtn.UseVisualStyleBackColor = true;
            this.continuebtn.Visible = false;
            this.continuebtn.Click += new System.EventHandler(this.continuebtn_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label1.Location = new System.Drawing.Point(24, 129);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 20);
            this.label1.TabIndex = 13;
            this.label1.Text = "label1";
            this.label1.Visible = false;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(203, 184);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(86, 28);
            this.button1.TabIndex = 14;
            this.button1.Text = "ok";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Visible = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // Form1
            // 
            this.AcceptButton = this.ok;
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(501, 466);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.continuebtn);
            this.Controls.Add(this.ok);
            this.Controls.Add(this.actionLabel);
            this.Controls.Add(this.failLabel);
            this.Controls.Add(this.logLabel);
            this.Controls.Add(this.progressBar2);
            this.Controls.Add(this.progresLabel);
            this.Controls.Add(this.detailButton);
            this.Controls.Add(this.richTextBox1);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.progressBar1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "Form1";
            this.Text = " Instalace serverových balíčků";
            this.ResumeLayout(false);
            this.PerformLayout();
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        }
    }
}
