/*
 * Shows the active doctors of the current contract in a read-only grid and lets the user change
 * them. The contract is RegistrFormControl.DataContract, so edits go into that object's
 * DoktorList. A host sets formType, then calls BeforeShowDialog and DataBinding. In STANDALLONE
 * mode the edit button adds one doctor and a delete button deactivates the selected rows.
 * Otherwise a change dialog replaces the whole list and may raise OnAktualizujSeznamy with the ICP
 * and specialty codes of the active doctors.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using valvivex.clickbox.dto;
using valvivex.clickbox.UI;
using valvivex.clickbox.UI.Controls;
using VALVIVEX.Tools;

namespace valvivex.clickbox.UI.Forms
{
    public partial class DoctorDetailControl : UserControl
    {
        #region Constructor

        public DoctorDetailControl()
        {
            InitializeComponent();
        }

        #endregion

        #region Events

        /// <summary>
        /// Raised only from QuestionAndUpdateLists after the user answers Yes, carrying the
        /// distinct ICP and Odbornost values of the active doctors.
        /// </summary>
        public event EventHandler<AktualizujSeznamyArgs> OnAktualizujSeznamy;

        #endregion

        #region Public properties

        public FormType formType { get; set; }

        /// <summary>
        /// There is no backing field: every read and write goes to RegistrFormControl.DataContract,
        /// so this control sees whatever contract that holds at the moment.
        /// </summary>
        public Institution Contract
        {
            get { return RegistrFormControl.DataContract; }
            set { RegistrFormControl.DataContract = value; }
        }

        public Button btnCancel { get; set; } = new Button();

        #endregion

        /// <summary>
        /// Naplníme DataGridu lékaři
        /// </summary>
        public void DataBinding()
        {
            fullname.HeaderText = Localization.Instance.GetString("RegistrFormControl.grid.DoctorName.HeaderText");
            phone.HeaderText = Localization.Instance.GetString("RegistrFormControl.grid.Phone.HeaderText");
            idclk.HeaderText = Localization.Instance.GetString("RegistrFormControl.grid.ICL.HeaderText");

            // Only doctors with Active set are shown, while inactive ones stay in DoktorList;
            // Contract and its DoktorList must already be set.
            gridDoctors.DataSource = new BindingList<ParticipantDoktor>(Contract.DoktorList.Where(p => p.Active).ToList());
        }

        public void BeforeShowDialog()
        {
            // Call this after formType is set: only STANDALLONE shows the delete button, which the
            // designer hides by default, and relabels the edit button with the add text.
            if (formType == FormType.STANDALLONE)
            {
                btnDoctorDelete.Visible = true;

                btnDoctorEdit.Text = Localization.GetResource("RegistrFormControl.btnDoktorAdd");
            }
        }

        #region butoon handlers
        private void OnClick_btnDoctorEdit(object sender, EventArgs e)
        {
            if (formType == FormType.STANDALLONE)
            {
                var p = new DoctorAddForm();
                // ParentForm must be non-null here, so the control has to sit on a form before the
                // button is clicked.
                p.Icon = this.ParentForm.Icon;

                if (p.ShowDialog(this) == DialogResult.OK)
                {
                    Contract.DoktorList.Add(p.GetNewDoktor());
                    // Rebinding shows the new doctor if it is Active; this binds a plain list, not
                    // the BindingList used by DataBinding.
                    gridDoctors.DataSource = Contract.DoktorList.Where(p1 => p1.Active).ToList();

                }
                // Delete is disabled once the grid has no rows left.
                btnDoctorDelete.Enabled = gridDoctors.RowCount > 0;
                return;
            }

            using (var f = new DoctorChangeForm())
            {
                f.Icon = this.ParentForm.Icon;
                f.listDoctors = Contract.DoktorList;
                if (f.ShowDialog(this) == DialogResult.OK)
                {
                    // The dialog's list replaces the contract's list as a whole before the grid is
                    // rebound and the update question is asked.
                    Contract.DoktorList = f.listDoctors;
                    gridDoctors.DataSource = Contract.DoktorList.Where(p =>p.Active).ToList();
                    QuestionAndUpdateLists();
                }
            }
        }

        private void QuestionAndUpdateLists()
        {
            #region Existuje více než 5 lékařů => zeptáme se, jestli chce aktualizovat seznamy

            // The user is asked when the doctor list, inactive doctors included, or the ICP list
            // has more than five entries, or when ICP entries outnumber active doctors; for
            // example, 3 active doctors and 4 ICP entries prompt, while 3 and 3 with short lists
            // do not.
            if (Contract.DoktorList.Count() > 5 || Contract.IcpList.Count() > 5 ||
                Contract.IcpList.Count() > Contract.DoktorList.Where(p => p.Active).Count())
            {
                var updateIcpList = MessageBox.Show(Localization.GetResource("Dialog.UpdateIcpList"),
                    Localization.GetResource("Dialog.Caption.Question"), MessageBoxButtons.YesNo);
                if (updateIcpList == DialogResult.Yes)
                {

                    var reportless_ICP = new List<string>();    // Seznam ICP pro které chceme nahrát zprávy 
                    var reportlessOdb = new List<string>();     // Seznam odborností pro které chceme nahrát zprávy

                    var doktorList = Contract.DoktorList.Where(p => p.Active).ToList();

                    // Values are collected without duplicates in first-seen order, so two doctors
                    // sharing an ICP add it once.
                    foreach (var doctor in doktorList)
                    {
                        if (!reportless_ICP.Contains(doctor.Icp))
                        {
                            reportless_ICP.Add(doctor.Icp);
                        }

                        if (!reportlessOdb.Contains(doctor.Odbornost))
                        {
                            reportlessOdb.Add(doctor.Odbornost);
                        }
                    }

                    OnAktualizujSeznamy?.Invoke(this, new AktualizujSeznamyArgs(reportless_ICP, reportlessOdb));
                }
            }
            #endregion
        }

        private void OnClick_btnDoctorDelete(object sender, EventArgs e)
        {
            // This is a soft delete: the selected doctors are only marked inactive, then the
            // Active filter drops them from the rebound grid while they remain in DoktorList.
            foreach (DataGridViewRow row in gridDoctors.SelectedRows.OfType<DataGridViewRow>()
                                                                    .Where(row => !row.IsNewRow)
                                                                    .ToArray())
            {
                ((ParticipantDoktor)row.DataBoundItem).Active = false;
            }
            gridDoctors.DataSource = Contract.DoktorList.Where(p => p.Active).ToList();
            btnDoctorDelete.Enabled = gridDoctors.RowCount > 0;
        }
        #endregion
    }
}
