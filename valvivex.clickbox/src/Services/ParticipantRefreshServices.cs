/*
 * Asks the server to refresh the participant list and keeps the caller blocked behind a modal
 * WaitForm while a timer polls the job. ParticipantsRefresh posts to participants-refresh-async
 * and requires a GUID uid and status 401. It then starts OnTick every 3500 ms and shows the form.
 * OnTick reports through the private OnStatusChange, which updates the form text, and OnFinished,
 * which stores the reply, sets Success and calls waitForm.Success. If the job completes and the
 * user XML has downloadXml set to 1, the list is also fetched through ParticipantsService. After
 * the dialog closes, a false Success becomes a UserException.
 */
using System;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using valvivex.clickbox.UI;
using valvivex.clickbox.logger;
using valvivex.clickbox.UI.Forms;
using Tools = valvivex.clickbox.Tools;
using Timer = System.Threading.Timer;
namespace valvivex.clickbox.Services
{
    [ComVisible(false)]
    public class ParticipantRefreshServices : IDisposable
    {
        #region properties
        /// <summary>
        /// Used as both the due time and the period, so the first poll happens 3500 ms after the
        /// timer starts.
        /// </summary>
        const int Delay = 3500;

        private Guid guid { get; set; }

        /// <summary>
        /// Only passed as timer state and reset by Stop; OnTick does not read it.
        /// ParticipantsRefresh replaces it with a new unsignalled event.
        /// </summary>
        private AutoResetEvent AutoEvent { get; set; } = new AutoResetEvent(true);

        /// <summary>
        /// Replaced by the body passed to OnFinished, which can be the poll reply, the downloaded
        /// list or an error document.
        /// </summary>
        public Tools.Xml ResponseXml { get; private set; } = Tools.Xml.Root("result");

        /// <summary>
        /// Stays at -2 until a tick reaches a branch that ends polling; the download step can
        /// overwrite it after completion.
        /// </summary>
        public int ResultCode { get; private set; } = -2;

        /// <summary>
        /// Copied from the finish event's IsFinisded value. A false value after the dialog closes
        /// is reported as cancellation, and a false value while the form is closing stops polling.
        /// </summary>
        private bool Success { get; set; }

        private bool isError { get; set; }
        private bool isTimerRunning { get; set; }

        private int timeoutCounter { get; set; }
        /// <summary>
        /// Counts swallowed tick exceptions. It is never reset, and swallowing continues only while
        /// the value is at most maxException and the timer is running.
        /// </summary>
        private int errorCounter { get; set; }

        const int maxException = 3;

        private Timer timer { get; set; }

        private Tools.Xml xmlUserThread { get; set; }
        private Tools.Xml xmlUser { get; set; }

        private WaitForm waitForm { get; set; }

        #endregion properties

        #region construct/dispose
        public ParticipantRefreshServices(System.Runtime.InteropServices.ComTypes.IStream xmlUser)
            : this(new Tools.Xml(xmlUser)) { }
        public ParticipantRefreshServices(string xmlUser) : this(new Tools.Xml(xmlUser)) { }

        public ParticipantRefreshServices(Tools.Xml xmlUser)
        {
            Logger.Method();
            this.xmlUser = xmlUser;
        }

        public void Dispose()
        {
            timer?.Dispose();
            timer = null;
            waitForm?.Dispose();
            waitForm = null;
            xmlUser = null;
            ResponseXml?.Dispose();
            xmlUser = null;
            Logger.Result();
        }
        #endregion construct/dispose

        #region method
        /// <summary>
        /// Blocks until the wait form closes. Failures before the form is shown are thrown, and
        /// failures during polling arrive through OnFinished and ResultCode.
        /// </summary>
        public void ParticipantsRefresh()
        {
            isError = false;

            // založit požadavek uid v xmlDataResult
            Tools.Xml xmlDataResult; int result;
            try
            {
                result = SendToService.Json("participants-refresh-async", xmlUser, null, out xmlDataResult, RequestMethod.POST);
                // A nonzero result code becomes a WebException that carries the server code in its
                // inner exception.
                if (result != 0) throw new WebException("Nelze založit požadavek na obnovu seznamu.",
                    new Exception($"Chyba serveru {result}."));
            }
            catch (Exception ex)
            {
                throw ex;
            }

            // získat GUID
            try
            { 
                // A missing or non-GUID uid makes the Guid constructor throw, and that error is
                // wrapped with a server message.
                guid = new Guid(xmlDataResult.SelectSingleValue("uid"));
            }
            catch (Exception ex)
            {
                isError = true;
                throw new Exception("Server nevrátil platný identifikátor požadavku.",
                    new Exception(ex.Message));
            }
            // If "status" is missing, it defaults to 499. Any value other than 401, including that
            // default, aborts before polling starts.
            result = (int)xmlDataResult.SelectSingleInt("status", 499);     // nedefinovaný status error, synchronizace
            if (result != 401)
            {
                isError = true;
                throw new Exception("Nepodařilo se založit požadavek na obnovu seznamu.",
                    new Exception($"Chyba serveru {result}."));
            }
            //  timer
            if (timer == null)
            {
                AutoEvent = new AutoResetEvent(false);
                Logger.Info("Timer.Start()");
                xmlUserThread = xmlUser;
                // Polls are sent with this user XML; its 3400 timeout is just below the 3500 ms
                // period.
                xmlUserThread.InsertUpdateChild("timeout", 3400);

                timer = new Timer(OnTick, AutoEvent, ParticipantRefreshServices.Delay, ParticipantRefreshServices.Delay);
                isTimerRunning = true;
            }

            // ABORT
            try
            {
                waitForm = new WaitForm(xmlUser);
                waitForm.FormClosing += OnFormClosing_WaitForm;
                // ShowDialog keeps this thread here until the form closes, while OnTick runs on
                // thread-pool threads.
                waitForm.ShowDialog();
            }
            catch (Exception ex)
            {
                // If the form cannot be shown, the timer is halted before the exception is
                // rethrown.
                Stop();
                isError = true;
                throw ex;
            }


            // isError is only set on paths that have already thrown, so this test comes down to
            // Success.
            if (Success == false && isError == false)
            {
                throw new UserException("Uživatel stornoval požadavek na obnovu seznamu.");
            }
        }

        private void Stop()
        {
            Logger.Method();
            AutoEvent.Reset();
            isTimerRunning = false;
            // Change(Infinite, Infinite) disables the timer without the extra immediate callback
            // that Change(0, 0) would cause.
            timer?.Change(Timeout.Infinite, Timeout.Infinite);
            timer = null;
        }
        #endregion method

        #region handle events
        /// <summary>
        /// Closing the form while Success is false halts polling; ParticipantsRefresh then reports
        /// the cancellation.
        /// </summary>
        private void OnFormClosing_WaitForm(object sender, FormClosingEventArgs e)
        {
            if (Success == false)
            {
                Stop();
            }
        }

        private void OnTick(object state)
        {
            // A tick that arrives after Stop repeats Stop and leaves.
            if (isTimerRunning == false)
            {
                Stop();
                return;
            }

            string url = $"participants-refresh-async?uid={guid}";

            try
            {
                int errorCode;
                using (SendToService requestSender = new SendToService(url, this.xmlUserThread))
                {
                    errorCode = requestSender.SendAsJson(RequestMethod.GET);
                    Tools.Xml responseBody = requestSender.XmlOutput;
                    var output = responseBody.SelectSingleValue("version");

                    // For example, errorCode 500 records 500 and stops the timer here, then misses
                    // the 201 and 200 branches and reaches the final else branch, which changes
                    // ResultCode to 406 and reports 500 to OnFinished.
                    if (errorCode != 0 && errorCode != 408)
                    {
                        isTimerRunning = false;
                        Stop();
                        ResultCode = errorCode;
                    }

                    if (errorCode == 0 && requestSender.StatusCode == HttpStatusCode.Created)
                    {
                        isTimerRunning = false;
                        Stop();
                        ResultCode = 0;
                        // If "downloadXml" is missing, it defaults to 0, so the extra list
                        // download runs only for an explicit 1.
                        int? downloadXml = xmlUser.SelectSingleInt("downloadXml", 0);
                        if (downloadXml == 1)
                        {
                            // zavolat /participants - POST
                            OnStatusChange(new AsyncChangeStatusArgs(400, "Stahuji aktuální seznam účastníků"));
                            // Marks the user XML as a POST request before ParticipantsService uses
                            // it for the download.
                            xmlUser.InsertUpdateChild("requestType", "POST");
                            using (var poster = new ParticipantsService(xmlUser))
                            {
                                errorCode = poster.ParticipantDownload(RequestMethod.POST);
                                ResultCode = errorCode;
                                if (errorCode == 0)
                                {
                                    // On success, the downloaded list replaces the poll reply that
                                    // is passed to OnFinished and ends up in ResponseXml.
                                    requestSender.XmlOutput = new Tools.Xml(poster.ResponseXml);
                                    Logger.ResultAndTrace(
                                        new LoggerParams("res", errorCode));
                                }
                            }

                        }
                        Logger.Result(
                            new LoggerParams("status", "Seznam účastníků je vygenerován.")
                            );
                        OnFinished(new FinishedAsyncEventArgs(0, false, requestSender.XmlOutput));
                        return;
                    }
                    if (errorCode == 0 && requestSender.StatusCode == HttpStatusCode.OK)
                    {
                        timeoutCounter = 0;
                        int status = (int)responseBody.SelectSingleInt("status", 0);
                        // A missing "status" becomes 400. That value is not in the progress cases,
                        // so it goes to the default branch and ends polling as an unknown error.
                        status = (int)responseBody.SelectSingleInt("status", 400);
                        
                        string responseStatus = Localization.GetResource($"ProgressForm.StatusCode.{status}");

                        switch (status)
                        {
                            case 0:     // Není definován
                            // These statuses keep polling and only update the form text.
                            case 401:   // Založen –  čeká na zpracování
                            case 402:   // Běží aktualizace seznamu –  čeká na zpracování
                                OnStatusChange(
                                    new AsyncChangeStatusArgs(status, responseStatus)
                                    );
                                Logger.Result(
                                    new LoggerParams("status", responseStatus));
                                break;
                            // These statuses end polling with a SendFailure WebException, and
                            // ResultCode takes the code that ExceptionWriter derives.
                            case 403:   // Chyba v komunikaci - může to zkusit znovu
                            case 499:   // Nedefinovaný status - chyba synchronizace
                                isTimerRunning = false;
                                Stop();
                                using (ExceptionWriter exw = new ExceptionWriter(new WebException(
                                    responseStatus, 
                                    WebExceptionStatus.SendFailure)))
                                {
                                    ResultCode = exw.ErrorCode;
                                    OnFinished(new FinishedAsyncEventArgs(exw.ErrorCode, true, new Tools.Xml(exw.ToXmlDoc())));
                                }
                                Logger.Result(
                                    new LoggerParams("status", responseStatus));
                                break;
                            default:
                                isTimerRunning = false;
                                Stop();
                                // The exception is built with the status-specific text before
                                // responseStatus is replaced by the generic "999" text, so the
                                // exception and the log carry different descriptions.
                                WebException webException = new WebException(responseStatus, WebExceptionStatus.UnknownError);
                                responseStatus = Localization.GetResource("ProgressForm.StatusCode.999");
                                using (ExceptionWriter exw = new ExceptionWriter(webException))
                                {
                                    ResultCode = exw.ErrorCode;
                                    OnFinished(new FinishedAsyncEventArgs(exw.ErrorCode, true, new Tools.Xml(exw.ToXmlDoc())));
                                }
                                Logger.Result(
                                    new LoggerParams("status", responseStatus));
                                break;
                        }
                        return;
                    }
                    // Ten consecutive 408 replies are tolerated: the counter goes from 0 to 9 and
                    // is reset by any 200 reply.
                    if (errorCode == 408 && timeoutCounter <= 9)
                    {
                        timeoutCounter++;
                    }
                    else    // Error >= 400
                    {
                        // ResultCode becomes 406 on this path, whatever errorCode was; the event
                        // still carries the original errorCode.
                        ResultCode = 406;
                        Stop();
                        OnFinished(new FinishedAsyncEventArgs(errorCode, true, requestSender.XmlOutput));
                        Logger.Result(
                            new LoggerParams("status", "Error >> " + errorCode.ToString())
                            );
                        return;
                    }
                }
            }
            catch when (errorCounter <= ParticipantRefreshServices.maxException && isTimerRunning)
            {
                // The tick is skipped and the next timer callback tries again.
                errorCounter++;
            }
            catch (Exception ex)
            {
                // Reached once more than maxException exceptions have been swallowed, or at once
                // after Stop has cleared the flag.
                Stop();
                Logger.Exception(ex, false);
                using (ExceptionWriter exw = new ExceptionWriter(ex))
                {
                    ResultCode = exw.ErrorCode;
                    OnFinished(new FinishedAsyncEventArgs(exw.ErrorCode, true, new Tools.Xml(exw.ToXmlDoc())));
                }
                return;
            }
        }

        #region bubbling events
        #region OnStatusChange, OnFinished
        
        private void OnStatusChange(AsyncChangeStatusArgs e)
        {
            Logger.Method();
            if (waitForm != null)
            {
                // Only the detail text of an open form changes; without a form the update is
                // dropped.
                waitForm.DetailText = e.Description;
            }
        }

        private void OnFinished(FinishedAsyncEventArgs e)
        {
            Logger.Method();
            // Stop runs again here, so every path that finishes leaves the timer halted before the
            // form is signalled.
            Stop();

            ResponseXml = e.XmlOutput;
            Success = e.IsFinisded;

            // Signals the wait form with the result, which has already been stored in ResponseXml
            // and Success.
            waitForm.Success();
        }

        #endregion
        #endregion

        #endregion handle events
    }
}
