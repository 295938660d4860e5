using System;
using System.Threading;
using System.Windows.Forms;
using valvivex.lib;

namespace VALVIVEX.Tools.UI.Forms
{
    /// <summary>
    /// Shows a modal wait dialog until the task closes it (Close from any thread) or the user cancels;
    /// a cancel also cancels the token source. A Close that comes before the dialog is shown closes it
    /// as soon as it appears.
    /// </summary>
    public class WaitFormFactory : IWaitFormFactory
    {
        private readonly object sync = new object();
        private WaitForm form;
        private DialogResult? pendingResult;
        private string caption, infoCaption, infoDetail;

        public bool ShowWaitForm { get; set; }

        public CancellationTokenSource tokenSource { get; private set; } = new CancellationTokenSource();

        public bool Disposing { get; private set; }

        public void Caption(string caption) => this.caption = caption;

        public void InfoCaption(string message) => infoCaption = message;

        public void InfoDetail(string detail) => infoDetail = detail;

        public void Close(DialogResult dialogResult)
        {
            WaitForm shown;
            lock (sync)
            {
                shown = form;
                if (shown == null || !shown.IsHandleCreated)
                {
                    pendingResult = dialogResult;
                    return;
                }
            }
            shown.BeginInvoke((Action)(() => { shown.DialogResult = dialogResult; shown.Close(); }));
        }

        public DialogResult ShowDialog() => ShowDialog(null, true, null);
        public DialogResult ShowDialog(CancellationTokenSource tokenSource) => ShowDialog(null, true, tokenSource);
        public DialogResult ShowDialog(bool cancelButtonVisible, CancellationTokenSource tokenSource = null) => ShowDialog(null, cancelButtonVisible, tokenSource);
        public DialogResult ShowDialog(IWin32Window owner, CancellationTokenSource tokenSource = null) => ShowDialog(owner, true, tokenSource);
        public DialogResult ShowDialog(IWin32Window owner, bool cancelButtonVisible) => ShowDialog(owner, cancelButtonVisible, null);
        public DialogResult ShowDialog(IWin32Window owner) => ShowDialog(owner, true, null);

        public DialogResult ShowDialog(IWin32Window owner, bool cancelButtonVisible, CancellationTokenSource tokenSource = null)
        {
            if (tokenSource != null)
                this.tokenSource = tokenSource;
            using (var dialog = new WaitForm())
            {
                dialog.Text = caption ?? string.Empty;
                dialog.InfoCaptionLabel.Text = infoCaption ?? string.Empty;
                dialog.InfoDetailLabel.Text = infoDetail ?? string.Empty;
                dialog.CancelButtonControl.Visible = cancelButtonVisible;
                dialog.Shown += (s, e) =>
                {
                    DialogResult? result;
                    lock (sync)
                    {
                        form = dialog;
                        result = pendingResult;
                        pendingResult = null;
                    }
                    if (result.HasValue)
                    {
                        dialog.DialogResult = result.Value;
                        dialog.Close();
                    }
                };
                var answer = owner == null ? dialog.ShowDialog() : dialog.ShowDialog(owner);
                lock (sync)
                    form = null;
                if (answer == DialogResult.Cancel)
                    this.tokenSource.Cancel();
                return answer;
            }
        }

        public void Dispose()
        {
            Disposing = true;
            Close(DialogResult.Abort);
        }
    }
}
