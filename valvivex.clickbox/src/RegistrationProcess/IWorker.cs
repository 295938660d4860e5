using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;

namespace valvivex.clickbox.RegistrationProcess
{
    /// <summary>A step of loading an institution for the registration form, run in the background; it ends with success, error or cancel.</summary>
    internal interface IWorker : IDisposable
    {
        Control WorkingArea { get; set; }
        InstitutionContainer WorkingContainer { get; set; }
        CancellationTokenSource CancellationSource { get; set; }
        void StartAsync(Dictionary<string, object> args);
        void StopAsync();
        event EventHandler<WorkerDoSuccess> OnSuccess;
        event EventHandler<WorkerDoCancel> OnCancel;
        event EventHandler<WorkerDoError> OnError;
    }
}
