namespace valvivex.zdravel
{
    partial class BackupListForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanelHlavni = new System.Windows.Forms.TableLayoutPanel();
            this.flowLayoutPanelTlacitka = new System.Windows.Forms.FlowLayoutPanel();
            this.buttonZavrit = new System.Windows.Forms.Button();
            this.buttonVybrat = new System.Windows.Forms.Button();
            this.dataGridViewBackup = new System.Windows.Forms.DataGridView();
            this.tableLayoutPanelHlavni.SuspendLayout();
            this.flowLayoutPanelTlacitka.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewBackup)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanelHlavni
            // 
            this.tableLayoutPanelHlavni.ColumnCount = 1;
            this.tableLayoutPanelHlavni.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelHlavni.Controls.Add(this.flowLayoutPanelTlacitka, 0, 1);
            this.tableLayoutPanelHlavni.Controls.Add(this.dataGridViewBackup, 0, 0);
            this.tableLayoutPanelHlavni.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelHlavni.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanelHlavni.Name = "tableLayoutPanelHlavni";
            this.tableLayoutPanelHlavni.RowCount = 2;
            this.tableLayoutPanelHlavni.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelHlavni.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelHlavni.Size = new System.Drawing.Size(800, 450);
            this.tableLayoutPanelHlavni.TabIndex = 0;
            // 
            // flowLayoutPanelTlacitka
            // 
            this.flowLayoutPanelTlacitka.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.flowLayoutPanelTlacitka.Controls.Add(this.buttonZavrit);
            this.flowLayoutPanelTlacitka.Controls.Add(this.buttonVybrat);
            this.flowLayoutPanelTlacitka.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flowLayoutPanelTlacitka.Location = new System.Drawing.Point(3, 417);
            this.flowLayoutPanelTlacitka.Name = "flowLayoutPanelTlacitka";
            this.flowLayoutPanelTlacitka.Size = new System.Drawing.Size(794, 30);
            this.flowLayoutPanelTlacitka.TabIndex = 1;
            // 
            // buttonZavrit
            // 
            this.buttonZavrit.Location = new System.Drawing.Point(716, 3);
            this.buttonZavrit.Name = "buttonZavrit";
            this.buttonZavrit.Size = new System.Drawing.Size(75, 23);
            this.buttonZavrit.TabIndex = 1;
            this.buttonZavrit.Text = "Zavřít";
            this.buttonZavrit.UseVisualStyleBackColor = true;
            this.buttonZavrit.Click += new System.EventHandler(this.buttonZavrit_Click);
            // 
            // buttonVybrat
            // 
            this.buttonVybrat.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonVybrat.Location = new System.Drawing.Point(635, 3);
            this.buttonVybrat.Name = "buttonVybrat";
            this.buttonVybrat.Size = new System.Drawing.Size(75, 23);
            this.buttonVybrat.TabIndex = 0;
            this.buttonVybrat.Text = "Vybrat";
            this.buttonVybrat.UseVisualStyleBackColor = true;
            this.buttonVybrat.Click += new System.EventHandler(this.buttonVybrat_Click);
            // 
            // dataGridViewBackup
            // 
            this.dataGridViewBackup.AllowUserToAddRows = false;
            this.dataGridViewBackup.AllowUserToDeleteRows = false;
            this.dataGridViewBackup.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridViewBackup.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewBackup.Location = new System.Drawing.Point(3, 3);
            this.dataGridViewBackup.Name = "dataGridViewBackup";
            this.dataGridViewBackup.RowHeadersVisible = false;
            this.dataGridViewBackup.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewBackup.Size = new System.Drawing.Size(794, 408);
            this.dataGridViewBackup.TabIndex = 2;
            // 
            // BackupListForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.Controls.Add(this.tableLayoutPanelHlavni);
            this.Name = "BackupListForm";
            this.Text = "BackupListForm";
            this.tableLayoutPanelHlavni.ResumeLayout(false);
            this.flowLayoutPanelTlacitka.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewBackup)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelHlavni;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanelTlacitka;
        private System.Windows.Forms.Button buttonZavrit;
        private System.Windows.Forms.Button buttonVybrat;
        private System.Windows.Forms.DataGridView dataGridViewBackup;
    }
}
