/*
 * Wraps a WaitFrm so a long operation can show a modal wait dialog with a cancel button while the
 * form's threading rules stay inside this class. The form is created only when the settings'
 * ShowWaitForm() returns true; otherwise every show and close call does nothing. A cancel click
 * cancels tokenSource, which running work can observe. Close may be called from any thread and
 * uses Invoke, or the closeRequested flag when the dialog has no window yet.
 */
using System;
using System.Threading;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using valvivex.isin.logger;

namespace valvivex.isin
{
    [ComVisible(false), Guid("4D9CBCE1-5CBF-400D-A172-556C44E60F7E")]
    public class WaitFormFactory : IDisposable
    {
        private IWin32Window owner { get; set; } = new ParentWin32Window(0);
        private IServerSettings serverSetting { get; set; } = null;
        private WaitFrm waitForm { get; set; } = null;
        /// <summary>
        /// Written by Close on any thread and read in WaitFormShown on the UI thread; volatile
        /// makes the write visible there.
        /// </summary>
        private volatile bool closeRequested;

        public CancellationTokenSource tokenSource { get; set; } = new CancellationTokenSource();

        public WaitFormFactory(IServerSettings serverSettings, IWin32Window winOwner = null)
        {
            this.serverSetting = serverSettings;
            if (winOwner != null)
            {
                this.owner = winOwner;
            }

            // A null serverSettings throws here.
            if(serverSetting.ShowWaitForm())
            {
                this.waitForm = new WaitFrm(serverSettings.WaitFormCaption, serverSettings.WaitFormDetailMessage, serverSettings.AisType);
                this.waitForm.btnCancel.Click += CancelButtonClick;
                this.waitForm.Shown += WaitFormShown;
            }
        }

        private void WaitFormShown(object sender, EventArgs e)
        {
            if (closeRequested)
            {
                CloseForm();
            }
        }

        private void CancelButtonClick(object sender, EventArgs e)
        {
            this.waitForm.btnCancel.Text = "Čekám na přerušení ...";
            this.waitForm.btnCancel.Enabled = false;

            // Only signals the token; the dialog stays open until Close is called.
            this.tokenSource.Cancel();
        }

        public void Dispose()
        {
            waitForm?.Dispose();
            serverSetting = null;
            // After Dispose tokenSource is null, so its Token has to be taken before disposal.
            tokenSource = null;
        }

        public void ShowDialog()
        {
            waitForm?.ShowDialog(owner);
        }

        public void ShowDialogDelay(IAsyncResult asyncResult, int delayInMilisec)
        {
            if (delayInMilisec < 0)
            {
                delayInMilisec = 0;
            }
            
            // The dialog opens only if the operation is still running after the delay: with 500 ms
            // and work finished after 200 ms nothing is shown. ShowDialog blocks this thread until
            // Close ends it.
            if(this.waitForm != null && !asyncResult.AsyncWaitHandle.WaitOne(TimeSpan.FromMilliseconds(delayInMilisec)))
            {
                this.waitForm.ShowDialog(owner);
            }
        }

        public void Close()
        {
            if (waitForm != null)
            {
                closeRequested = true;
                // InvokeRequired is false while no handle exists, so an early call from another
                // thread falls through to the IsHandleCreated check, closes nothing and leaves
                // closeRequested for WaitFormShown.
                if (waitForm.InvokeRequired)
                {
                    // To disable ObjectDisposedException
                    if (!waitForm.IsDisposed)
                    {
                        // http://stackoverflow.com/a/14732597
                        waitForm.Invoke(new Action(CloseForm));
                    }
                }
                else if (waitForm.IsHandleCreated)
                {
                    CloseForm();
                }
            }
        }

        void CloseForm()
        {
            // Unhooked first so a click arriving during closing can no longer cancel the token.
            this.waitForm.btnCancel.Click -= CancelButtonClick;
            waitForm?.Close();
        }
    }
}
