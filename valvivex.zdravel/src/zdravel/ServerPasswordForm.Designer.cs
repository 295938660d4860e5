namespace valvivex.zdravel
{
   partial class ServerPasswordForm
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
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ServerPasswordForm));
         this.tableLayoutPanelHlavni = new System.Windows.Forms.TableLayoutPanel();
         this.panelNadpis = new System.Windows.Forms.Panel();
         this.labelNadpis = new System.Windows.Forms.Label();
         this.tableLayoutPanelHeslo = new System.Windows.Forms.TableLayoutPanel();
         this.labelPopis = new System.Windows.Forms.Label();
         this.labelHesloPrvni = new System.Windows.Forms.Label();
         this.labelHesloDruhe = new System.Windows.Forms.Label();
         this.textBoxHesloPrvni = new System.Windows.Forms.TextBox();
         this.textBoxHesloDruhe = new System.Windows.Forms.TextBox();
         this.buttonSave = new System.Windows.Forms.Button();
         this.tableLayoutPanelHlavni.SuspendLayout();
         this.panelNadpis.SuspendLayout();
         this.tableLayoutPanelHeslo.SuspendLayout();
         this.SuspendLayout();
         // 
         // tableLayoutPanelHlavni
         // 
         this.tableLayoutPanelHlavni.ColumnCount = 1;
         this.tableLayoutPanelHlavni.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
         this.tableLayoutPanelHlavni.Controls.Add(this.panelNadpis, 0, 0);
         this.tableLayoutPanelHlavni.Controls.Add(this.tableLayoutPanelHeslo, 0, 1);
         this.tableLayoutPanelHlavni.Dock = System.Windows.Forms.DockStyle.Fill;
         this.tableLayoutPanelHlavni.Location = new System.Drawing.Point(0, 0);
         this.tableLayoutPanelHlavni.Margin = new System.Windows.Forms.Padding(0);
         this.tableLayoutPanelHlavni.Name = "tableLayoutPanelHlavni";
         this.tableLayoutPanelHlavni.RowCount = 3;
         this.tableLayoutPanelHlavni.RowStyles.Add(new System.Windows.Forms.RowStyle());
         this.tableLayoutPanelHlavni.RowStyles.Add(new System.Windows.Forms.RowStyle());
         this.tableLayoutPanelHlavni.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
         this.tableLayoutPanelHlavni.Size = new System.Drawing.Size(420, 247);
         this.tableLayoutPanelHlavni.TabIndex = 1;
         // 
         // panelNadpis
         // 
         this.panelNadpis.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
         this.panelNadpis.BackColor = System.Drawing.Color.LightGray;
         this.panelNadpis.Controls.Add(this.labelNadpis);
         this.panelNadpis.Location = new System.Drawing.Point(0, 0);
         this.panelNadpis.Margin = new System.Windows.Forms.Padding(0);
         this.panelNadpis.Name = "panelNadpis";
         this.panelNadpis.Size = new System.Drawing.Size(420, 26);
         this.panelNadpis.TabIndex = 2;
         // 
         // labelNadpis
         // 
         this.labelNadpis.AutoSize = true;
         this.labelNadpis.BackColor = System.Drawing.Color.LightGray;
         this.labelNadpis.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
         this.labelNadpis.Location = new System.Drawing.Point(3, 3);
         this.labelNadpis.Margin = new System.Windows.Forms.Padding(3);
         this.labelNadpis.Name = "labelNadpis";
         this.labelNadpis.Size = new System.Drawing.Size(204, 15);
         this.labelNadpis.TabIndex = 0;
         this.labelNadpis.Text = "Heslo pro ochranu Zdravel klíčů";
         // 
         // tableLayoutPanelHeslo
         // 
         this.tableLayoutPanelHeslo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
         this.tableLayoutPanelHeslo.ColumnCount = 6;
         this.tableLayoutPanelHlavni.SetColumnSpan(this.tableLayoutPanelHeslo, 3);
         this.tableLayoutPanelHeslo.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
         this.tableLayoutPanelHeslo.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
         this.tableLayoutPanelHeslo.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 128F));
         this.tableLayoutPanelHeslo.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
         this.tableLayoutPanelHeslo.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
         this.tableLayoutPanelHeslo.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
         this.tableLayoutPanelHeslo.Controls.Add(this.labelPopis, 2, 0);
         this.tableLayoutPanelHeslo.Controls.Add(this.labelHesloPrvni, 1, 1);
         this.tableLayoutPanelHeslo.Controls.Add(this.labelHesloDruhe, 1, 2);
         this.tableLayoutPanelHeslo.Controls.Add(this.textBoxHesloPrvni, 4, 1);
         this.tableLayoutPanelHeslo.Controls.Add(this.textBoxHesloDruhe, 4, 2);
         this.tableLayoutPanelHeslo.Controls.Add(this.buttonSave, 1, 3);
         this.tableLayoutPanelHeslo.Location = new System.Drawing.Point(3, 29);
         this.tableLayoutPanelHeslo.Name = "tableLayoutPanelHeslo";
         this.tableLayoutPanelHeslo.RowCount = 5;
         this.tableLayoutPanelHeslo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 100F));
         this.tableLayoutPanelHeslo.RowStyles.Add(new System.Windows.Forms.RowStyle());
         this.tableLayoutPanelHeslo.RowStyles.Add(new System.Windows.Forms.RowStyle());
         this.tableLayoutPanelHeslo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 60F));
         this.tableLayoutPanelHeslo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
         this.tableLayoutPanelHeslo.Size = new System.Drawing.Size(414, 215);
         this.tableLayoutPanelHeslo.TabIndex = 3;
         // 
         // labelPopis
         // 
         this.labelPopis.Anchor = System.Windows.Forms.AnchorStyles.Left;
         this.labelPopis.AutoSize = true;
         this.tableLayoutPanelHeslo.SetColumnSpan(this.labelPopis, 3);
         this.labelPopis.Location = new System.Drawing.Point(43, 30);
         this.labelPopis.Margin = new System.Windows.Forms.Padding(3);
         this.labelPopis.Name = "labelPopis";
         this.labelPopis.Size = new System.Drawing.Size(343, 39);
         this.labelPopis.TabIndex = 0;
         this.labelPopis.Text = "Pro Vaši adresu {0} budou vygenerovány šifrovací klíče. Tyto klíče musí být uloženy" +
    " bezpečně. Zvolte si a zadejte zde Vaše heslo, kterým budou klíče chráněny.";
         // 
         // labelHesloPrvni
         // 
         this.labelHesloPrvni.Anchor = System.Windows.Forms.AnchorStyles.Left;
         this.labelHesloPrvni.AutoSize = true;
         this.tableLayoutPanelHeslo.SetColumnSpan(this.labelHesloPrvni, 2);
         this.labelHesloPrvni.Location = new System.Drawing.Point(23, 106);
         this.labelHesloPrvni.Name = "labelHesloPrvni";
         this.labelHesloPrvni.Size = new System.Drawing.Size(130, 13);
         this.labelHesloPrvni.TabIndex = 1;
         this.labelHesloPrvni.Text = "Heslo k šifrovacím klíčům";
         // 
         // labelHesloDruhe
         // 
         this.labelHesloDruhe.Anchor = System.Windows.Forms.AnchorStyles.Left;
         this.labelHesloDruhe.AutoSize = true;
         this.tableLayoutPanelHeslo.SetColumnSpan(this.labelHesloDruhe, 2);
         this.labelHesloDruhe.Location = new System.Drawing.Point(23, 132);
         this.labelHesloDruhe.Name = "labelHesloDruhe";
         this.labelHesloDruhe.Size = new System.Drawing.Size(87, 13);
         this.labelHesloDruhe.TabIndex = 2;
         this.labelHesloDruhe.Text = "Zopakovat heslo";
         // 
         // textBoxHesloPrvni
         // 
         this.textBoxHesloPrvni.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
         this.textBoxHesloPrvni.Location = new System.Drawing.Point(241, 103);
         this.textBoxHesloPrvni.Name = "textBoxHesloPrvni";
         this.textBoxHesloPrvni.PasswordChar = '*';
         this.textBoxHesloPrvni.Size = new System.Drawing.Size(150, 20);
         this.textBoxHesloPrvni.TabIndex = 3;
         // 
         // textBoxHesloDruhe
         // 
         this.textBoxHesloDruhe.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
         this.textBoxHesloDruhe.Location = new System.Drawing.Point(241, 129);
         this.textBoxHesloDruhe.Name = "textBoxHesloDruhe";
         this.textBoxHesloDruhe.PasswordChar = '*';
         this.textBoxHesloDruhe.Size = new System.Drawing.Size(150, 20);
         this.textBoxHesloDruhe.TabIndex = 4;
         // 
         // buttonSave
         // 
         this.buttonSave.Anchor = System.Windows.Forms.AnchorStyles.None;
         this.tableLayoutPanelHeslo.SetColumnSpan(this.buttonSave, 4);
         this.buttonSave.FlatStyle = System.Windows.Forms.FlatStyle.System;
         this.buttonSave.Location = new System.Drawing.Point(117, 170);
         this.buttonSave.Name = "buttonSave";
         this.buttonSave.Size = new System.Drawing.Size(180, 23);
         this.buttonSave.TabIndex = 5;
         this.buttonSave.Text = "Uložit heslo a vygenerovat klíče";
         this.buttonSave.UseVisualStyleBackColor = true;
         this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
         // 
         // ServerPasswordForm
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.ClientSize = new System.Drawing.Size(420, 247);
         this.Controls.Add(this.tableLayoutPanelHlavni);
         this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
         this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
         this.MaximizeBox = false;
         this.MaximumSize = new System.Drawing.Size(436, 286);
         this.MinimizeBox = false;
         this.MinimumSize = new System.Drawing.Size(436, 286);
         this.Name = "ServerPasswordForm";
         this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
         this.Text = "ServerPasswordForm";
         this.tableLayoutPanelHlavni.ResumeLayout(false);
         this.panelNadpis.ResumeLayout(false);
         this.panelNadpis.PerformLayout();
         this.tableLayoutPanelHeslo.ResumeLayout(false);
         this.tableLayoutPanelHeslo.PerformLayout();
         this.ResumeLayout(false);

      }
      #endregion

      private System.Windows.Forms.TableLayoutPanel tableLayoutPanelHlavni;
      private System.Windows.Forms.Panel panelNadpis;
      private System.Windows.Forms.Label labelNadpis;
      private System.Windows.Forms.TableLayoutPanel tableLayoutPanelHeslo;
      private System.Windows.Forms.Label labelPopis;
      private System.Windows.Forms.Label labelHesloPrvni;
      private System.Windows.Forms.Label labelHesloDruhe;
      private System.Windows.Forms.TextBox textBoxHesloPrvni;
      private System.Windows.Forms.TextBox textBoxHesloDruhe;
      private System.Windows.Forms.Button buttonSave;
   }
}
