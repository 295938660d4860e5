/*
 * Starts a job on a named service and polls it until it finishes. SendToClickbox sends the user
 * and data XML with the caller's request method and stores the returned uid. It then starts a
 * timer whose callback, GetStatusTick, sends "serviceName?uid=…" as a GET every 3500 ms. Progress
 * is raised through OnStatusChange, and completion or failure through OnFinished, with Stop
 * halting the timer on each outcome that ends polling. Unlike the contract upload polling,
 * exceptions in a tick are swallowed a few times before polling ends.
 */
using System;
using System.Net;
using System.Threading;
using System.Runtime.InteropServices;

using valvivex.clickbox.logger;

using Tools = valvivex.clickbox.Tools;
namespace valvivex.clickbox.Services
{
    [ComVisible(false)]
    internal class InstitutionAsyncService : IDisposable
    {
        #region variable

        #region Events

        public event EventHandler<AsyncChangeStatusArgs> OnStatusChange;

        public event EventHandler<FinishedAsyncEventArgs> OnFinished;
        #endregion

        #region properties

        /// <summary>
        /// Used by the catch filters together with errorCounter. Exceptions are swallowed while the
        /// counter is 0 to 3, so four are ignored and the fifth ends polling. errorCounter is never
        /// reset, so the count runs across the whole polling session.
        /// </summary>
        private const int maxException = 3;

        /// <summary>
        /// Names both the endpoint of the first request and the path that is polled.
        /// </summary>
        private string serviceName { get; set; }
        private int errorCounter { get; set; }

        private string uploadUid { get; set; }
        private int uploadStatus { get; set; }

        private Tools.Xml xmlUserThread { get; set; }

        private Tools.Xml xmlUser { get; set; }

        private Tools.Xml xmlData { get; set; }
        private Timer timer { get; set; }

        private bool isTimerRunning { get; set; }
        private int timeoutCounter { get; set; }
        #endregion
        #endregion variable

        #region construct/dispose
        public InstitutionAsyncService(string serviceName, Tools.Xml xmlUser, Tools.Xml xmlData)
        {
            this.serviceName = serviceName;
            this.xmlUser = xmlUser;
            this.xmlData = xmlData;
        }
        /// <summary>
        /// Stops an active timer and only drops the XML references; unlike ContractUploadService,
        /// it does not dispose them.
        /// </summary>
        public void Dispose()
        {
            if (isTimerRunning)
            {
                Stop();
            }
            xmlUser = null;
            xmlData = null;
            xmlUserThread = null;
        }
        #endregion construct/dispose

        private void Stop()
        {
            Logger.Method();
            isTimerRunning = false;
            // Change(0, 0) causes one immediate callback, which returns at the isTimerRunning
            // check because the flag was cleared on the line above.
            timer?.Change(0, 0);
            timer = null;
        }

        /// <summary>
        /// There is no try/catch, so exceptions from SendToService or from parsing the reply reach
        /// the caller. A nonzero result code is reported through OnFinished instead.
        /// </summary>
        internal void SendToClickbox(RequestMethod requestMethod)
        {
            Logger.Method();
            // Creates the document in the input channel.
            xmlUser.InsertChild("countrycode", "1");
            int result; string xmlOut;
            result = SendToService.Json(serviceName, xmlUser.ToString(), xmlData.ToString(), out xmlOut, requestMethod);

            if (result != 0)
            {
                Logger.Warning(serviceName + ".Failed", 
                    new LoggerParams("res", result.ToString()),
                    new LoggerParams("output", xmlOut));
                // No timer is started on failure, so OnFinished is the only event.
                OnFinished?.Invoke(this, new FinishedAsyncEventArgs(result, true, new Tools.Xml(xmlOut)));
                return;
            }
            else
            {
                Tools.Xml responseBody = new Tools.Xml(xmlOut);
                uploadUid = responseBody.SelectSingleValue("uid");
                // If "status" is missing, the value 100 is used; this value is only logged.
                uploadStatus = (int)responseBody.SelectSingleInt("status", 100);
                Logger.Params(new LoggerParams("UploadUid", uploadUid), new LoggerParams("UploadStatus", uploadStatus.ToString()));

                // timer
                if (timer == null)
                {
                    AutoResetEvent AutoEvent = new AutoResetEvent(false);
                    Logger.Info("Timer.Start()");
                    xmlUserThread = xmlUser;
                    // The 3400 timeout goes into the user XML that polls are sent with, just under
                    // the 3500 ms period.
                    xmlUserThread.InsertUpdateChild("timeout", 3400);

                    // The first poll runs after 100 ms, then every 3500 ms.
                    timer = new Timer(GetStatusTick, AutoEvent, 100, 3500);
                    isTimerRunning = true;
                }
            }
            Logger.Result();
        }


        private void GetStatusTick(object stateInfo)
        {
            if (isTimerRunning == false)
            {
                return;
            }
            Logger.Method();

            // The same serviceName is used for polling, with the stored uid as the query
            // parameter.
            string url = serviceName + "?uid=" + uploadUid;
            try
            {
                int errorCode;
                using (SendToService requestSender = new SendToService(url, this.xmlUserThread))
                {
                    errorCode = requestSender.SendAsJson(RequestMethod.GET);
                    Tools.Xml responseBody = requestSender.XmlOutput;

                    if (errorCode == 0 && requestSender.StatusCode == HttpStatusCode.Created)
                    {
                        #region dokončeno
                        // The flag is cleared before OnFinished so that a tick arriving meanwhile
                        // exits. Here the final reply body is passed to the handler, unlike the
                        // contract upload case.
                        isTimerRunning = false;
                        OnFinished?.Invoke(this, new FinishedAsyncEventArgs(0, false, requestSender.XmlOutput));
                        Logger.Result(
                            new LoggerParams("status", "Instituce byla založena/aktualizována.")
                            );
                        Stop();
                        return;
                        #endregion dokončeno
                    }

                    if (errorCode == 0 && requestSender.StatusCode == HttpStatusCode.OK)
                    {
                        #region status
                        // Any 200 reply breaks a run of 408 replies.
                        timeoutCounter = 0;
                        int status = (int)responseBody.SelectSingleInt("status", 0);
                        // The status read with a default of 0 is overwritten, so a reply without
                        // "status" is handled as 200, which means in progress.
                        status = (int)responseBody.SelectSingleInt("status", 200);
                        string responseStatus = Localization.GetResource($"ProgressForm.StatusCode.{status}");

                        switch (status)
                        {
                            // These statuses keep the timer running and only report progress.
                            case 0:     // Není definován
                            case 200:   // Založen – nezahájeno zpracování
                            case 201:   // Probíhá zpracování
                            case 202:   // Probíhá ověření akreditace
                            case 301:   // Probíhají přenosy
                            case 302:   // Probíhají přenosy
                                OnStatusChange?.Invoke(this, new AsyncChangeStatusArgs(status, responseStatus));
                                Logger.Result(
                                    new LoggerParams("status", responseStatus));
                                break;
                            // These statuses end polling. ExceptionWriter derives the reported
                            // code from a WebException with SendFailure.
                            case 203:   // Nezdařilo se ověřit akreditaci
                            case 299:   // Chyba ve zpracování - nenávratná chyba
                            case 303:   // Chyba přenosu
                            case 399:   // Nedefinovaný status - nenávratná chyba
                                isTimerRunning = false;
                                Stop();
                                using (ExceptionWriter exw = new ExceptionWriter(new WebException(responseStatus, WebExceptionStatus.SendFailure)))
                                {
                                    OnFinished?.Invoke(this, new FinishedAsyncEventArgs(exw.ErrorCode, true, new Tools.Xml(exw.ToXmlDoc())));
                                }
                                Logger.Result(
                                    new LoggerParams("status", responseStatus));
                                break;
                            default:
                                isTimerRunning = false;
                                Stop();
                                // An unlisted status is reported as UnknownError, with the generic
                                // "999" text in place of its own description.
                                responseStatus = Localization.GetResource("ProgressForm.StatusCode.999");
                                WebException webException = new WebException(responseStatus, WebExceptionStatus.UnknownError);
                                using (ExceptionWriter exw = new ExceptionWriter(webException))
                                {
                                    OnFinished?.Invoke(this, new FinishedAsyncEventArgs(exw.ErrorCode, true, new Tools.Xml(exw.ToXmlDoc())));
                                }
                                Logger.Result(
                                    new LoggerParams("status", responseStatus));
                                break;
                        }
                        return;
                        #endregion status
                    }

                    // Up to ten consecutive 408 replies are tolerated, because the counter goes
                    // from 0 to 9 before the else branch is reached.
                    if (errorCode == 408 && timeoutCounter <= 9)
                    {
                        timeoutCounter++;
                    }
                    else    // Error >= 400
                    {
                        // Reached for any other error code, or for errorCode 0 with an HTTP status
                        // other than 200 or 201. The raw reply is passed on.
                        isTimerRunning = false;
                        Stop();
                        OnFinished?.Invoke(this, new FinishedAsyncEventArgs(errorCode, true, requestSender.XmlOutput));
                        Logger.Result(
                            new LoggerParams("status", "Error >> " + errorCode.ToString())
                            );
                        return;
                    }
                }
            }
            catch when (errorCounter <= InstitutionAsyncService.maxException)
            {
                // The tick is skipped without reporting, and the next timer callback tries again.
                errorCounter++;
            }
            catch (Exception ex) when (errorCounter > InstitutionAsyncService.maxException)
            {
                // Once the counter passes maxException, the exception ends polling and is reported
                // through OnFinished.
                Stop();
                Logger.Exception(ex, false);
                using (ExceptionWriter exw = new ExceptionWriter(ex))
                {
                    OnFinished?.Invoke(this, new FinishedAsyncEventArgs(exw.ErrorCode, true, new Tools.Xml(exw.ToXmlDoc())));
                }
            }

            Logger.Result();

        }
    }
}
