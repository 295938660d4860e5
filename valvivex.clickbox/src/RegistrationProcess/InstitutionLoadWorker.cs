/*
 * Chooses one of two load paths from the argument dictionary and runs it on a background task,
 * reporting through OnSuccess, OnError or OnCancel. An "institutionUID" entry leads to
 * LoadFromCBX, which raises OnSuccess with WorkerDoSuccess.Empty(). Otherwise an "xmlData" entry,
 * given as Xml or string, leads to LoadFromXml, which calls AresCheck on WorkingContainer with an
 * empty string before raising OnSuccess. Both paths set CancellationToken back to None in a
 * finally block.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using valvivex.clickbox.Classes;
using valvivex.clickbox.dto;
using valvivex.clickbox.logger;
using valvivex.clickbox.Services;
using valvivex.clickbox.Tools;
using valvivex.clickbox.UI.Controls;
using valvivex.clickbox.UI.Forms;
using Xml = valvivex.clickbox.Tools.Xml;

namespace valvivex.clickbox.RegistrationProcess
{
    internal class InstitutionLoadWorker : IWorker
    {
        #region Properties
        /// <summary>
        /// Task of the current load, kept so Dispose can release it once it has finished.
        /// </summary>
        private Task t;

        public Control WorkingArea { get; set; }

        public InstitutionContainer WorkingContainer { get; set; }

        /// <summary>
        /// Disposed by Dispose; whether it is set also decides whether WorkingArea is cleared
        /// there.
        /// </summary>
        public Control WorkerControl { get; set; }

        public CancellationToken CancellationToken { get; private set; }

        public CancellationTokenSource CancellationSource { get; set; } = new CancellationTokenSource();
        #endregion Properties

        #region Statics
        #endregion Statics

        #region Ctors
        public InstitutionLoadWorker()
        { }

        private void WorkingContainer_OnEmailGenerated(object sender, EmailGeneratedArgs e)
        {
        }

        private void WorkingContainer_OnAresCompleted(object sender, AresCheckArgs e)
        {
        }
        #endregion Ctors

        #region Dtors
        public void Dispose()
        {
            if (WorkerControl != null)
            {
                WorkerControl.Dispose();
                WorkingArea = null;
            }
            if (WorkingContainer != null)
            {
                WorkingContainer.OnAresCompleted -= WorkingContainer_OnAresCompleted;
                WorkingContainer.OnEmailGenerated -= WorkingContainer_OnEmailGenerated;
            }
            WorkingContainer = null;
            // Task.Dispose throws for a task that has not reached a final state, so a running load
            // is not disposed.
            if (t != null && t.IsCompleted)
            {
                t.Dispose();
            }
            Logger.Result();
        }
        #endregion Dtors

        #region Methods
        #region Control Methods
        public void StartAsync(Dictionary<string,object> args)
        {
            Logger.Method();
            CancellationToken = new CancellationToken();

            try
            {
                string UID = null;
                string Key = null;
                Xml data = null;

                // The UID path takes precedence: when "institutionUID" is present, "xmlData" is
                // never examined, even if no task is started for the UID.
                if (args.TryGetValue("institutionUID", out object argument))
                {
                    UID = argument.ToString();
                    if (args.TryGetValue("institutionKey", out argument))
                    {
                        Key = argument.ToString();
                    }

                    // If this check fails for either value, StartAsync returns without starting a
                    // task or raising any event.
                    if (UID.IsNotNullOrEmpty() && Key.IsNotNullOrEmpty())
                    {
                        // The task is created and started here.
                        t = Task.Run(() => LoadFromCBX(UID, Key), CancellationToken);
                    }
                }
                else if (args.TryGetValue("xmlData", out argument))
                {
                    // Accepts either Xml that has already been parsed or a string, which is
                    // wrapped in a new Xml.
                    if(argument is Xml xmlArgument)
                    {
                        data = xmlArgument;
                    }
                    else if (argument is string strArgument)
                    {
                        data = new Xml(strArgument);
                    }

                    // An empty document starts nothing and raises no event.
                    if (!data.IsEmpty)
                    {
                        t = Task.Run(() => LoadFromXml(data), CancellationToken);
                    }
                }
            }
            catch (TaskCanceledException)
            {
                Logger.Result(new LoggerParams("TaskCanceledException", "true"));
                OnCancel?.Invoke(this, new WorkerDoCancel());
            }
            catch (Exception ex)
            {
                Logger.Exception(ex, false);
                OnError.Invoke(this, new WorkerDoError(ex));
            }
            Logger.Result();
        }

        public void StopAsync()
        {
            Logger.Method();
            if (CancellationToken != CancellationToken.None)
            {
                CancellationToken.ThrowIfCancellationRequested();
            }
            Logger.Result();
        }
        #endregion Control Methods

        #region Help Methods
        private void LoadFromXml(Xml data)
        {
            Logger.Method();

            try
            {
                // AresCheck runs with an empty string before success is reported; if it throws,
                // the failure goes to OnError instead of OnSuccess.
                WorkingContainer.AresCheck("");
                OnSuccess.Invoke(this, WorkerDoSuccess.Empty());
            }
            catch (Exception ex)
            {
                Logger.Exception(ex, false);
                OnError?.Invoke(this, new WorkerDoError(ex));
            }
            finally
            {
                // Setting the token back to None when the load ends makes StopAsync skip its token
                // check.
                CancellationToken = CancellationToken.None;
            }
            Logger.Result();
        }

        private void LoadFromCBX(string uid, string key)
        {
            Logger.Method();

            try
            {
                // Reports success immediately. The uid and key values are only checked for content
                // in StartAsync.
                OnSuccess.Invoke(this, WorkerDoSuccess.Empty());
            }
            catch (Exception ex)
            {
                Logger.Exception(ex, false);
                OnError?.Invoke(this, new WorkerDoError(ex));
            }
            finally
            {
                CancellationToken = CancellationToken.None;
            }
        }
        #endregion Help Methods
        #endregion Methods

        #region Event Handlers
        public event EventHandler<WorkerDoSuccess> OnSuccess;
        public event EventHandler<WorkerDoCancel> OnCancel;
        public event EventHandler<WorkerDoError> OnError;
        #endregion Events
    }
}
