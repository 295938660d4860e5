/*
 * Completes immediately and synchronously: StartAsync ignores its arguments and raises OnSuccess
 * with WorkerDoSuccess.Empty() on the caller's thread, and StopAsync only raises OnCancel. The
 * working area, container, token and token source are settable by callers, but nothing in this
 * class reads them.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using valvivex.clickbox.Classes;
using valvivex.clickbox.dto;
using valvivex.clickbox.logger;
using valvivex.clickbox.Tools;
using valvivex.clickbox.UI.Controls;
using valvivex.clickbox.UI.Forms;

namespace valvivex.clickbox.RegistrationProcess
{
    internal class JoinDataWorker : IWorker
    {
        #region Properties
        public Control WorkingArea { get; set; }

        public InstitutionContainer WorkingContainer { get; set; }

        public CancellationToken CancellationToken { get; set; }

        public CancellationTokenSource CancellationSource { get; set; } = new CancellationTokenSource();

        #endregion Properties

        #region Statics
        #endregion Statics

        #region Ctors
        #endregion Ctors

        #region Dtors
        public void Dispose()
        {
        }
        #endregion Dtors

        #region Methods
        #region Control Methods
        public void StartAsync(Dictionary<string,object> args)
        {
            try
            {
                // An exception thrown by an OnSuccess subscriber is caught and passed to OnError,
                // so a failing handler turns the run into an error report.
                OnSuccess?.Invoke(this, WorkerDoSuccess.Empty());
            }
            catch (Exception ex)
            {
                OnError?.Invoke(this, new WorkerDoError(ex));
            }
        }

        public void StopAsync()
        {
            // Raises OnCancel even if StartAsync was never called or has already reported success.
            OnCancel?.Invoke(this, new WorkerDoCancel());
        }
        #endregion Control Methods
        #endregion Methods

        #region Event Handlers
        public event EventHandler<WorkerDoSuccess> OnSuccess;
        public event EventHandler<WorkerDoCancel> OnCancel;
        public event EventHandler<WorkerDoError> OnError;
        #endregion Events
    }
}
