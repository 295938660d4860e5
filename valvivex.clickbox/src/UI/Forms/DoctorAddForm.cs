using System;
using System.Drawing;
using System.Windows.Forms;
using valvivex.clickbox.dto;

namespace valvivex.clickbox.UI.Forms
{
    /// <summary>The standalone client's dialog that adds one doctor to the institution (name, phone, speciality, ICP).</summary>
    public class DoctorAddForm : Form
    {
        private readonly TextBox teFirstname = new TextBox();
        private readonly TextBox teLastname = new TextBox();
        private readonly TextBox tePhone = new TextBox();
        private readonly TextBox teOdbornost = new TextBox();
        private readonly TextBox teIcp = new TextBox();
        private readonly Button btnOK = new Button { Text = "OK", DialogResult = DialogResult.OK };
        private readonly Button btnCancel = new Button { Text = "Storno", DialogResult = DialogResult.Cancel };

        public DoctorAddForm()
        {
            Text = "Přidání lékaře";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new Size(360, 210);
            int y = 10;
            foreach (var (caption, box) in new[] { ("Jméno", teFirstname), ("Příjmení", teLastname), ("Telefon", tePhone), ("Odbornost", teOdbornost), ("IČP", teIcp) })
            {
                Controls.Add(new Label { Text = caption, Location = new Point(10, y + 3), AutoSize = true });
                box.Location = new Point(110, y);
                box.Width = 235;
                Controls.Add(box);
                y += 30;
            }
            btnOK.Location = new Point(190, y + 5);
            btnCancel.Location = new Point(270, y + 5);
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            FormClosing += OnFormClosing;
        }

        /// <summary>The doctor as entered, assigned to the institution.</summary>
        public ParticipantDoktor GetNewDoktor()
        {
            return new ParticipantDoktor(teFirstname.Text.Trim(), teLastname.Text.Trim(), null, tePhone.Text.Trim(), null, teOdbornost.Text.Trim(), teIcp.Text.Trim(), true);
        }

        private void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            if (DialogResult == DialogResult.OK && (teFirstname.Text.Trim().Length == 0 || teLastname.Text.Trim().Length == 0))
            {
                MessageBox.Show(this, "Vyplňte jméno a příjmení lékaře.", Localization.GetResource("Dialog.Caption.Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                e.Cancel = true;
            }
        }
    }
}
