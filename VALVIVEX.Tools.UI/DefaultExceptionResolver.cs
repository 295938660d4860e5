using System;
using System.Diagnostics;
using System.Windows.Forms;
using valvivex.lib;
using VALVIVEX.Tools.UI.Common;

namespace VALVIVEX.Tools.UI
{
    /// <summary>
    /// The exception resolver the container creates: logs the exception (ValvivexContainer.LogException)
    /// and tells the user in a message box owned by the given window.
    /// </summary>
    public class DefaultExceptionResolver : IValvivexExceptionResolver, IValvivexG2ErrorResolver
    {
        public void FailException(Exception ex, string detailMessage, StackTrace sourceStack, string[] trackLines, object dlgOwner)
        {
            FailException2(ex, detailMessage, sourceStack, trackLines, dlgOwner, null, null);
        }

        public void FailException2(Exception ex, string detailMessage, StackTrace sourceStack, string[] trackLines, object dlgOwner, string serialNo, string product)
        {
            ValvivexContainer.LogException(ex, detailMessage, sourceStack ?? new StackTrace(true), trackLines);
            string text = TextHelper.FormatExceptionMessage(ex);
            if (!string.IsNullOrEmpty(detailMessage))
                text = detailMessage + Environment.NewLine + Environment.NewLine + text;
            IWin32Window owner = dlgOwner as IWin32Window;
            if (owner == null && dlgOwner is IntPtr handle && handle != IntPtr.Zero)
                owner = Control.FromHandle(handle);
            if (owner == null && dlgOwner is int window && window != 0)
                owner = Control.FromHandle(new IntPtr(window));
            string caption = string.IsNullOrEmpty(product) ? "Chyba" : product;
            if (owner == null)
                MessageBox.Show(text, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            else
                MessageBox.Show(owner, text, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
