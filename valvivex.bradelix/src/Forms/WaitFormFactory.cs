/*
 * Wraps an optional modal wait dialog shown while a server call is running. The constructor builds
 * the dialog only when the configuration enables it, and wires its cancel button to tokenSource,
 * which callers can watch for cancellation. ShowDialogDelay waits a grace period on an async
 * result and shows the dialog only if the operation is still running. Close sets a volatile flag
 * that blocks any later show, then posts the form's close through BeginInvoke. ShowDialog blocks
 * its caller until the form closes, so the close has to run on the thread that owns the form.
 */
using valvivex.bradelix.forms;
using valvivex.bradelix.Interfaces;
using valvivex.bradelix.logger;
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace valvivex.bradelix.Forms
{
    [Guid("4D9CBCE1-5CBF-400D-A172-556C44E60F7E")]
    [ComVisible(false)]
    public class WaitFormFactory : IDisposable
    {
        IWin32Window owner { get; set; } = new ParentWin32Window(0);
        IContractConfig contractConfig { get; set; }
        WaitFrm waitForm { get; set; }
        public CancellationTokenSource tokenSource { get; set; } = new System.Threading.CancellationTokenSource();
        /// <summary>
        /// When true, ShowDialogSafe always passes the owner, and the Win32Exception filters in
        /// ShowDialogDelay no longer match, so such exceptions propagate to the caller.
        /// </summary>
        internal static bool SkipOwnerHandleFallback { get; set; } = false;

        /// <summary>
        /// Volatile so that a value written by Close on one thread is seen by the checks in
        /// ShowDialogSafe and ShowDialogDelay running on another.
        /// </summary>
        private volatile bool _closeRequested = false;

        /// <summary>
        /// Signals that <see cref="Close"/> has requested closure. Once true, every subsequent
        /// <see cref="ShowDialog()"/> / <see cref="ShowDialogDelay"/> call returns early.
        /// </summary>
        private bool closeRequested
        {
            get => _closeRequested;
            set => _closeRequested = value;
        }

        public WaitFormFactory(IContractConfig config)
        {
            try
            {
                contractConfig = config;
                // A missing config or WaitForm section gives owner handle 0.
                owner = new ParentWin32Window(config?.WaitForm?.DialogOwner ?? 0);

                // Comparing with true also treats a null config as "no dialog". With waitForm left
                // null, every other method does nothing.
                if (config?.WaitForm?.Show == true)
                {
                    waitForm = new WaitFrm("Kmenové registry MZČR", "Probíhá komunikace se serverem ...", ComStarterCore.ServerCoreService?.AisType, config.WaitForm.CancelButton);

                    if (waitForm != null && !waitForm.IsDisposed)
                    {
                        waitForm.btnCancel.Click += CancelButtonClick;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);

                // A failed setup degrades to running without a dialog rather than failing the
                // whole factory.
                waitForm = null;
            }
        }

        public void Dispose()
        {
            waitForm?.Dispose();
            waitForm = null;
            contractConfig = null;
            tokenSource = null;
        }

        public void ShowDialog()
        {
            ShowDialogSafe();
        }

        private void ShowDialogSafe()
        {
            if (waitForm == null)
            {
                return;
            }

            // ShowDialog on a form that is already visible throws InvalidOperationException, so a
            // visible form is skipped along with closed or finished ones.
            if (closeRequested || waitForm.IsDisposed || waitForm.Disposing || waitForm.IsFinished || waitForm.Visible)
            {
                return;
            }

            // If the owner window reports itself as invalid, the dialog is shown with no owner
            // instead.
            if (!SkipOwnerHandleFallback && owner is ParentWin32Window parent && !parent.IsValid)
            {
                waitForm.ShowDialog();
                return;
            }

            waitForm.ShowDialog(owner);
        }

        /// <summary>
        /// Polls the given async result for at most <paramref name="delayInMilisec"/>
        /// milliseconds. If the operation completes within that window, no dialog is
        /// shown. Otherwise the wait dialog is shown and refreshed unless
        /// <see cref="closeRequested"/> is set.
        /// </summary>
        public void ShowDialogDelay(IAsyncResult asyncResult, int delayInMilisec)
        {
            // A negative TimeSpan other than -1 ms makes WaitOne throw, and -1 ms would wait
            // forever. Clamping turns, for example, -5 into an immediate poll.
            if (delayInMilisec < 0)
            {
                delayInMilisec = 0;
            }

            DateTime started = DateTime.Now;

            // With a 500 ms delay and an operation that finishes at 200 ms, this returns true and
            // no dialog is shown.
            bool completed = asyncResult.AsyncWaitHandle.WaitOne(TimeSpan.FromMilliseconds(delayInMilisec));

            TimeSpan waited = DateTime.Now - started;

            bool shouldShow = waitForm != null
                && !closeRequested
                && waitForm?.IsDisposed == false
                && waitForm?.Disposing == false
                && waitForm?.IsFinished == false;

            try
            {
                if (waitForm != null && shouldShow && !closeRequested && !completed)
                {
                    try
                    {
                        ShowDialogSafe();
                    }
                    catch (System.ComponentModel.Win32Exception ex) when (!SkipOwnerHandleFallback)
                    {
                        // Showing with the owner failed, so the show is retried without an owner,
                        // but only if the form is still hidden and no close has been requested
                        // meanwhile.
                        logger.Logger.Exception(ex);

                        if (waitForm != null && !waitForm.IsDisposed && !waitForm.Visible && !closeRequested)
                        {
                            waitForm.ShowDialog();
                        }
                    }

                    waitForm?.Refresh();
                }
            }
            catch (System.ComponentModel.Win32Exception ex) when (!SkipOwnerHandleFallback)
            {
                logger.Logger.Exception(ex);
            }
            catch (System.InvalidOperationException ex)
            {
                logger.Logger.Exception(ex);
            }
        }

        public void Close()
        {
            // Set first, so a show arriving after this point returns early even when the form does
            // not exist yet or its close is still queued.
            closeRequested = true;

            if (waitForm != null && !waitForm.IsDisposed)
            {
                waitForm.CloseRequested = true;
            }

            if (waitForm == null || waitForm.IsDisposed)
            {
                return;
            }

            // BeginInvoke needs a window handle. Without one, the flags alone keep the form from
            // being shown later.
            if (waitForm.IsHandleCreated)
            {
                waitForm.BeginInvoke(new Action(() =>
                {
                    if (waitForm != null)
                    {
                        // The handler is detached before closing so that no late click can reach
                        // the token.
                        waitForm.btnCancel.Click -= CancelButtonClick;
                    }
                    waitForm?.Close();
                }));
            }
        }

        public void SetMessage(string text)
        {
            waitForm?.SetMessage(text);
        }

        private void CancelButtonClick(object sender, EventArgs e)
        {
            if (waitForm != null)
            {
                // The button is disabled before cancelling, so a second click cannot trigger
                // another cancel.
                waitForm.btnCancel.Text = "Čekám na přerušení ...";
                waitForm.btnCancel.Enabled = false;
                tokenSource.Cancel();
            }
        }


    }

}
