using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using valvivex.clickbox.UI.Controls;

namespace valvivex.clickbox.UI.Forms
{
    partial class DoctorDetailControl
    {
        private IContainer components;
        private GroupBoxGradient gbLekari;
        private Button btnDoctorDelete;
        private Button btnDoctorEdit;
        public DataGridView gridDoctors;
        private TableLayoutPanel lp_Control;
        private DataGridViewTextBoxColumn fullname;
        private DataGridViewTextBoxColumn Icp;
        private DataGridViewTextBoxColumn Odb;
        private DataGridViewTextBoxColumn phone;
        private DataGridViewTextBoxColumn idclk;
        private DataGridViewTextBoxColumn firstname;
        private DataGridViewTextBoxColumn lastname;
        private DataGridViewTextBoxColumn idais;
        private DataGridViewTextBoxColumn Active;
        private DataGridViewTextBoxColumn DoktorHash;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            gbLekari = new GroupBoxGradient();
            lp_Control = new TableLayoutPanel();
            gridDoctors = new DataGridView();
            btnDoctorDelete = new Button();
            btnDoctorEdit = new Button();
            fullname = new DataGridViewTextBoxColumn();
            Icp = new DataGridViewTextBoxColumn();
            Odb = new DataGridViewTextBoxColumn();
            phone = new DataGridViewTextBoxColumn();
            idclk = new DataGridViewTextBoxColumn();
            firstname = new DataGridViewTextBoxColumn();
            lastname = new DataGridViewTextBoxColumn();
            idais = new DataGridViewTextBoxColumn();
            Active = new DataGridViewTextBoxColumn();
            DoktorHash = new DataGridViewTextBoxColumn();
            gbLekari.SuspendLayout();
            lp_Control.SuspendLayout();
            ((ISupportInitialize)gridDoctors).BeginInit();
            SuspendLayout();
            // 
            // gbLekari
            // 
            gbLekari.Angle = 0f;
            gbLekari.BackColor = Color.FromArgb(224, 224, 224);
            gbLekari.Controls.Add(lp_Control);
            gbLekari.Dock = DockStyle.Fill;
            gbLekari.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 238);
            gbLekari.FromColor = Color.White;
            gbLekari.Location = new Point(0, 0);
            gbLekari.Margin = new Padding(4);
            gbLekari.Name = "gbLekari";
            gbLekari.Padding = new Padding(4);
            gbLekari.Size = new Size(1113, 325);
            gbLekari.TabIndex = 4;
            gbLekari.TabStop = false;
            gbLekari.Text = "Lékaři na pracovišti";
            // 
            // lp_Control
            // 
            lp_Control.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            lp_Control.BackColor = Color.Transparent;
            lp_Control.ColumnCount = 4;
            lp_Control.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 147f));
            lp_Control.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
            lp_Control.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 116f));
            lp_Control.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 15f));
            lp_Control.Controls.Add(gridDoctors, 1, 0);
            lp_Control.Controls.Add(btnDoctorDelete, 2, 1);
            lp_Control.Controls.Add(btnDoctorEdit, 2, 0);
            lp_Control.Location = new Point(20, 23);
            lp_Control.Margin = new Padding(4);
            lp_Control.Name = "lp_Control";
            lp_Control.RowCount = 3;
            lp_Control.RowStyles.Add(new RowStyle(SizeType.Absolute, 36f));
            lp_Control.RowStyles.Add(new RowStyle(SizeType.Absolute, 36f));
            lp_Control.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
            lp_Control.Size = new Size(1048, 286);
            lp_Control.TabIndex = 3;
            // 
            // gridDoctors
            // 
            gridDoctors.AllowUserToAddRows = false;
            gridDoctors.AllowUserToDeleteRows = false;
            gridDoctors.AllowUserToResizeRows = false;
            gridDoctors.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            gridDoctors.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            gridDoctors.Columns.AddRange(new DataGridViewColumn[] { fullname, Icp, Odb, phone, idclk, firstname, lastname, idais, Active, DoktorHash });
            gridDoctors.Location = new Point(151, 4);
            gridDoctors.Margin = new Padding(4);
            gridDoctors.Name = "gridDoctors";
            gridDoctors.ReadOnly = true;
            gridDoctors.RowHeadersWidth = 10;
            lp_Control.SetRowSpan(gridDoctors, 3);
            gridDoctors.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            gridDoctors.Size = new Size(762, 278);
            gridDoctors.TabIndex = 0;
            // 
            // btnDoctorDelete
            // 
            btnDoctorDelete.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnDoctorDelete.Location = new Point(921, 40);
            btnDoctorDelete.Margin = new Padding(4);
            btnDoctorDelete.Name = "btnDoctorDelete";
            btnDoctorDelete.Size = new Size(108, 28);
            btnDoctorDelete.TabIndex = 2;
            btnDoctorDelete.Text = "Vymazat";
            btnDoctorDelete.UseVisualStyleBackColor = true;
            btnDoctorDelete.Visible = false;
            btnDoctorDelete.Click += new System.EventHandler(OnClick_btnDoctorDelete);
            // 
            // btnDoctorEdit
            // 
            btnDoctorEdit.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnDoctorEdit.Location = new Point(921, 4);
            btnDoctorEdit.Margin = new Padding(4);
            btnDoctorEdit.Name = "btnDoctorEdit";
            btnDoctorEdit.Size = new Size(108, 28);
            btnDoctorEdit.TabIndex = 1;
            btnDoctorEdit.Text = "Upravit";
            btnDoctorEdit.UseVisualStyleBackColor = true;
            btnDoctorEdit.Click += new System.EventHandler(OnClick_btnDoctorEdit);
            // 
            // fullname
            // 
            fullname.DataPropertyName = "fullName";
            fullname.HeaderText = "Doktor";
            fullname.MinimumWidth = 6;
            fullname.Name = "fullname";
            fullname.ReadOnly = true;
            fullname.Width = 200;
            // 
            // Icp
            // 
            Icp.DataPropertyName = "Icp";
            Icp.HeaderText = "IČP";
            Icp.MinimumWidth = 6;
            Icp.Name = "Icp";
            Icp.ReadOnly = true;
            Icp.Width = 70;
            // 
            // Odb
            // 
            Odb.DataPropertyName = "Odbornost";
            Odb.FillWeight = 50f;
            Odb.HeaderText = "Odb";
            Odb.MinimumWidth = 6;
            Odb.Name = "Odb";
            Odb.ReadOnly = true;
            Odb.Width = 50;
            // 
            // phone
            // 
            phone.DataPropertyName = "Phone";
            phone.HeaderText = "Telefon";
            phone.MinimumWidth = 6;
            phone.Name = "phone";
            phone.ReadOnly = true;
            phone.Width = 120;
            // 
            // idclk
            // 
            idclk.DataPropertyName = "IdClk";
            idclk.HeaderText = "ČLK";
            idclk.MinimumWidth = 6;
            idclk.Name = "idclk";
            idclk.ReadOnly = true;
            idclk.Width = 80;
            // 
            // firstname
            // 
            firstname.DataPropertyName = "Firstname";
            firstname.HeaderText = "FirstName";
            firstname.MinimumWidth = 6;
            firstname.Name = "firstname";
            firstname.ReadOnly = true;
            firstname.Visible = false;
            firstname.Width = 125;
            // 
            // lastname
            // 
            lastname.DataPropertyName = "LastName";
            lastname.HeaderText = "LastName";
            lastname.MinimumWidth = 6;
            lastname.Name = "lastname";
            lastname.ReadOnly = true;
            lastname.Visible = false;
            lastname.Width = 125;
            // 
            // idais
            // 
            idais.DataPropertyName = "IdAis";
            idais.HeaderText = "AisID";
            idais.MinimumWidth = 6;
            idais.Name = "idais";
            idais.ReadOnly = true;
            idais.Visible = false;
            idais.Width = 125;
            // 
            // Active
            // 
            Active.DataPropertyName = "Active";
            Active.HeaderText = "participant";
            Active.MinimumWidth = 6;
            Active.Name = "Active";
            Active.ReadOnly = true;
            Active.Visible = false;
            Active.Width = 125;
            // 
            // DoktorHash
            // 
            DoktorHash.DataPropertyName = "DoktorHash";
            DoktorHash.HeaderText = "participantHash";
            DoktorHash.MinimumWidth = 6;
            DoktorHash.Name = "DoktorHash";
            DoktorHash.ReadOnly = true;
            DoktorHash.Visible = false;
            DoktorHash.Width = 125;
            // 
            // DoctorDetailControl
            // 
            AutoScaleDimensions = new SizeF(8f, 16f);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(gbLekari);
            Margin = new Padding(4);
            Name = "DoctorDetailControl";
            Size = new Size(1113, 325);
            gbLekari.ResumeLayout(false);
            lp_Control.ResumeLayout(false);
            ((ISupportInitialize)gridDoctors).EndInit();
            ResumeLayout(false);
        }
    }
}
