/*
 * Downloads the current properties of an institution from the server on a background thread while
 * a modal wait dialog is shown, and reports the outcome through OnSuccess, OnError or OnCancel.
 * StartAsync queues InstitutionGetProperty. That method checks the two Xml arguments, builds the
 * dialog, starts a nested task around InstitutionServices.GetInstitutionProperties and then blocks
 * in ShowDialog. StopAsync, the dialog's cancel button and the service all share one
 * CancellationSource, so any of them can end the request. Apart from a failure while the task is
 * being queued, the events are raised on thread-pool threads, not on the thread that called
 * StartAsync.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using valvivex.clickbox.dto;
using valvivex.clickbox.logger;
using valvivex.clickbox.Services;
using valvivex.clickbox.Tools;
using valvivex.clickbox.UI.Forms;

namespace valvivex.clickbox.RegistrationProcess
{
    internal class InstitutionGetPropertyWorker : IWorker
    {
        #region Properties

        public Control WorkingArea { get; set; }

        public InstitutionContainer WorkingContainer { get; set; }

        /// <summary>
        /// Outer task queued by StartAsync; it is kept so Dispose can release it once it has
        /// finished.
        /// </summary>
        private Task _task;
        #endregion Properties

        #region Statics
        #endregion Statics

        #region Ctors
        #endregion Ctors

        #region Dtors

        public void Dispose()
        {
            CancellationSource.Dispose();
            // Task.Dispose throws for a task that has not reached a final state, so a task that is
            // still running is left alone.
            if (_task != null && _task.IsCompleted) _task.Dispose();
            WorkingArea = null;
            WorkingContainer = null;
        }
        #endregion Dtors

        #region Methods
        #region Control Methods
        public void StartAsync(Dictionary<string,object> args)
        {
            Logger.Method();

            try
            {
                // The token only stops the delegate from starting if cancellation was requested
                // before it began; after that, cancellation is observed through the shared source
                // inside InstitutionGetProperty.
                _task = Task.Run(() => InstitutionGetProperty(args), CancellationSource.Token);
            }
            catch (TaskCanceledException)
            {
                Logger.Result(new LoggerParams("TaskCanceledException", "true"));
                OnCancel?.Invoke(this, new WorkerDoCancel());
            }
            catch (Exception ex)
            {
                Logger.Exception(ex, false);
                using (ExceptionWriter ew = new ExceptionWriter(ex))
                {
                    OnError?.Invoke(this, new WorkerDoError(ex, ew.ErrorCode));
                }
            }
            Logger.Result();
        }

        public void StopAsync()
        {
            Logger.Method();
            // Checking first skips a second Cancel call when StopAsync or the dialog has already
            // cancelled the shared source.
            if (!CancellationSource.IsCancellationRequested)
            {
                CancellationSource?.Cancel();
            }
            Logger.Result();
        }
        #endregion Control Methods

        #region Help Methods
        private void InstitutionGetProperty(Dictionary<string, object> args)
        {
            Logger.Method();

            try
            {
                // The "userData" entry must be an Xml and becomes the second InstitutionServices
                // constructor argument; the "confData" entry below becomes the first.
                if (args.TryGetValue("userData", out object argument) && argument is Xml xmlData)
                {
                    if (args.TryGetValue("confData",out argument) && argument is Xml xmlUser)
                    {
                        WaitForm waitForm = new WaitForm();
                        waitForm.TitleText = "Probíhá komunikace se serverem VALVIVEX CLICKBOX.";
                        waitForm.DetailText = "Stahuji aktuální data pro komunikační účet ...";
                        waitForm.OdhadVisible = false;
                        bool cancelledByDialog = false;
                        // The lambda records that the dialog itself cancelled, so the continuation
                        // below neither ends the dialog again nor raises a second OnCancel.
                        // WaitForm_CancelClick then cancels the source and raises OnCancel at
                        // once.
                        waitForm.CancelClick += (sender, e) => cancelledByDialog = true;
                        waitForm.CancelClick += new EventHandler<EventArgs>(WaitForm_CancelClick);

                        Task.Run(() =>
                        {
                            using (InstitutionServices service = new InstitutionServices(xmlUser, xmlData))
                            {
                                // Sharing the source lets StopAsync or the dialog's cancel button
                                // reach the request that is running.
                                service.CancellationSource = CancellationSource;
                                int success = service.GetInstitutionProperties();

                                // A cancellation requested while the request ran discards its
                                // result. The nested task was started without a token, so this
                                // exception faults the task and is handled by the OnlyOnFaulted
                                // continuation.
                                if (CancellationSource.IsCancellationRequested)
                                {
                                    throw new OperationCanceledException();
                                }

                                // A return value of 0 means success. Any other value is reported
                                // as a WebException together with the service's ErrorCode and
                                // ResponseXml.
                                if (success == 0)
                                {
                                    waitForm.Success();
                                    OnSuccess?.Invoke(this, new WorkerDoSuccess(service.ResponseXml));
                                    return;
                                }
                                else
                                {
                                    WebException ex = new WebException($"Při pokusu o stažení informací o schránce došlo k chybě č. {service.ErrorCode}.");

                                    Logger.Exception(ex, false);
                                    waitForm.Success();
                                    OnError?.Invoke(this, new WorkerDoError(ex, service.ResponseXml, service.ErrorCode));
                                    Logger.Result();
                                }
                            }
                        }).ContinueWith(t =>
                        {
                            // The continuation runs only for a faulted task, so t.Exception is
                            // set; GetBaseException unwraps the AggregateException to the
                            // exception thrown in the task.
                            Exception failure = t.Exception.GetBaseException();
                            if (failure is OperationCanceledException)
                            {
                                // When the cancel button caused this, WaitForm_CancelClick has
                                // already raised OnCancel. When StopAsync caused it, the dialog is
                                // ended and OnCancel is raised here.
                                if (!cancelledByDialog)
                                {
                                    waitForm.Success();
                                    OnCancel?.Invoke(this, new WorkerDoCancel());
                                }
                                return;
                            }
                            Logger.Exception(failure, false);
                            if (!cancelledByDialog)
                            {
                                waitForm.Success();
                            }
                            // ExceptionWriter supplies the error code that goes with the
                            // unexpected failure in OnError.
                            using (ExceptionWriter ew = new ExceptionWriter(failure))
                            {
                                OnError?.Invoke(this, new WorkerDoError(failure, ew.ErrorCode));
                            }
                        }, TaskContinuationOptions.OnlyOnFaulted);
                        
                        // Blocks this worker thread until the dialog closes; the nested task and
                        // its continuation run meanwhile and raise the events.
                        waitForm.ShowDialog();
                    }
                    else
                    {
                        // A missing or non-Xml "confData" entry is reported through OnError, and
                        // no dialog is shown.
                        ArgumentException ex = new ArgumentException("Pro stažení informací o schránce je konfigurační soubor povinný.");

                        Logger.Exception(ex, false);
                        OnError?.Invoke(this, new WorkerDoError(ex));
                    }
                }
                else
                {
                    // A missing or non-Xml "userData" entry is reported the same way, before
                    // "confData" is checked.
                    ArgumentException ex = new ArgumentException("Pro stažení informací o schránce je identifikace schránky povinná.");

                    Logger.Exception(ex, false);
                    OnError?.Invoke(this, new WorkerDoError(ex));
                }
            }
            catch (OperationCanceledException)
            {
                // Only exceptions from the synchronous code above reach these handlers. Failures
                // inside the nested task go to its continuation, because that task is not awaited.
                OnCancel?.Invoke(this, new WorkerDoCancel());
            }
            catch (Exception ex)
            {
                Logger.Exception(ex, false);
                using (ExceptionWriter ew = new ExceptionWriter(ex))
                {
                    OnError?.Invoke(this, new WorkerDoError(ex, ew.ErrorCode));
                }
            }
            Logger.Result();
        }
        #endregion Help Methods
        #endregion Methods

        #region Event Handlers
        public event EventHandler<WorkerDoSuccess> OnSuccess;
        public event EventHandler<WorkerDoCancel> OnCancel;
        public event EventHandler<WorkerDoError> OnError;
        #endregion Events

        #region Cancel Token
        /// <summary>
        /// A CancellationTokenSource cannot be reset. Once it is cancelled, later runs through this
        /// instance start already cancelled unless the property is replaced.
        /// </summary>
        public CancellationTokenSource CancellationSource { get; set; } = new CancellationTokenSource();
        private void WaitForm_CancelClick(object sender, EventArgs e)
        {
            CancellationSource.Cancel();
            OnCancel?.Invoke(this, new WorkerDoCancel());
        }
        #endregion Cancel Token
    }
}
