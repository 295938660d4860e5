using System;
using System.Windows.Forms;

namespace MaskTextBox
{
    /// <summary>
    /// A masked box for licence numbers: spaces in pasted text become dashes so the pasted value
    /// fits the mask separators.
    /// </summary>
    class MaskedLicenseID : MaskedTextBox
    {
        private const int WM_PASTE = 0x0302;

        /// <summary>
        /// Just overriding the WndProc to handle Paste event
        /// </summary>
        /// <param name="m">the window message</param>
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_PASTE && Clipboard.ContainsText())
            {
                // The box is cleared and the caret reset so the pasted value replaces the whole
                // entry instead of being merged into it.
                Text = string.Empty; SelectionStart = 0;
                string pasteText = Clipboard.GetText();
                pasteText = pasteText.Replace(' ', '-');
                // The clipboard itself is rewritten, so the dash form stays on the clipboard after
                // the paste.
                Clipboard.SetText(pasteText);
            }
            base.WndProc(ref m);
        }
    }
}
