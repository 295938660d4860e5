/*
 * Refreshes the participant list through a server-side job while a modal WaitForm blocks the
 * caller. ParticipantsRefresh posts the start request, requires status 401, starts a
 * System.Threading.Timer and shows the form. OnTick then polls the job with GET every 3.5 seconds
 * on thread-pool threads, sending progress into the form through OnStatusChange or ending the job
 * through OnFinished. After ShowDialog returns, xmlOutput and ResultCode hold the outcome.
 * isTimerRunning, the timer and both counters are shared by the ticks, the form's closing handler
 * and Stop.
 */
using valvivex.clickbox.Tools;
using valvivex.clickbox.UI;
using valvivex.clickbox.UI.Forms;
using valvivex.logger;
using valvivex.clickbox.logger;
using valvivex.clickbox.Services;
using System;
using System.Net;
using System.Runtime.InteropServices.ComTypes;
using System.Security.Policy;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Timer = System.Threading.Timer;

namespace valvivex.clickbox
{
    class ParticipantRefreshAsynWrapper : IDisposable
    {
        /// <summary>
        /// Due time and period of the tick in milliseconds; each poll request gets a timeout 100 ms
        /// shorter.
        /// </summary>
        const int Delay = 3500;
        const int maxException = 3;

        Guid guid;
        Timer timer; //interval Timer
        private AutoResetEvent AutoEvent = new AutoResetEvent(true);
        private bool Success { get; set; }
        public Tools.Xml xmlOutput { get; private set; } = new Tools.Xml("<result />");
        /// <summary>
        /// Starts at -2; the cancel and wait-form failure paths write only xmlOutput.
        /// </summary>
        public int ResultCode { get; private set; } = -2;
        private bool isError { get; set; }
        private bool isTimerRunning { get; set; }

        private int timeoutCounter { get; set; }
        private int errorCounter { get; set; }
        private Tools.Xml xmlUser { get; set; }
        Tools.Xml xmlUserThread;
        private WaitForm waitForm { get; set; }

        #region ctros
        public ParticipantRefreshAsynWrapper(IStream xmlUser)
        {
            Logger.Method();
            this.xmlUser = new Tools.Xml(xmlUser);
        }
        public ParticipantRefreshAsynWrapper(string xmlUser)
        {
            Logger.Method();
            this.xmlUser = new Tools.Xml(xmlUser);
        }

        /// <summary>
        /// xmlOutput is disposed here too, so a caller must read it before Dispose.
        /// </summary>
        public void Dispose()
        {
            timer?.Dispose();
            timer = null;

            waitForm?.Dispose();
            waitForm = null;

            xmlUser = null;

            xmlOutput?.Dispose();
            xmlUser = null;

            Logger.Result();
        }
        #endregion

        internal void ParticipantsRefresh()
        {
            isError = false;

            // The start request carries no data XML; a non-zero code ends here with exception XML
            // and that code as ResultCode.
            var result = SendToService.Json("participants-refresh-async", xmlUser, null, out Tools.Xml xmlResult);
            //Inicializace procesu
            if (result != 0)
            {
                var startError = new WebException("Nelze založit požadavek na obnovu seznamu", new Exception($"Chyba serveru {result}"));
                Logger.Exception(startError, false);
                xmlOutput = ExceptionWriter.ToXml(startError);
                ResultCode = result;
                return;
            }

            guid = new Guid(xmlResult.SelectSingleValue("uid"));

            var askStatus = xmlResult.SelectSingleInt("status", 499).Value;
            // A missing status is read as 499 and fails here with ResultCode 499.
            if (askStatus != 401)
            {
                var startError = new Exception("Nepodařilo se založit požadavek na obnovu seznamu", new Exception($"Chyba serveru {askStatus}"));
                Logger.Exception(startError, false);
                xmlOutput = ExceptionWriter.ToXml(startError);
                ResultCode = askStatus;
                return;
            }

            //inicializace threadu
            if (timer == null)
            {
                AutoEvent = new AutoResetEvent(false);
                Logger.Info("Times.Start()");
                xmlUserThread = xmlUser;
                xmlUserThread.InsertUpdateChild("requestType", "GET");
                xmlUserThread.InsertUpdateChild("timeout", Delay - 100);

                // First poll after one full Delay, then every Delay ms.
                timer = new Timer(OnTick, AutoEvent, Delay, Delay);
                isTimerRunning = true;
            }
            
            //Wait form for user
            try
            {
                waitForm = new WaitForm(xmlUser);
                waitForm.FormClosing += Form_FormClosing;
                // ShowDialog blocks this thread until the form closes while the ticks keep
                // polling; closing the form before Success is set stops the timer.
                waitForm.ShowDialog();
            }
            catch (Exception ex)
            {
                Stop();
                Logger.Exception(ex, false);
                xmlOutput = ExceptionWriter.ToXml(ex);
                isError = true;
                return;
            }

            //Pokud uživatel stornoval počkání na výsledek
            if (!Success && isError == false)
            {
                // Without Success and without a wait-form error, xmlOutput is replaced with a
                // user-cancel exception.
                var cancelByUser = new UserException("Uživatel stornoval požadavek na obnovu seznamu");
                Logger.Exception(cancelByUser, false);
                xmlOutput = ExceptionWriter.ToXml(cancelByUser);
            }

            return;
        }

        private void Form_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!Success)
            {
                Stop();
            }
        }

        private void OnTick(Object state)
        {
            // A tick that runs after Stop only stops again and sends no request.
            if (isTimerRunning == false)
            {
                Stop();
                return;
            }

            var service = $"participants-refresh-async?uid={guid}";

            try
            {
                using (var sendToService = new SendToService(service, xmlUserThread))
                {
                    var result = sendToService.SendAsJson(RequestMethod.GET);
                    var xmlRes = sendToService.XmlOutput;
                    var version = xmlRes.SelectSingleValue("version");

                    // A code other than 0 or 408 stops polling here and then also enters the error
                    // branch below, where ResultCode becomes 406 and OnFinished gets the original
                    // code.
                    if (result != 0 && result != 408)
                    {
                        isTimerRunning = false;
                        Stop();
                        ResultCode = result;
                    }

                    if (result == 0 && sendToService.StatusCode == HttpStatusCode.Created)
                    {
                        isTimerRunning = false;
                        Stop();
                        ResultCode = 0;

                        // With downloadXml set to 1 the list file is fetched, and on success its
                        // text becomes the output; a failed fetch still finishes with code 0 in
                        // the event, while ResultCode holds the fetch code.
                        if (xmlUser.SelectSingleInt("downloadXml", 0) == 1)
                        {
                            OnStatusChange(new AsyncChangeStatusArgs(400, "Stahuji aktuální seznam účastníků", false, null));
                            xmlUser.InsertUpdateChild("requestType", "POST");

                            result = ComStarter.Starter.ParticipantsFileStr(xmlUser.ToString(), out string temp);
                            ResultCode = result;

                            if (result == 0)
                            {
                                sendToService.XmlOutput = new Tools.Xml(temp);
                                Logger.ResultAndTrace(new LoggerParams("res", result));
                            }
                        }

                        Logger.Result(new LoggerParams("status", "Seznam účastníků je vygenerován."));
                        OnFinished(new FinishedAsyncEventArgs(0, false, sendToService.XmlOutput));
                        return;
                    }
                    else if (result == 0 && sendToService.StatusCode == HttpStatusCode.OK)
                    {
                        timeoutCounter = 0;//nulling
                        // The read with default 0 is overwritten; a missing status counts as 400,
                        // which reaches the default branch and ends as an unknown error.
                        var status = xmlRes.SelectSingleInt("status", 0).Value;
                        status = xmlRes.SelectSingleInt("status", 400).Value;
                        var message = Localization.GetResource($"ProgressForm.StatusCode.{status}");
                        // 401 and 402 report progress and keep polling; 403 and 499 end as a send
                        // failure, and any other value ends as an unknown error, with ResultCode
                        // taking the ExceptionWriter code in both ending cases.
                        switch (status)
                        {
                            case 0: //DUMMY
                                OnStatusChange(new AsyncChangeStatusArgs(status, message, false, null));
                                Logger.Result(new LoggerParams("status", message));
                                break;
                            case 401:
                            case 402:
                                OnStatusChange(new AsyncChangeStatusArgs(status, message, false, null));
                                Logger.Result(new LoggerParams("status", message));
                                break;
                            case 403:
                            case 499:
                                isTimerRunning = false;
                                Stop();
                                using (var exw = new ExceptionWriter(new WebException(message, WebExceptionStatus.SendFailure)))
                                {
                                    ResultCode = exw.ErrorCode;
                                    OnFinished(new FinishedAsyncEventArgs(exw.ErrorCode, true, new Tools.Xml(exw.ToXmlDoc())));
                                }
                                Logger.Result(new LoggerParams("status", message));
                                break;
                            default:    //DUMMY
                                isTimerRunning = false;
                                Stop();
                                message = Localization.GetResource($"ProgressForm.StatusCode.999");
                                using (var exw = new ExceptionWriter(new WebException(message, WebExceptionStatus.UnknownError)))
                                {
                                    ResultCode = exw.ErrorCode;
                                    OnFinished(new FinishedAsyncEventArgs(exw.ErrorCode, true, new Tools.Xml(exw.ToXmlDoc())));
                                }
                                Logger.Result(new LoggerParams("status", message));
                                break;
                        }
                    }
                    else if ((result != 408) || (timeoutCounter > 9))
                    {
                        // Reached for a code other than 0 and 408, for 0 with a status other than
                        // 200 or 201, or for a 408 after more than 9 in a row.
                        ResultCode = 406;//DUMMY
                        Stop();
                        OnFinished(new FinishedAsyncEventArgs(result, true, sendToService.XmlOutput));
                        Logger.Result(new LoggerParams("status", $"Error >> {result.ToString()}"));
                    }
                    else
                    {
                        // Reset by each 200 reply, so only an unbroken run of eleven 408 replies
                        // ends polling.
                        timeoutCounter++;
                    }
                }
            }
            catch when (errorCounter <= maxException)
            {
                // The first four exceptions (errorCounter 0 to 3) are absorbed and polling goes
                // on; the fifth, at 4, reaches the next handler and ends the job. Nothing in this
                // class resets the counter.
                errorCounter++;
            }
            catch (Exception ex) when (errorCounter > maxException)
            {
                Stop();
                Logger.Exception(ex, false);
                using (var exw = new ExceptionWriter(ex))
                {
                    ResultCode = exw.ErrorCode;
                    OnFinished(new FinishedAsyncEventArgs(exw.ErrorCode, true, new Tools.Xml(exw.ToXmlDoc())));
                }
            }
        }

        private void OnStatusChange(AsyncChangeStatusArgs e)
        {
            Logger.Method();
            // The timer starts before waitForm is assigned, so the text is only set once the form
            // exists.
            if (waitForm != null)
                waitForm.DetailText = e.Description;
        }

        /// <summary>
        /// Stops polling, stores the event's XML and flag for ParticipantsRefresh to read after
        /// ShowDialog returns, and calls Success on the form.
        /// </summary>
        private void OnFinished(FinishedAsyncEventArgs e)
        {
            Logger.Method();
            Stop();
            xmlOutput = e.XmlOutput;
            Success = e.IsFinisded;
            waitForm.Success();
        }

        private void Stop()
        {
            Logger.Method();
            AutoEvent.Reset();
            isTimerRunning = false;
            // Change(Infinite, Infinite) stops all further ticks; the timer is only dereferenced, not disposed.
            timer?.Change(Timeout.Infinite, Timeout.Infinite);
            timer = null;
        }
    }
}
