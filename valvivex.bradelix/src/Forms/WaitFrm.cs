using System;
using System.Drawing;
using System.Windows.Forms;

namespace valvivex.bradelix.Forms
{
    /// <summary>
    /// Small dialog shown while a request to the registries runs; the cancel button is shown when
    /// the configuration asks for it.
    /// </summary>
    public class WaitFrm : Form
    {
        public Button btnCancel;
        private Label lblDetailMessage;

        public bool IsFinished { get; private set; }

        public bool CloseRequested { get; set; }

        public WaitFrm(string formCaption, string detailInfoMessage, string aisType, bool cancelButton)
        {
            Text = formCaption;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            ControlBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(360, cancelButton ? 110 : 70);
            lblDetailMessage = new Label { Text = detailInfoMessage, AutoSize = false, Location = new Point(12, 12), Size = new Size(336, 40) };
            btnCancel = new Button { Text = "Přerušit", Location = new Point(264, 70), Size = new Size(84, 28), Visible = cancelButton };
            Controls.Add(lblDetailMessage);
            Controls.Add(btnCancel);
            FormClosed += (s, e) => IsFinished = true;
            Shown += (s, e) => { if (CloseRequested) Close(); };
        }

        public void SetMessage(string text)
        {
            if (IsDisposed) return;
            if (InvokeRequired)
                BeginInvoke(new Action(() => lblDetailMessage.Text = text));
            else
                lblDetailMessage.Text = text;
        }
    }
}
