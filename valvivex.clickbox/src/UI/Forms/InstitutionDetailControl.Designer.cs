namespace valvivex.clickbox.UI.Forms
{
    partial class InstitutionDetailControl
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.gbPracoviste = new valvivex.clickbox.UI.Controls.GroupBoxGradient();
            this.LayoutGrid = new System.Windows.Forms.TableLayoutPanel();
            this.teODB = new System.Windows.Forms.TextBox();
            this.btnEditICP = new System.Windows.Forms.Button();
            this.teICP = new System.Windows.Forms.TextBox();
            this.lblOdb = new System.Windows.Forms.Label();
            this.teICZ = new System.Windows.Forms.TextBox();
            this.lblPracovistePscMesto = new System.Windows.Forms.Label();
            this.btnEditODB = new System.Windows.Forms.Button();
            this.lblICZ = new System.Windows.Forms.Label();
            this.lblAccountNameCaption = new System.Windows.Forms.Label();
            this.lblAccountName = new System.Windows.Forms.TextBox();
            this.lblNazevPracoviste = new System.Windows.Forms.Label();
            this.teCPopisne = new System.Windows.Forms.TextBox();
            this.lblMNET = new System.Windows.Forms.Label();
            this.lblCisloPopisne_Asterisk = new System.Windows.Forms.Label();
            this.lblPracovisteAdresaCisla = new System.Windows.Forms.Label();
            this.lblLomitko = new System.Windows.Forms.Label();
            this.lblPracovisteAdresa = new System.Windows.Forms.Label();
            this.lblPracovistePsc = new System.Windows.Forms.Label();
            this.lblPhoneOffice = new System.Windows.Forms.Label();
            this.lblNazevInstituce = new System.Windows.Forms.Label();
            this.lblEmail = new System.Windows.Forms.Label();
            this.lblNazev_Asterisk = new System.Windows.Forms.Label();
            this.lblDelka = new System.Windows.Forms.Label();
            this.tePracoviste = new System.Windows.Forms.TextBox();
            this.teUlice = new System.Windows.Forms.TextBox();
            this.lblLifeName_Asterisk = new System.Windows.Forms.Label();
            this.lblUlice_Asterisk = new System.Windows.Forms.Label();
            this.lblInternalAccount = new System.Windows.Forms.Label();
            this.tePSC = new System.Windows.Forms.TextBox();
            this.lblPracovisteMesto = new System.Windows.Forms.Label();
            this.teMesto = new System.Windows.Forms.TextBox();
            this.lblMesto_Asterisk = new System.Windows.Forms.Label();
            this.tePevna = new System.Windows.Forms.TextBox();
            this.lblPevna_Asterisk = new System.Windows.Forms.Label();
            this.teEmail = new System.Windows.Forms.TextBox();
            this.lblPhoneMobile = new System.Windows.Forms.Label();
            this.teMobil = new System.Windows.Forms.TextBox();
            this.lblMobil_Asterisk = new System.Windows.Forms.Label();
            this.lblEmail_Asterisk = new System.Windows.Forms.Label();
            this.teLifeName = new System.Windows.Forms.TextBox();
            this.lbl_AccountNameAsterisk = new System.Windows.Forms.Label();
            this.lblICP = new System.Windows.Forms.Label();
            this.btnEditICZ = new System.Windows.Forms.Button();
            this.teCOrientacni = new System.Windows.Forms.TextBox();
            this.teMNET = new System.Windows.Forms.TextBox();
            this.gbPracoviste.SuspendLayout();
            this.LayoutGrid.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbPracoviste
            // 
            this.gbPracoviste.Angle = 0F;
            this.gbPracoviste.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.gbPracoviste.Controls.Add(this.LayoutGrid);
            this.gbPracoviste.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbPracoviste.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.gbPracoviste.FromColor = System.Drawing.Color.White;
            this.gbPracoviste.Location = new System.Drawing.Point(0, 0);
            this.gbPracoviste.Margin = new System.Windows.Forms.Padding(33, 0, 0, 0);
            this.gbPracoviste.Name = "gbPracoviste";
            this.gbPracoviste.Padding = new System.Windows.Forms.Padding(4);
            this.gbPracoviste.Size = new System.Drawing.Size(1113, 304);
            this.gbPracoviste.TabIndex = 3;
            this.gbPracoviste.TabStop = false;
            this.gbPracoviste.Text = "Údaje o pracovišti";
            // 
            // LayoutGrid
            // 
            this.LayoutGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.LayoutGrid.BackColor = System.Drawing.Color.Transparent;
            this.LayoutGrid.ColumnCount = 16;
            this.LayoutGrid.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 144F));
            this.LayoutGrid.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.LayoutGrid.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 53F));
            this.LayoutGrid.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 16F));
            this.LayoutGrid.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.LayoutGrid.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 96F));
            this.LayoutGrid.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 133F));
            this.LayoutGrid.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 13F));
            this.LayoutGrid.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.LayoutGrid.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 111F));
            this.LayoutGrid.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.LayoutGrid.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 37F));
            this.LayoutGrid.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 16F));
            this.LayoutGrid.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.LayoutGrid.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 71F));
            this.LayoutGrid.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 17F));
            this.LayoutGrid.Controls.Add(this.teODB, 1, 8);
            this.LayoutGrid.Controls.Add(this.btnEditICP, 12, 7);
            this.LayoutGrid.Controls.Add(this.teICP, 1, 7);
            this.LayoutGrid.Controls.Add(this.lblOdb, 0, 8);
            this.LayoutGrid.Controls.Add(this.teICZ, 1, 6);
            this.LayoutGrid.Controls.Add(this.lblPracovistePscMesto, 8, 2);
            this.LayoutGrid.Controls.Add(this.btnEditODB, 12, 8);
            this.LayoutGrid.Controls.Add(this.lblICZ, 0, 6);
            this.LayoutGrid.Controls.Add(this.lblAccountNameCaption, 8, 5);
            this.LayoutGrid.Controls.Add(this.lblAccountName, 9, 5);
            this.LayoutGrid.Controls.Add(this.lblNazevPracoviste, 0, 0);
            this.LayoutGrid.Controls.Add(this.teCPopisne, 10, 1);
            this.LayoutGrid.Controls.Add(this.lblMNET, 8, 3);
            this.LayoutGrid.Controls.Add(this.lblCisloPopisne_Asterisk, 12, 1);
            this.LayoutGrid.Controls.Add(this.lblPracovisteAdresaCisla, 8, 1);
            this.LayoutGrid.Controls.Add(this.lblLomitko, 13, 1);
            this.LayoutGrid.Controls.Add(this.lblPracovisteAdresa, 0, 1);
            this.LayoutGrid.Controls.Add(this.lblPracovistePsc, 0, 2);
            this.LayoutGrid.Controls.Add(this.lblPhoneOffice, 0, 3);
            this.LayoutGrid.Controls.Add(this.lblNazevInstituce, 0, 4);
            this.LayoutGrid.Controls.Add(this.lblEmail, 0, 5);
            this.LayoutGrid.Controls.Add(this.lblNazev_Asterisk, 7, 0);
            this.LayoutGrid.Controls.Add(this.lblDelka, 8, 4);
            this.LayoutGrid.Controls.Add(this.tePracoviste, 1, 0);
            this.LayoutGrid.Controls.Add(this.teUlice, 1, 1);
            this.LayoutGrid.Controls.Add(this.lblLifeName_Asterisk, 7, 4);
            this.LayoutGrid.Controls.Add(this.lblUlice_Asterisk, 7, 1);
            this.LayoutGrid.Controls.Add(this.lblInternalAccount, 8, 0);
            this.LayoutGrid.Controls.Add(this.tePSC, 1, 2);
            this.LayoutGrid.Controls.Add(this.lblPracovisteMesto, 2, 2);
            this.LayoutGrid.Controls.Add(this.teMesto, 4, 2);
            this.LayoutGrid.Controls.Add(this.lblMesto_Asterisk, 7, 2);
            this.LayoutGrid.Controls.Add(this.tePevna, 1, 3);
            this.LayoutGrid.Controls.Add(this.lblPevna_Asterisk, 3, 3);
            this.LayoutGrid.Controls.Add(this.teEmail, 1, 5);
            this.LayoutGrid.Controls.Add(this.lblPhoneMobile, 4, 3);
            this.LayoutGrid.Controls.Add(this.teMobil, 6, 3);
            this.LayoutGrid.Controls.Add(this.lblMobil_Asterisk, 7, 3);
            this.LayoutGrid.Controls.Add(this.lblEmail_Asterisk, 6, 5);
            this.LayoutGrid.Controls.Add(this.teLifeName, 1, 4);
            this.LayoutGrid.Controls.Add(this.lbl_AccountNameAsterisk, 15, 5);
            this.LayoutGrid.Controls.Add(this.lblICP, 0, 7);
            this.LayoutGrid.Controls.Add(this.btnEditICZ, 12, 6);
            this.LayoutGrid.Controls.Add(this.teCOrientacni, 14, 1);
            this.LayoutGrid.Controls.Add(this.teMNET, 9, 3);
            this.LayoutGrid.Location = new System.Drawing.Point(20, 23);
            this.LayoutGrid.Margin = new System.Windows.Forms.Padding(4);
            this.LayoutGrid.Name = "LayoutGrid";
            this.LayoutGrid.RowCount = 9;
            this.LayoutGrid.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 11.11111F));
            this.LayoutGrid.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 11.11111F));
            this.LayoutGrid.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 11.11111F));
            this.LayoutGrid.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 11.11111F));
            this.LayoutGrid.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 11.11111F));
            this.LayoutGrid.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 11.11111F));
            this.LayoutGrid.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 11.11111F));
            this.LayoutGrid.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 11.11111F));
            this.LayoutGrid.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 11.11111F));
            this.LayoutGrid.Size = new System.Drawing.Size(1048, 273);
            this.LayoutGrid.TabIndex = 0;
            // 
            // teODB
            // 
            this.teODB.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.teODB.BackColor = System.Drawing.SystemColors.Window;
            this.LayoutGrid.SetColumnSpan(this.teODB, 11);
            this.teODB.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.teODB.Location = new System.Drawing.Point(148, 244);
            this.teODB.Margin = new System.Windows.Forms.Padding(4);
            this.teODB.MaxLength = 250;
            this.teODB.Name = "teODB";
            this.teODB.Size = new System.Drawing.Size(768, 23);
            this.teODB.TabIndex = 16;
            this.teODB.TabStop = false;
            this.teODB.Tag = "0";
            this.teODB.TextChanged += new System.EventHandler(this.OnTextChanged_teODB);
            this.teODB.Enter += new System.EventHandler(this.OnEnter_teODB);
            // 
            // btnEditICP
            // 
            this.LayoutGrid.SetColumnSpan(this.btnEditICP, 3);
            this.btnEditICP.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnEditICP.Location = new System.Drawing.Point(923, 212);
            this.btnEditICP.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnEditICP.Name = "btnEditICP";
            this.btnEditICP.Size = new System.Drawing.Size(105, 26);
            this.btnEditICP.TabIndex = 15;
            this.btnEditICP.Text = "Upravit";
            this.btnEditICP.UseVisualStyleBackColor = true;
            this.btnEditICP.Click += new System.EventHandler(this.OnClick_btnEditICP);
            // 
            // teICP
            // 
            this.teICP.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.teICP.BackColor = System.Drawing.SystemColors.Window;
            this.LayoutGrid.SetColumnSpan(this.teICP, 11);
            this.teICP.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.teICP.Location = new System.Drawing.Point(148, 214);
            this.teICP.Margin = new System.Windows.Forms.Padding(4);
            this.teICP.MaxLength = 9990;
            this.teICP.Name = "teICP";
            this.teICP.Size = new System.Drawing.Size(768, 23);
            this.teICP.TabIndex = 14;
            this.teICP.TabStop = false;
            this.teICP.Tag = "0";
            this.teICP.TextChanged += new System.EventHandler(this.OnTextChanged_teICP);
            this.teICP.Enter += new System.EventHandler(this.OnEnter_teICP);
            // 
            // lblOdb
            // 
            this.lblOdb.AutoSize = true;
            this.lblOdb.BackColor = System.Drawing.Color.Transparent;
            this.lblOdb.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblOdb.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblOdb.Location = new System.Drawing.Point(3, 242);
            this.lblOdb.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.lblOdb.Name = "lblOdb";
            this.lblOdb.Size = new System.Drawing.Size(138, 29);
            this.lblOdb.TabIndex = 45;
            this.lblOdb.Text = "Odbornost:";
            this.lblOdb.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // teICZ
            // 
            this.teICZ.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.teICZ.BackColor = System.Drawing.SystemColors.Window;
            this.LayoutGrid.SetColumnSpan(this.teICZ, 11);
            this.teICZ.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.teICZ.Location = new System.Drawing.Point(148, 184);
            this.teICZ.Margin = new System.Windows.Forms.Padding(4);
            this.teICZ.MaxLength = 250;
            this.teICZ.Name = "teICZ";
            this.teICZ.Size = new System.Drawing.Size(768, 23);
            this.teICZ.TabIndex = 12;
            this.teICZ.TabStop = false;
            this.teICZ.Tag = "0";
            this.teICZ.TextChanged += new System.EventHandler(this.OnTextChanged_teICZ);
            this.teICZ.Enter += new System.EventHandler(this.OnEnter_teICZ);
            // 
            // lblPracovistePscMesto
            // 
            this.lblPracovistePscMesto.AutoSize = true;
            this.lblPracovistePscMesto.BackColor = System.Drawing.Color.Transparent;
            this.lblPracovistePscMesto.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblPracovistePscMesto.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblPracovistePscMesto.Location = new System.Drawing.Point(558, 62);
            this.lblPracovistePscMesto.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.lblPracovistePscMesto.Name = "lblPracovistePscMesto";
            this.lblPracovistePscMesto.Size = new System.Drawing.Size(184, 26);
            this.lblPracovistePscMesto.TabIndex = 59;
            this.lblPracovistePscMesto.Tag = "0";
            this.lblPracovistePscMesto.Text = "PSČ Město:";
            this.lblPracovistePscMesto.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblPracovistePscMesto.Visible = false;
            // 
            // btnEditODB
            // 
            this.LayoutGrid.SetColumnSpan(this.btnEditODB, 3);
            this.btnEditODB.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnEditODB.Location = new System.Drawing.Point(923, 242);
            this.btnEditODB.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnEditODB.Name = "btnEditODB";
            this.btnEditODB.Size = new System.Drawing.Size(105, 27);
            this.btnEditODB.TabIndex = 17;
            this.btnEditODB.Text = "Upravit";
            this.btnEditODB.UseVisualStyleBackColor = true;
            this.btnEditODB.Click += new System.EventHandler(this.OnClick_btnEditODB);
            // 
            // lblICZ
            // 
            this.lblICZ.AutoSize = true;
            this.lblICZ.BackColor = System.Drawing.Color.Transparent;
            this.lblICZ.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblICZ.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblICZ.Location = new System.Drawing.Point(3, 182);
            this.lblICZ.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.lblICZ.Name = "lblICZ";
            this.lblICZ.Size = new System.Drawing.Size(138, 26);
            this.lblICZ.TabIndex = 84;
            this.lblICZ.Text = "IČZ:";
            this.lblICZ.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblAccountNameCaption
            // 
            this.lblAccountNameCaption.BackColor = System.Drawing.Color.Transparent;
            this.lblAccountNameCaption.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblAccountNameCaption.Enabled = false;
            this.lblAccountNameCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblAccountNameCaption.Location = new System.Drawing.Point(558, 152);
            this.lblAccountNameCaption.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.lblAccountNameCaption.Name = "lblAccountNameCaption";
            this.lblAccountNameCaption.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.lblAccountNameCaption.Size = new System.Drawing.Size(184, 26);
            this.lblAccountNameCaption.TabIndex = 60;
            this.lblAccountNameCaption.Text = "lbl_AccountNameCaption ";
            this.lblAccountNameCaption.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lblAccountNameCaption.Visible = false;
            // 
            // lblAccountName
            // 
            this.lblAccountName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.LayoutGrid.SetColumnSpan(this.lblAccountName, 6);
            this.lblAccountName.Enabled = false;
            this.lblAccountName.Location = new System.Drawing.Point(751, 154);
            this.lblAccountName.Margin = new System.Windows.Forms.Padding(4);
            this.lblAccountName.Name = "lblAccountName";
            this.lblAccountName.Size = new System.Drawing.Size(276, 23);
            this.lblAccountName.TabIndex = 11;
            this.lblAccountName.Visible = false;
            // 
            // lblNazevPracoviste
            // 
            this.lblNazevPracoviste.AutoSize = true;
            this.lblNazevPracoviste.BackColor = System.Drawing.Color.Transparent;
            this.lblNazevPracoviste.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblNazevPracoviste.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblNazevPracoviste.Location = new System.Drawing.Point(3, 2);
            this.lblNazevPracoviste.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.lblNazevPracoviste.Name = "lblNazevPracoviste";
            this.lblNazevPracoviste.Size = new System.Drawing.Size(138, 26);
            this.lblNazevPracoviste.TabIndex = 10;
            this.lblNazevPracoviste.Text = "Název:";
            this.lblNazevPracoviste.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // teCPopisne
            // 
            this.teCPopisne.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.teCPopisne.BackColor = System.Drawing.SystemColors.Window;
            this.LayoutGrid.SetColumnSpan(this.teCPopisne, 2);
            this.teCPopisne.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.teCPopisne.Location = new System.Drawing.Point(861, 34);
            this.teCPopisne.Margin = new System.Windows.Forms.Padding(4);
            this.teCPopisne.MaxLength = 4;
            this.teCPopisne.Name = "teCPopisne";
            this.teCPopisne.Size = new System.Drawing.Size(55, 23);
            this.teCPopisne.TabIndex = 2;
            this.teCPopisne.Tag = "10|lblPracovisteAdresaCisla";
            this.teCPopisne.WordWrap = false;
            // 
            // lblMNET
            // 
            this.lblMNET.BackColor = System.Drawing.Color.Transparent;
            this.LayoutGrid.SetColumnSpan(this.lblMNET, 2);
            this.lblMNET.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblMNET.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblMNET.Location = new System.Drawing.Point(558, 92);
            this.lblMNET.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.lblMNET.Name = "lblMNET";
            this.lblMNET.Size = new System.Drawing.Size(295, 26);
            this.lblMNET.TabIndex = 32;
            this.lblMNET.Text = "MNET:";
            this.lblMNET.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lblMNET.Visible = false;
            // 
            // lblCisloPopisne_Asterisk
            // 
            this.lblCisloPopisne_Asterisk.AutoSize = true;
            this.lblCisloPopisne_Asterisk.BackColor = System.Drawing.Color.Transparent;
            this.lblCisloPopisne_Asterisk.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblCisloPopisne_Asterisk.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblCisloPopisne_Asterisk.ForeColor = System.Drawing.Color.Red;
            this.lblCisloPopisne_Asterisk.Location = new System.Drawing.Point(920, 32);
            this.lblCisloPopisne_Asterisk.Margin = new System.Windows.Forms.Padding(0, 2, 3, 2);
            this.lblCisloPopisne_Asterisk.Name = "lblCisloPopisne_Asterisk";
            this.lblCisloPopisne_Asterisk.Size = new System.Drawing.Size(13, 26);
            this.lblCisloPopisne_Asterisk.TabIndex = 48;
            this.lblCisloPopisne_Asterisk.Tag = "0";
            this.lblCisloPopisne_Asterisk.Text = "*";
            this.lblCisloPopisne_Asterisk.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblPracovisteAdresaCisla
            // 
            this.lblPracovisteAdresaCisla.BackColor = System.Drawing.Color.Transparent;
            this.LayoutGrid.SetColumnSpan(this.lblPracovisteAdresaCisla, 2);
            this.lblPracovisteAdresaCisla.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblPracovisteAdresaCisla.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblPracovisteAdresaCisla.Location = new System.Drawing.Point(558, 32);
            this.lblPracovisteAdresaCisla.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.lblPracovisteAdresaCisla.Name = "lblPracovisteAdresaCisla";
            this.lblPracovisteAdresaCisla.Size = new System.Drawing.Size(295, 26);
            this.lblPracovisteAdresaCisla.TabIndex = 25;
            this.lblPracovisteAdresaCisla.Text = "Č. popisné a orientační:";
            this.lblPracovisteAdresaCisla.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lblPracovisteAdresaCisla.Click += new System.EventHandler(this.LblPracovisteAdresaCisla_Click);
            // 
            // lblLomitko
            // 
            this.lblLomitko.AutoSize = true;
            this.lblLomitko.BackColor = System.Drawing.Color.Transparent;
            this.lblLomitko.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblLomitko.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblLomitko.Location = new System.Drawing.Point(939, 32);
            this.lblLomitko.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.lblLomitko.Name = "lblLomitko";
            this.lblLomitko.Size = new System.Drawing.Size(18, 26);
            this.lblLomitko.TabIndex = 57;
            this.lblLomitko.Tag = "0";
            this.lblLomitko.Text = "/";
            this.lblLomitko.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblPracovisteAdresa
            // 
            this.lblPracovisteAdresa.AutoSize = true;
            this.lblPracovisteAdresa.BackColor = System.Drawing.Color.Transparent;
            this.lblPracovisteAdresa.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblPracovisteAdresa.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblPracovisteAdresa.Location = new System.Drawing.Point(3, 32);
            this.lblPracovisteAdresa.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.lblPracovisteAdresa.Name = "lblPracovisteAdresa";
            this.lblPracovisteAdresa.Size = new System.Drawing.Size(138, 26);
            this.lblPracovisteAdresa.TabIndex = 16;
            this.lblPracovisteAdresa.Text = "Ulice:";
            this.lblPracovisteAdresa.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblPracovistePsc
            // 
            this.lblPracovistePsc.AutoSize = true;
            this.lblPracovistePsc.BackColor = System.Drawing.Color.Transparent;
            this.lblPracovistePsc.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblPracovistePsc.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblPracovistePsc.Location = new System.Drawing.Point(3, 62);
            this.lblPracovistePsc.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.lblPracovistePsc.Name = "lblPracovistePsc";
            this.lblPracovistePsc.Size = new System.Drawing.Size(138, 26);
            this.lblPracovistePsc.TabIndex = 22;
            this.lblPracovistePsc.Text = "PSČ";
            this.lblPracovistePsc.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblPhoneOffice
            // 
            this.lblPhoneOffice.AutoSize = true;
            this.lblPhoneOffice.BackColor = System.Drawing.Color.Transparent;
            this.lblPhoneOffice.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblPhoneOffice.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblPhoneOffice.Location = new System.Drawing.Point(3, 92);
            this.lblPhoneOffice.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.lblPhoneOffice.Name = "lblPhoneOffice";
            this.lblPhoneOffice.Size = new System.Drawing.Size(138, 26);
            this.lblPhoneOffice.TabIndex = 27;
            this.lblPhoneOffice.Text = "Pevná linka:";
            this.lblPhoneOffice.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblNazevInstituce
            // 
            this.lblNazevInstituce.AutoSize = true;
            this.lblNazevInstituce.BackColor = System.Drawing.Color.Transparent;
            this.lblNazevInstituce.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblNazevInstituce.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblNazevInstituce.Location = new System.Drawing.Point(3, 122);
            this.lblNazevInstituce.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.lblNazevInstituce.Name = "lblNazevInstituce";
            this.lblNazevInstituce.Size = new System.Drawing.Size(138, 26);
            this.lblNazevInstituce.TabIndex = 79;
            this.lblNazevInstituce.Text = "Název schránky:";
            this.lblNazevInstituce.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblEmail
            // 
            this.lblEmail.AutoSize = true;
            this.lblEmail.BackColor = System.Drawing.Color.Transparent;
            this.lblEmail.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblEmail.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblEmail.Location = new System.Drawing.Point(3, 152);
            this.lblEmail.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.lblEmail.Name = "lblEmail";
            this.lblEmail.Size = new System.Drawing.Size(138, 26);
            this.lblEmail.TabIndex = 80;
            this.lblEmail.Text = "Komunikační:";
            this.lblEmail.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblNazev_Asterisk
            // 
            this.lblNazev_Asterisk.AutoSize = true;
            this.lblNazev_Asterisk.BackColor = System.Drawing.Color.Transparent;
            this.lblNazev_Asterisk.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblNazev_Asterisk.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblNazev_Asterisk.ForeColor = System.Drawing.Color.Red;
            this.lblNazev_Asterisk.Location = new System.Drawing.Point(542, 2);
            this.lblNazev_Asterisk.Margin = new System.Windows.Forms.Padding(0, 2, 3, 2);
            this.lblNazev_Asterisk.Name = "lblNazev_Asterisk";
            this.lblNazev_Asterisk.Size = new System.Drawing.Size(10, 26);
            this.lblNazev_Asterisk.TabIndex = 82;
            this.lblNazev_Asterisk.Tag = "0";
            this.lblNazev_Asterisk.Text = "*";
            this.lblNazev_Asterisk.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblDelka
            // 
            this.lblDelka.AutoSize = true;
            this.lblDelka.BackColor = System.Drawing.Color.Transparent;
            this.LayoutGrid.SetColumnSpan(this.lblDelka, 2);
            this.lblDelka.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblDelka.ForeColor = System.Drawing.Color.DarkGray;
            this.lblDelka.Location = new System.Drawing.Point(558, 122);
            this.lblDelka.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.lblDelka.Name = "lblDelka";
            this.lblDelka.Size = new System.Drawing.Size(295, 26);
            this.lblDelka.TabIndex = 80;
            this.lblDelka.Text = "Zbývá {0} znaků";
            this.lblDelka.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tePracoviste
            // 
            this.tePracoviste.BackColor = System.Drawing.SystemColors.Window;
            this.LayoutGrid.SetColumnSpan(this.tePracoviste, 6);
            this.tePracoviste.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.tePracoviste.Location = new System.Drawing.Point(148, 4);
            this.tePracoviste.Margin = new System.Windows.Forms.Padding(4);
            this.tePracoviste.Name = "tePracoviste";
            this.tePracoviste.Size = new System.Drawing.Size(389, 23);
            this.tePracoviste.TabIndex = 0;
            this.tePracoviste.Tag = "10|lblNazevPracoviste";
            this.tePracoviste.Leave += new System.EventHandler(this.OnLeave_tePracoviste);
            // 
            // teUlice
            // 
            this.teUlice.BackColor = System.Drawing.SystemColors.Window;
            this.LayoutGrid.SetColumnSpan(this.teUlice, 6);
            this.teUlice.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.teUlice.Location = new System.Drawing.Point(148, 34);
            this.teUlice.Margin = new System.Windows.Forms.Padding(4);
            this.teUlice.Name = "teUlice";
            this.teUlice.Size = new System.Drawing.Size(389, 23);
            this.teUlice.TabIndex = 1;
            this.teUlice.Tag = "10|lblPracovisteAdresa";
            this.teUlice.WordWrap = false;
            // 
            // lblLifeName_Asterisk
            // 
            this.lblLifeName_Asterisk.AutoSize = true;
            this.lblLifeName_Asterisk.BackColor = System.Drawing.Color.Transparent;
            this.lblLifeName_Asterisk.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblLifeName_Asterisk.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblLifeName_Asterisk.ForeColor = System.Drawing.Color.Red;
            this.lblLifeName_Asterisk.Location = new System.Drawing.Point(542, 122);
            this.lblLifeName_Asterisk.Margin = new System.Windows.Forms.Padding(0, 2, 3, 2);
            this.lblLifeName_Asterisk.Name = "lblLifeName_Asterisk";
            this.lblLifeName_Asterisk.Size = new System.Drawing.Size(10, 26);
            this.lblLifeName_Asterisk.TabIndex = 62;
            this.lblLifeName_Asterisk.Tag = "0";
            this.lblLifeName_Asterisk.Text = "*";
            this.lblLifeName_Asterisk.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblUlice_Asterisk
            // 
            this.lblUlice_Asterisk.AutoSize = true;
            this.lblUlice_Asterisk.BackColor = System.Drawing.Color.Transparent;
            this.lblUlice_Asterisk.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblUlice_Asterisk.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblUlice_Asterisk.ForeColor = System.Drawing.Color.Red;
            this.lblUlice_Asterisk.Location = new System.Drawing.Point(542, 32);
            this.lblUlice_Asterisk.Margin = new System.Windows.Forms.Padding(0, 2, 3, 2);
            this.lblUlice_Asterisk.Name = "lblUlice_Asterisk";
            this.lblUlice_Asterisk.Size = new System.Drawing.Size(10, 26);
            this.lblUlice_Asterisk.TabIndex = 47;
            this.lblUlice_Asterisk.Tag = "0";
            this.lblUlice_Asterisk.Text = "*";
            this.lblUlice_Asterisk.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblInternalAccount
            // 
            this.lblInternalAccount.BackColor = System.Drawing.Color.Transparent;
            this.LayoutGrid.SetColumnSpan(this.lblInternalAccount, 7);
            this.lblInternalAccount.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblInternalAccount.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblInternalAccount.ForeColor = System.Drawing.Color.Red;
            this.lblInternalAccount.Location = new System.Drawing.Point(558, 2);
            this.lblInternalAccount.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.lblInternalAccount.Name = "lblInternalAccount";
            this.lblInternalAccount.Size = new System.Drawing.Size(470, 26);
            this.lblInternalAccount.TabIndex = 81;
            this.lblInternalAccount.Text = "INTERNÍ TESTOVACÍ ÚČET";
            this.lblInternalAccount.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblInternalAccount.Visible = false;
            // 
            // tePSC
            // 
            this.tePSC.BackColor = System.Drawing.SystemColors.Window;
            this.tePSC.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.tePSC.Location = new System.Drawing.Point(148, 64);
            this.tePSC.Margin = new System.Windows.Forms.Padding(4);
            this.tePSC.MaxLength = 6;
            this.tePSC.Name = "tePSC";
            this.tePSC.Size = new System.Drawing.Size(71, 23);
            this.tePSC.TabIndex = 4;
            this.tePSC.Tag = "10|lblPracovistePsc";
            this.tePSC.Enter += new System.EventHandler(this.OnEnter_tePSC);
            this.tePSC.Leave += new System.EventHandler(this.OnLeave_tePSC);
            // 
            // lblPracovisteMesto
            // 
            this.lblPracovisteMesto.AutoSize = true;
            this.lblPracovisteMesto.BackColor = System.Drawing.Color.Transparent;
            this.LayoutGrid.SetColumnSpan(this.lblPracovisteMesto, 2);
            this.lblPracovisteMesto.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblPracovisteMesto.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblPracovisteMesto.Location = new System.Drawing.Point(227, 62);
            this.lblPracovisteMesto.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.lblPracovisteMesto.Name = "lblPracovisteMesto";
            this.lblPracovisteMesto.Size = new System.Drawing.Size(63, 26);
            this.lblPracovisteMesto.TabIndex = 58;
            this.lblPracovisteMesto.Text = "Město:";
            this.lblPracovisteMesto.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // teMesto
            // 
            this.teMesto.BackColor = System.Drawing.SystemColors.Window;
            this.LayoutGrid.SetColumnSpan(this.teMesto, 3);
            this.teMesto.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.teMesto.Location = new System.Drawing.Point(297, 64);
            this.teMesto.Margin = new System.Windows.Forms.Padding(4);
            this.teMesto.Name = "teMesto";
            this.teMesto.Size = new System.Drawing.Size(240, 23);
            this.teMesto.TabIndex = 5;
            this.teMesto.Tag = "10|lblPracovisteMesto";
            // 
            // lblMesto_Asterisk
            // 
            this.lblMesto_Asterisk.AutoSize = true;
            this.lblMesto_Asterisk.BackColor = System.Drawing.Color.Transparent;
            this.lblMesto_Asterisk.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblMesto_Asterisk.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblMesto_Asterisk.ForeColor = System.Drawing.Color.Red;
            this.lblMesto_Asterisk.Location = new System.Drawing.Point(542, 62);
            this.lblMesto_Asterisk.Margin = new System.Windows.Forms.Padding(0, 2, 3, 2);
            this.lblMesto_Asterisk.Name = "lblMesto_Asterisk";
            this.lblMesto_Asterisk.Size = new System.Drawing.Size(10, 26);
            this.lblMesto_Asterisk.TabIndex = 50;
            this.lblMesto_Asterisk.Tag = "0";
            this.lblMesto_Asterisk.Text = "*";
            this.lblMesto_Asterisk.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tePevna
            // 
            this.tePevna.BackColor = System.Drawing.SystemColors.Window;
            this.LayoutGrid.SetColumnSpan(this.tePevna, 2);
            this.tePevna.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.tePevna.Location = new System.Drawing.Point(148, 94);
            this.tePevna.Margin = new System.Windows.Forms.Padding(4);
            this.tePevna.MaxLength = 14;
            this.tePevna.Name = "tePevna";
            this.tePevna.Size = new System.Drawing.Size(124, 23);
            this.tePevna.TabIndex = 6;
            this.tePevna.Tag = "10|lblPhoneOffice";
            this.tePevna.Enter += new System.EventHandler(this.OnEnter_tePevna);
            this.tePevna.Leave += new System.EventHandler(this.OnLeave_PhoneNumber);
            // 
            // lblPevna_Asterisk
            // 
            this.lblPevna_Asterisk.AutoSize = true;
            this.lblPevna_Asterisk.BackColor = System.Drawing.Color.Transparent;
            this.lblPevna_Asterisk.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblPevna_Asterisk.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblPevna_Asterisk.ForeColor = System.Drawing.Color.Red;
            this.lblPevna_Asterisk.Location = new System.Drawing.Point(277, 92);
            this.lblPevna_Asterisk.Margin = new System.Windows.Forms.Padding(0, 2, 3, 2);
            this.lblPevna_Asterisk.Name = "lblPevna_Asterisk";
            this.lblPevna_Asterisk.Size = new System.Drawing.Size(13, 26);
            this.lblPevna_Asterisk.TabIndex = 51;
            this.lblPevna_Asterisk.Tag = "0";
            this.lblPevna_Asterisk.Text = "*";
            this.lblPevna_Asterisk.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // teEmail
            // 
            this.teEmail.BackColor = System.Drawing.SystemColors.Window;
            this.LayoutGrid.SetColumnSpan(this.teEmail, 5);
            this.teEmail.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.teEmail.Location = new System.Drawing.Point(148, 154);
            this.teEmail.Margin = new System.Windows.Forms.Padding(4);
            this.teEmail.Name = "teEmail";
            this.teEmail.Size = new System.Drawing.Size(256, 23);
            this.teEmail.TabIndex = 10;
            this.teEmail.Tag = "10|lblEmail";
            this.teEmail.Leave += new System.EventHandler(this.OnLeave_teEmail);
            // 
            // lblPhoneMobile
            // 
            this.lblPhoneMobile.BackColor = System.Drawing.Color.Transparent;
            this.LayoutGrid.SetColumnSpan(this.lblPhoneMobile, 2);
            this.lblPhoneMobile.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblPhoneMobile.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblPhoneMobile.Location = new System.Drawing.Point(296, 92);
            this.lblPhoneMobile.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.lblPhoneMobile.Name = "lblPhoneMobile";
            this.lblPhoneMobile.Size = new System.Drawing.Size(110, 26);
            this.lblPhoneMobile.TabIndex = 28;
            this.lblPhoneMobile.Text = "Mobilní telefon:";
            this.lblPhoneMobile.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // teMobil
            // 
            this.teMobil.BackColor = System.Drawing.SystemColors.Window;
            this.teMobil.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.teMobil.Location = new System.Drawing.Point(413, 94);
            this.teMobil.Margin = new System.Windows.Forms.Padding(4);
            this.teMobil.MaxLength = 14;
            this.teMobil.Name = "teMobil";
            this.teMobil.Size = new System.Drawing.Size(124, 23);
            this.teMobil.TabIndex = 7;
            this.teMobil.Tag = "10|lblPhoneMobile";
            this.teMobil.Enter += new System.EventHandler(this.OnEnter_teMobil);
            this.teMobil.Leave += new System.EventHandler(this.OnLeave_teMobil);
            // 
            // lblMobil_Asterisk
            // 
            this.lblMobil_Asterisk.AutoSize = true;
            this.lblMobil_Asterisk.BackColor = System.Drawing.Color.Transparent;
            this.lblMobil_Asterisk.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblMobil_Asterisk.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblMobil_Asterisk.ForeColor = System.Drawing.Color.Red;
            this.lblMobil_Asterisk.Location = new System.Drawing.Point(542, 92);
            this.lblMobil_Asterisk.Margin = new System.Windows.Forms.Padding(0, 2, 3, 2);
            this.lblMobil_Asterisk.Name = "lblMobil_Asterisk";
            this.lblMobil_Asterisk.Size = new System.Drawing.Size(10, 26);
            this.lblMobil_Asterisk.TabIndex = 52;
            this.lblMobil_Asterisk.Tag = "0";
            this.lblMobil_Asterisk.Text = "*";
            this.lblMobil_Asterisk.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblEmail_Asterisk
            // 
            this.lblEmail_Asterisk.AutoSize = true;
            this.lblEmail_Asterisk.BackColor = System.Drawing.Color.Transparent;
            this.lblEmail_Asterisk.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblEmail_Asterisk.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblEmail_Asterisk.ForeColor = System.Drawing.Color.Red;
            this.lblEmail_Asterisk.Location = new System.Drawing.Point(409, 152);
            this.lblEmail_Asterisk.Margin = new System.Windows.Forms.Padding(0, 2, 3, 2);
            this.lblEmail_Asterisk.Name = "lblEmail_Asterisk";
            this.lblEmail_Asterisk.Size = new System.Drawing.Size(16, 26);
            this.lblEmail_Asterisk.TabIndex = 53;
            this.lblEmail_Asterisk.Tag = "0";
            this.lblEmail_Asterisk.Text = "*";
            this.lblEmail_Asterisk.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // teLifeName
            // 
            this.teLifeName.BackColor = System.Drawing.SystemColors.Window;
            this.LayoutGrid.SetColumnSpan(this.teLifeName, 6);
            this.teLifeName.Location = new System.Drawing.Point(148, 124);
            this.teLifeName.Margin = new System.Windows.Forms.Padding(4);
            this.teLifeName.MaxLength = 50;
            this.teLifeName.Name = "teLifeName";
            this.teLifeName.Size = new System.Drawing.Size(389, 23);
            this.teLifeName.TabIndex = 9;
            this.teLifeName.Tag = "10|lblNazevInstutuce";
            this.teLifeName.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnKeyUp_teLifeName);
            this.teLifeName.Leave += new System.EventHandler(this.OnLeave_teLifeName);
            // 
            // lbl_AccountNameAsterisk
            // 
            this.lbl_AccountNameAsterisk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_AccountNameAsterisk.AutoSize = true;
            this.lbl_AccountNameAsterisk.Enabled = false;
            this.lbl_AccountNameAsterisk.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lbl_AccountNameAsterisk.ForeColor = System.Drawing.Color.Red;
            this.lbl_AccountNameAsterisk.Location = new System.Drawing.Point(1035, 150);
            this.lbl_AccountNameAsterisk.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lbl_AccountNameAsterisk.Name = "lbl_AccountNameAsterisk";
            this.lbl_AccountNameAsterisk.Size = new System.Drawing.Size(9, 20);
            this.lbl_AccountNameAsterisk.TabIndex = 49;
            this.lbl_AccountNameAsterisk.Tag = "0";
            this.lbl_AccountNameAsterisk.Text = "*";
            this.lbl_AccountNameAsterisk.Visible = false;
            // 
            // lblICP
            // 
            this.lblICP.AutoSize = true;
            this.lblICP.BackColor = System.Drawing.Color.Transparent;
            this.lblICP.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblICP.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblICP.Location = new System.Drawing.Point(3, 212);
            this.lblICP.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.lblICP.Name = "lblICP";
            this.lblICP.Size = new System.Drawing.Size(138, 26);
            this.lblICP.TabIndex = 43;
            this.lblICP.Text = "IČP:";
            this.lblICP.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnEditICZ
            // 
            this.LayoutGrid.SetColumnSpan(this.btnEditICZ, 3);
            this.btnEditICZ.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnEditICZ.Location = new System.Drawing.Point(923, 182);
            this.btnEditICZ.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnEditICZ.Name = "btnEditICZ";
            this.btnEditICZ.Size = new System.Drawing.Size(105, 26);
            this.btnEditICZ.TabIndex = 13;
            this.btnEditICZ.Text = "Upravit";
            this.btnEditICZ.UseVisualStyleBackColor = true;
            this.btnEditICZ.Click += new System.EventHandler(this.OnClick_btnEditICZ);
            // 
            // teCOrientacni
            // 
            this.teCOrientacni.BackColor = System.Drawing.SystemColors.Window;
            this.teCOrientacni.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.teCOrientacni.Location = new System.Drawing.Point(964, 34);
            this.teCOrientacni.Margin = new System.Windows.Forms.Padding(4);
            this.teCOrientacni.MaxLength = 4;
            this.teCOrientacni.Name = "teCOrientacni";
            this.teCOrientacni.Size = new System.Drawing.Size(61, 23);
            this.teCOrientacni.TabIndex = 3;
            this.teCOrientacni.WordWrap = false;
            this.teCOrientacni.Leave += new System.EventHandler(this.OnLeave_teCisloOrientacni);
            // 
            // teMNET
            // 
            this.teMNET.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.teMNET.BackColor = System.Drawing.SystemColors.Window;
            this.LayoutGrid.SetColumnSpan(this.teMNET, 5);
            this.teMNET.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.teMNET.Location = new System.Drawing.Point(862, 94);
            this.teMNET.Margin = new System.Windows.Forms.Padding(4);
            this.teMNET.Name = "teMNET";
            this.teMNET.Size = new System.Drawing.Size(165, 23);
            this.teMNET.TabIndex = 8;
            this.teMNET.Visible = false;
            // 
            // InstitutionDetailControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gbPracoviste);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "InstitutionDetailControl";
            this.Size = new System.Drawing.Size(1113, 304);
            this.gbPracoviste.ResumeLayout(false);
            this.LayoutGrid.ResumeLayout(false);
            this.LayoutGrid.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private Controls.GroupBoxGradient gbPracoviste;
        private System.Windows.Forms.TextBox teCOrientacni;
        private System.Windows.Forms.TextBox teCPopisne;
        private System.Windows.Forms.Label lblLomitko;
        private System.Windows.Forms.Label lblCisloPopisne_Asterisk;
        public System.Windows.Forms.Label lblInternalAccount;
        private System.Windows.Forms.Label lblDelka;
        private System.Windows.Forms.TextBox teLifeName;
        private System.Windows.Forms.Label lblLifeName_Asterisk;
        private System.Windows.Forms.Label lblAccountNameCaption;
        private System.Windows.Forms.Label lblPracovistePscMesto;
        private System.Windows.Forms.Button btnEditODB;
        private System.Windows.Forms.Button btnEditICP;
        private System.Windows.Forms.Button btnEditICZ;
        private System.Windows.Forms.TextBox teODB;
        private System.Windows.Forms.TextBox teICP;
        private System.Windows.Forms.TextBox teICZ;
        private System.Windows.Forms.Label lblMNET;
        private System.Windows.Forms.TextBox teEmail;
        private System.Windows.Forms.TextBox teMobil;
        private System.Windows.Forms.Label lblPhoneMobile;
        private System.Windows.Forms.TextBox tePevna;
        private System.Windows.Forms.Label lblPracovisteAdresaCisla;
        private System.Windows.Forms.TextBox teMesto;
        private System.Windows.Forms.TextBox tePSC;
        private System.Windows.Forms.TextBox teUlice;
        private System.Windows.Forms.Label lblUlice_Asterisk;
        private System.Windows.Forms.Label lbl_AccountNameAsterisk;
        private System.Windows.Forms.Label lblMesto_Asterisk;
        private System.Windows.Forms.Label lblPevna_Asterisk;
        private System.Windows.Forms.Label lblMobil_Asterisk;
        private System.Windows.Forms.Label lblEmail_Asterisk;
        private System.Windows.Forms.Label lblPracovisteMesto;
        private System.Windows.Forms.TextBox lblAccountName;
        private System.Windows.Forms.TableLayoutPanel LayoutGrid;
        private System.Windows.Forms.TextBox teMNET;
        private System.Windows.Forms.Label lblNazevPracoviste;
        private System.Windows.Forms.Label lblPracovisteAdresa;
        private System.Windows.Forms.Label lblPracovistePsc;
        private System.Windows.Forms.Label lblPhoneOffice;
        private System.Windows.Forms.Label lblNazevInstituce;
        private System.Windows.Forms.Label lblEmail;
        private System.Windows.Forms.Label lblNazev_Asterisk;
        private System.Windows.Forms.TextBox tePracoviste;
        private System.Windows.Forms.Label lblICP;
        private System.Windows.Forms.Label lblOdb;
        private System.Windows.Forms.Label lblICZ;
    }
}
