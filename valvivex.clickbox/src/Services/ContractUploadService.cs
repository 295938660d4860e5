/*
 * Sends a contract upload request and then polls its status on a thread-pool timer until the
 * server reports completion or a terminal error. SendToNcc posts the user and data XML through
 * SendToService.PutContractUploadAsync and reads the returned uid. It then starts a timer whose
 * callback, GetStatusTick, sends a GET for that uid every 3500 ms. Intermediate statuses are
 * raised through OnStatusChange, and outcomes that end polling are raised through OnFinished after
 * Stop. The isTimerRunning flag is shared between the calling thread and the timer callback, and
 * each tick checks it first, so callbacks that arrive after Stop do nothing.
 */
using System;
using System.Net;
using System.Threading;

using valvivex.clickbox.logger;

using Tools = valvivex.clickbox.Tools;
namespace valvivex.clickbox.Services
{
    internal class ContractUploadService : IDisposable
    {
        #region variable
        #region Events

        /// <summary>
        /// Raised from the timer callback, which runs on a thread-pool thread, for the in-progress
        /// statuses 0, 100, 101 and 102.
        /// </summary>
        public event EventHandler<AsyncChangeStatusArgs> OnStatusChange;

        /// <summary>
        /// Raised with error code 0, error flag false and no body when the server answers 201;
        /// raised with an error code and flag true on every failure path.
        /// </summary>
        public event EventHandler<FinishedAsyncEventArgs> OnFinished;
        #endregion

        #region properties
        /// <summary>
        /// Taken from the "uid" value of the first response and appended to every poll URL.
        /// </summary>
        private string uploadUid { get; set; }
        /// <summary>
        /// Read from the first response with a default of 100 and only logged; each tick reads the
        /// current status again.
        /// </summary>
        private int uploadStatus { get; set; }

        /// <summary>
        /// Set to xmlUser when the timer starts; every poll request is built from it, including the
        /// timeout child added at that point.
        /// </summary>
        private Tools.Xml xmlUserThread { get; set; }
        private Tools.Xml xmlUser { get; set; }

        private Tools.Xml xmlData { get; set; }
        /// <summary>
        /// Null until the first successful send; the null check in SendToNcc keeps a repeated call
        /// from starting a second timer.
        /// </summary>
        private Timer timer { get; set; }

        private bool isTimerRunning { get; set; }
        /// <summary>
        /// Counts consecutive 408 replies and is reset by every 200 reply. Starting at 0, ten 408s
        /// in a row raise it to 10, and the eleventh ends polling with code 408.
        /// </summary>
        private int timeoutCounter { get; set; }
        #endregion
        #endregion variable

        #region construct/dispose
        public ContractUploadService(Tools.Xml xmlUser, Tools.Xml xmlData)
        {
            this.xmlUser = xmlUser;
            this.xmlData = xmlData;
        }
        /// <summary>
        /// Stops polling if it is active and then disposes both XML objects that were passed to the
        /// constructor, so callers must not use them afterwards.
        /// </summary>
        public void Dispose()
        {
            if (isTimerRunning)
            {
                Stop();
            }
            xmlUser?.Dispose();
            xmlData?.Dispose();
        }
        #endregion construct/dispose

        /// <summary>
        /// Success is not reported here; it arrives later through OnFinished from the timer.
        /// Failures of the first request are reported the same way rather than thrown.
        /// </summary>
        internal void SendToNcc()
        {
            Logger.Method();
            // Creates the document in the input channel.
            try
            {
                int result; string respText;
                // A nonzero result is an error code, and respText holds the raw reply in either
                // case.
                result = SendToService.PutContractUploadAsync(xmlUser.ToString(), xmlData.ToString(), out respText);

                if (result != 0)
                {
                    Logger.Warning("PutContractUpload.Failed",
                        new LoggerParams("res", result.ToString()),
                        new LoggerParams("output", respText));
                    // The failure ends the process here and no timer is started, so no status
                    // events follow.
                    OnFinished?.Invoke(this, new FinishedAsyncEventArgs(result, true, new Tools.Xml(respText)));
                    return;
                }
                else
                {
                    Tools.Xml responseBody = new Tools.Xml(respText);
                    uploadUid = responseBody.SelectSingleValue("uid");
                    // If "status" is missing, the value 100 is used.
                    uploadStatus = (int)responseBody.SelectSingleInt("status", 100);

                    Logger.Params(
                        new LoggerParams("UploadUid", uploadUid), 
                        new LoggerParams("UploadStatus", uploadStatus.ToString()));

                    // timer
                    if (timer == null)
                    {
                        // The event is only passed as timer state; GetStatusTick never reads its
                        // argument.
                        AutoResetEvent AutoEvent = new AutoResetEvent(false);
                        Logger.Info("Timer.Start()");
                        xmlUserThread = xmlUser;
                        // The "timeout" child is written into the user XML that each poll is sent
                        // with; its value of 3400 is just below the 3500 ms timer period.
                        xmlUserThread.InsertUpdateChild("timeout", 3400);

                        // The first poll runs after 100 ms and later polls run every 3500 ms.
                        timer = new Timer(GetStatusTick, AutoEvent, 100, 3500);
                        isTimerRunning = true;
                    }
                }
            }
            catch (Exception exception)
            {
                Logger.Exception(exception, false);
                // ExceptionWriter turns the exception into an error code and an XML error document
                // for OnFinished; nothing is rethrown to the caller.
                using (ExceptionWriter exw = new ExceptionWriter(exception))
                {
                    OnFinished?.Invoke(this, new FinishedAsyncEventArgs(exw.ErrorCode, true, new Tools.Xml(exw.ToXmlDoc())));
                }
            }
            Logger.Result();
        }

        /// <summary>
        /// The order of the checks decides the outcome: 201 means done, 200 means read the status
        /// value, a 408 is retried a limited number of times, and anything else ends polling.
        /// </summary>
        private void GetStatusTick(object stateInfo)
        {
            // Ticks that were already queued, or the single callback that Stop's Change(0, 0)
            // triggers, exit here.
            if (isTimerRunning == false)
            {
                return;
            }
            Logger.Method();

            string url = "contract-upload-async?uid=" + uploadUid;

            try
            {
                int errorCode;
                using (SendToService requestSender = new SendToService(url, this.xmlUserThread))
                {
                    // errorCode 0 only means the request went through; the HTTP status code then
                    // tells completion (201) apart from progress (200).
                    errorCode = requestSender.SendAsJson(RequestMethod.GET);
                    Tools.Xml responseBody = requestSender.XmlOutput;

                    Logger.Info("LastStatusCode = " + (int)requestSender.StatusCode);

                    if (errorCode == 0 && requestSender.StatusCode == HttpStatusCode.Created)
                    {
                        #region dokončeno
                        // Stop runs before OnFinished, so a handler that starts new work does not
                        // race another tick from this timer.
                        Stop();
                        OnFinished?.Invoke(this, new FinishedAsyncEventArgs(0, false, null));
                        Logger.Result(
                            new LoggerParams("status", "Smlouva byla uložena.")
                            );
                        return;
                        #endregion dokončeno
                    }

                    if (errorCode == 0 && requestSender.StatusCode == HttpStatusCode.OK)
                    {
                        #region status
                        timeoutCounter = 0;
                        // The first read uses a default of 0 and is only logged; the switch uses
                        // the second read, which defaults to 100. A reply without "status"
                        // therefore logs 0 but is treated as 100, which means still in progress.
                        int status = (int)responseBody.SelectSingleInt("status", 0);
                        string responseStatus = "";

                        Logger.Info("GET contract-upload-async Status " + status.ToString());

                        status = (int)responseBody.SelectSingleInt("status", 100);
                        // The key is built from the number, for example
                        // "ProgressForm.StatusCode.101".
                        responseStatus = Localization.GetResource($"ProgressForm.StatusCode.{status}");

                        switch (status)
                        {
                            case 0:     // Není definován
                            case 100:   // Zaevidován
                            case 101:   // Zpracováván
                            case 102:   // Probíhá odeslání
                                // Polling continues; only the handler sees the progress.
                                OnStatusChange?.Invoke(this, new AsyncChangeStatusArgs(status, responseStatus));
                                Logger.Result(
                                    new LoggerParams("status", responseStatus));
                                break;
                            case 103:   // Nelze doručit - pozastaveno
                                Stop();
                                using (ExceptionWriter exw = new ExceptionWriter(new WebException(
                                        Localization.GetResource("ProgressForm.StatusCode.103.About"), 
                                        new Exception(responseStatus))))
                                {
                                    // Status 103 ends polling and is reported as code 404, with
                                    // the localized status text as the inner exception.
                                    OnFinished?.Invoke(this, new FinishedAsyncEventArgs(404, true, new Tools.Xml(exw.ToXmlDoc())));
                                }
                                Logger.Result(
                                    new LoggerParams("status", responseStatus));
                                break;
                            case 199:   // Nelze doručit - nenávratná chyba
                                Stop();
                                using (ExceptionWriter exw = new ExceptionWriter(new WebException(Localization.GetResource("ProgressForm.StatusCode.199.About"),
                                    new Exception(responseStatus))))
                                {
                                    // Status 199 ends polling and is reported as code 500.
                                    OnFinished?.Invoke(this, new FinishedAsyncEventArgs(500, true, new Tools.Xml(exw.ToXmlDoc())));
                                }
                                Logger.Result(
                                    new LoggerParams("status", responseStatus));
                                break;
                            default:
                                Stop();
                                // Any status not listed above is reported as code 500, and its
                                // description is replaced by the generic "999" text.
                                responseStatus = Localization.GetResource("ProgressForm.StatusCode.999");
                                using (ExceptionWriter exw = new ExceptionWriter(new ArgumentOutOfRangeException(
                                        Localization.GetResource("ProgressForm.StatusCode.199.About"),
                                        new Exception(responseStatus))))
                                {
                                    OnFinished?.Invoke(this, new FinishedAsyncEventArgs(500, true, new Tools.Xml(exw.ToXmlDoc())));
                                }
                                Logger.Result(
                                    new LoggerParams("status", responseStatus));
                                break;
                        }
                        return;
                        #endregion status
                    }

                    // Counting starts at 0, so up to ten consecutive 408 replies are tolerated.
                    if (errorCode == 408 && timeoutCounter <= 9)
                    {
                        timeoutCounter++;
                    }
                    else    // Error >= 400
                    {
                        // Every other combination ends here, including errorCode 0 with an HTTP
                        // status other than 200 or 201, which is reported with code 0 and the
                        // error flag set.
                        Stop();
                        OnFinished?.Invoke(this, new FinishedAsyncEventArgs(errorCode, true, responseBody));
                        Logger.Result(
                            new LoggerParams("status", "Error >> " + errorCode.ToString())
                            );
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception during a tick ends polling and is reported through OnFinished.
                Stop();
                Logger.Exception(ex, false);
                using (ExceptionWriter exw = new ExceptionWriter(ex))
                {
                    OnFinished?.Invoke(this, new FinishedAsyncEventArgs(exw.ErrorCode, true, new Tools.Xml(exw.ToXmlDoc())));
                }
            }

            Logger.Result();

        }

        internal void Stop()
        {
            Logger.Method();

            // The flag is cleared before the timer changes. Change(0, 0) makes one immediate
            // callback with no period, and that callback returns at the flag check. Clearing timer
            // lets a later SendToNcc start a new one.
            isTimerRunning = false;
            timer?.Change(0, 0);
            timer = null;
        }
    }
}
