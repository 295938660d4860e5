using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using valvivex.clickbox.dto;

namespace valvivex.clickbox.UI.Forms
{
    /// <summary>
    /// The dialog that chooses which of the practice's doctors belong to the institution: the list
    /// is edited as a copy (the Active column) and handed back only on OK.
    /// </summary>
    public class DoctorChangeForm : Form
    {
        private readonly DataGridView grid = new DataGridView();
        private BindingList<ParticipantDoktor> working = new BindingList<ParticipantDoktor>();

        public DoctorChangeForm()
        {
            Text = "Lékaři instituce";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(620, 360);
            grid.Dock = DockStyle.Fill;
            grid.AllowUserToAddRows = false;
            grid.AutoGenerateColumns = false;
            grid.Columns.Add(new DataGridViewCheckBoxColumn { DataPropertyName = nameof(ParticipantDoktor.Active), HeaderText = "V instituci", Width = 80 });
            grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = nameof(ParticipantDoktor.FullName), HeaderText = "Lékař", ReadOnly = true, Width = 220 });
            grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = nameof(ParticipantDoktor.Odbornost), HeaderText = "Odbornost", ReadOnly = true });
            grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = nameof(ParticipantDoktor.Icp), HeaderText = "IČP", ReadOnly = true });
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
            var btnCancel = new Button { Text = "Storno", DialogResult = DialogResult.Cancel };
            var btnOK = new Button { Text = "OK", DialogResult = DialogResult.OK };
            buttons.Controls.Add(btnCancel);
            buttons.Controls.Add(btnOK);
            Controls.Add(grid);
            Controls.Add(buttons);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }

        public BindingList<ParticipantDoktor> listDoctors
        {
            get => working;
            set
            {
                working = new BindingList<ParticipantDoktor>((value ?? new BindingList<ParticipantDoktor>()).Select(d =>
                    new ParticipantDoktor(d.Firstname, d.Lastname, d.IdClk, d.Phone, d.IdAis, d.Odbornost, d.Icp, d.Active)).ToList());
                grid.DataSource = working;
            }
        }
    }
}
