using System.Drawing;
using System.Windows.Forms;

namespace VALVIVEX.Tools.UI.Forms
{
    /// <summary>
    /// The dialog shown while a long task runs: a caption, a headline, a detail text and, when allowed,
    /// a Cancel button.
    /// </summary>
    public class WaitForm : Form
    {
        public WaitForm()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = ControlBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(420, 140);
            InfoCaptionLabel = new Label { Location = new Point(12, 12), Size = new Size(396, 24), Font = new Font(Font, FontStyle.Bold) };
            InfoDetailLabel = new Label { Location = new Point(12, 40), Size = new Size(396, 56) };
            CancelButtonControl = new Button { Text = "Zrušit", DialogResult = DialogResult.Cancel, Location = new Point(333, 104), Size = new Size(75, 25) };
            Controls.AddRange(new Control[] { InfoCaptionLabel, InfoDetailLabel, CancelButtonControl });
            CancelButton = CancelButtonControl;
        }

        public Label InfoCaptionLabel { get; }

        public Label InfoDetailLabel { get; }

        public Button CancelButtonControl { get; }
    }
}
