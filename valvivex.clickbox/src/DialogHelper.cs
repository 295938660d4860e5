/*
 * Builds and shows a modal single-line text prompt. The caller's string is the initial text, and
 * the edited text is written back through the ref parameter.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace valvivex.clickbox
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class DialogHelper
    {
        /// <summary>
        /// The text in value is written back whether the user confirms or cancels, so callers must
        /// check the returned DialogResult before trusting it.
        /// </summary>
        public static DialogResult InputBox(string title, string promptText, ref string value)
        {
            Form form = new Form();
            Label label = new Label();
            TextBox textBox = new TextBox();
            Button buttonOk = new Button();
            Button buttonCancel = new Button();

            form.Text = title;
            label.Text = promptText;
            textBox.Text = value;
            buttonOk.Text = "OK";
            buttonCancel.Text = "Cancel";
            buttonOk.DialogResult = DialogResult.OK;
            buttonCancel.DialogResult = DialogResult.Cancel;

            label.SetBounds(9, 20, 372, 13);
            textBox.SetBounds(12, 36, 372, 20);
            buttonOk.SetBounds(228, 72, 75, 23);
            buttonCancel.SetBounds(309, 72, 75, 23);

            label.AutoSize = true;
            textBox.Anchor = textBox.Anchor | AnchorStyles.Right;
            buttonOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

            // The first ClientSize gives the controls a 396x107 area to lay out in before they are
            // added.
            form.ClientSize = new Size(396, 107);
            form.Controls.AddRange(new Control[] { label, textBox, buttonOk, buttonCancel });
            // The width is recomputed after AutoSize has sized the label, so a long prompt widens
            // the form. For example, a label right edge of 200 gives max(300, 210) = 300, and a
            // right edge of 450 gives 460. The height stays 107, and the right-anchored controls
            // follow the new edge.
            form.ClientSize = new Size(Math.Max(300, label.Right + 10), form.ClientSize.Height);
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            form.StartPosition = FormStartPosition.CenterScreen;
            form.MinimizeBox = false;
            form.MaximizeBox = false;
            form.AcceptButton = buttonOk;
            form.CancelButton = buttonCancel;

            // AcceptButton and CancelButton map Enter and Esc to the two DialogResults that end
            // ShowDialog.
            DialogResult dialogResult = form.ShowDialog();
            value = textBox.Text;
            return dialogResult;
        }
    }
}
