/*
 * Shows a list of backups in a grid and lets the user choose one. The caller first passes a
 * DataTable to SetData, which binds it to the grid and relabels its columns. The caller then shows
 * the form and reads GetSelectedBackup once it closes. The two buttons share the selectedBackup
 * field: Vybrat stores the hidden backupID of the chosen row and sets DialogResult.OK, while
 * Zavřít clears the field and sets DialogResult.Abort.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.Reactive.Subjects;
using System.Security.Cryptography;
using System.Windows.Forms;

namespace valvivex.zdravel
{
    public partial class BackupListForm : Form
    {
        /// <summary>
        /// Only its DisplayName is read, as the bracketed tag at the start of each trace line
        /// written by the button handlers.
        /// </summary>
        private static BooleanSwitch ssIntf = new System.Diagnostics.BooleanSwitch(typeof(BackupListForm).Name.ToLowerInvariant(), "Protokoluje rozhrani " + typeof(BackupListForm).ToString(), "1");

        /// <summary>
        /// An empty string means no backup was chosen. SetData and both buttons reset it before
        /// anything else happens.
        /// </summary>
        private String selectedBackup = String.Empty;
        public BackupListForm()
        {
            InitializeComponent();
        }

        
        public String GetSelectedBackup()
        {
            return selectedBackup;
        }

        /// <summary>
        /// The table must contain every column named below, since each is looked up by name to set
        /// its header or visibility. The grid builds its columns from the table as soon as
        /// DataSource is set.
        /// </summary>
        public void SetData(DataTable backupData)
        {
            this.selectedBackup = String.Empty;
            this.dataGridViewBackup.DataSource = backupData;
            this.dataGridViewBackup.ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.False;

            this.dataGridViewBackup.Columns["backup_timestamp"].HeaderText = "Datum/čas";
            this.dataGridViewBackup.Columns["backupID"].HeaderText = "ID zálohy";
            // The column is hidden but must stay in the grid, because buttonVybrat_Click reads the
            // chosen ID from this cell.
            this.dataGridViewBackup.Columns["backupID"].Visible = false;
            this.dataGridViewBackup.Columns["zdravel_user"].HeaderText = "Zdravel ID";
            this.dataGridViewBackup.Columns["email_address_com"].HeaderText = "Komunikační mail";
            this.dataGridViewBackup.Columns["description"].HeaderText = "Popis";
            this.dataGridViewBackup.Columns["description"].Visible = false;
            this.dataGridViewBackup.Columns["email_address_key"].HeaderText = "Zdravel klíč pro:";
            this.dataGridViewBackup.Columns["licenseID"].HeaderText = "ID licence";

            this.dataGridViewBackup.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
        }

        private void buttonVybrat_Click(object sender, EventArgs e)
        {
            Trace.WriteLine(string.Format("[{0}]|{1}|+buttonVybrat_Click", ssIntf.DisplayName, DateTime.Now.ToString("o")));
            this.selectedBackup = String.Empty;
            // If no row or more than one row is selected, selectedBackup stays empty but the
            // result is still OK. The caller must check for an empty string as well as the dialog
            // result.
            if (this.dataGridViewBackup.SelectedRows.Count == 1)
            {
                DataGridViewRow dgvr = this.dataGridViewBackup.SelectedRows[0];
                this.selectedBackup = dgvr.Cells["backupID"].Value.ToString();
            }
            this.DialogResult = DialogResult.OK;
            this.Close();
            Trace.WriteLine(string.Format("[{0}]|{1}|-buttonVybrat_Click", ssIntf.DisplayName, DateTime.Now.ToString("o")));
        }

        private void buttonZavrit_Click(object sender, EventArgs e)
        {
            Trace.WriteLine(string.Format("[{0}]|{1}|+buttonZavrit_Click", ssIntf.DisplayName, DateTime.Now.ToString("o")));
            this.selectedBackup = String.Empty;
            // Abort, not Cancel, is how a caller tells this exit apart from a choice made with
            // Vybrat.
            this.DialogResult = DialogResult.Abort;
            this.Close();
            
            Trace.WriteLine(string.Format("[{0}]|{1}|-buttonZavrit_Click", ssIntf.DisplayName, DateTime.Now.ToString("o")));
        }
    }
}
