using System.Drawing;
using System.Windows.Forms;

namespace valvivex.clickbox.UI.Forms
{
    /// <summary>
    /// Service access: a vendor technician signs in to unlock the service functions of the screens
    /// (pro tariff, hidden fields). The vendor's sign-in service is not part of this build (a
    /// sign-in service is not rebuilt), so no sign-in is ever confirmed: the dialog ends without OK
    /// and the service functions stay locked.
    /// </summary>
    public class ServisniPristupForm : Form
    {
        private readonly TextBox teUser = new TextBox();
        private readonly TextBox tePassword = new TextBox { UseSystemPasswordChar = true };

        public ServisniPristupForm()
        {
            Text = "Servisní přihlášení";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new Size(320, 120);
            Controls.Add(new Label { Text = "Uživatel", Location = new Point(10, 13), AutoSize = true });
            Controls.Add(new Label { Text = "Heslo", Location = new Point(10, 43), AutoSize = true });
            teUser.Location = new Point(100, 10);
            tePassword.Location = new Point(100, 40);
            teUser.Width = tePassword.Width = 205;
            var btnOK = new Button { Text = "Přihlásit", Location = new Point(150, 80) };
            var btnCancel = new Button { Text = "Storno", Location = new Point(230, 80), DialogResult = DialogResult.Cancel };
            btnOK.Click += (s, e) =>
            {
                MessageBox.Show(this, "Servisní přihlášení se nepodařilo ověřit.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                DialogResult = DialogResult.Cancel;
            };
            Controls.AddRange(new Control[] { teUser, tePassword, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }
    }
}
