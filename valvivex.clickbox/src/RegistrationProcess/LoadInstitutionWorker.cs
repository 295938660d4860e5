/*
 * Finishes at once on the caller's thread: StartAsync raises OnSuccess with
 * WorkerDoSuccess.Empty() regardless of the arguments, and StopAsync raises OnCancel. None of the
 * properties are read inside the class.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using valvivex.clickbox.logger;
using valvivex.clickbox.Tools;

namespace valvivex.clickbox.RegistrationProcess
{
    internal class LoadInstitutionWorker : IWorker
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
                // If a subscriber to OnSuccess throws, the exception is caught and reported
                // through OnError.
                OnSuccess?.Invoke(this, WorkerDoSuccess.Empty());
            }
            catch (Exception ex)
            {
                OnError?.Invoke(this, new WorkerDoError(ex));
            }
        }

        public void StopAsync()
        {
            // No work is running to stop; this only notifies OnCancel subscribers, whatever state
            // the worker is in.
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
