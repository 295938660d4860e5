/*
 * Submits an institution request to a named service, then polls the same service for its status
 * until it completes or fails. SendToClickbox posts the user and data XML once; on success it
 * stores the returned uid and starts a timer that calls GetStatusTick after 100 ms and then every
 * 3500 ms. Each tick sends a GET with the uid in the query string and either reports progress
 * through OnStatusChange or stops the timer and raises OnFinished. The isTimerRunning flag, the
 * timeout and error counters and the shared user XML carry state from one tick to the next.
 */
namespace valvivex.clickbox
{
    using System;
    using System.Net;
    using System.Threading;
  
    using valvivex.logger;
    using valvivex.clickbox.Tools;

    class InstitutionAsyncService : IDisposable
    {
        /// <summary>
        /// Exceptions thrown in a tick are absorbed while errorCounter &lt;= 3. Starting from 0,
        /// the first four raise it to 4, and the fifth ends polling with an error result.
        /// </summary>
        private const Int32 maxException = 3;
        public event EventHandler<AsyncChangeStatusArgs> OnStatusChange;
        public event EventHandler<FinishedAsyncEventArgs> OnFinished;
        /// <summary>
        /// correlate id for all request)
        /// </summary>
        private string uploadUid { get; set; }
        /// <summary>
        /// uploadStatus state from JSON response
        /// </summary>
        private int uploadStatus { get; set; }
        private Xml xmlUserThread { get; set; }
        private string serviceName { get; set; }
        private Xml xmlUser { get; set; }
        private Xml xmlData { get; set; }
        private Timer timer { get; set; }
        /// <summary>
        /// Checked at the start of every tick, so callbacks that fire after Stop return without
        /// sending anything.
        /// </summary>
        private Boolean isTimerRunning { get; set; }
        /// <summary>
        /// Counts consecutive 408 replies; any OK reply resets it to 0.
        /// </summary>
        private int timeoutCounter { get; set; }
        private int errorCounter { get; set; }

        public InstitutionAsyncService(String serviceName, Xml xmlUser, Xml xmlData)
        {
            this.serviceName = serviceName;
            this.xmlUser = xmlUser;
            this.xmlData = xmlData;
        }

        public void Dispose()
        {
            // Only a running poll needs stopping; afterwards the XML references are dropped.
            if (isTimerRunning)
            {
                Stop();
            }
            xmlUser = null;
            xmlData = null;
        }

        private void Stop()
        {
            Logger.Method();
            // The flag is cleared before Change(0, 0) because a zero due time fires the callback
            // once more at once; that call then returns at the guard in GetStatusTick.
            isTimerRunning = false;
            timer?.Change(0, 0);
            timer = null;
        }
        internal void SendToClickbox()
        {
            Logger.Method();
            // The countrycode child goes into the user XML before it is serialized for the POST.
            xmlUser.InsertChild("countrycode", "1");
            string xmlOut;
            var res = SendToService.Json(serviceName, xmlUser.ToString(), xmlData.ToString(), out xmlOut);
            if (res != 0)
            {
                Logger.Warning($"{serviceName}.Failed", new LoggerParams("res",res.ToString()), new LoggerParams("output", xmlOut));
                // On a failed submit no timer is started; OnFinished gets the result code, the
                // error flag and the raw output.
                OnFinished?.Invoke(this, new FinishedAsyncEventArgs(res, true, new Xml(xmlOut)));
                return;
            }
            else
            {
                var resJson = new Xml(xmlOut);
                uploadUid = resJson.SelectSingleValue("uid");
                // A reply without a status is recorded as 100.
                uploadStatus = resJson.SelectSingleInt("status", 100).Value;
                Logger.Params(new LoggerParams("UploadUid", uploadUid), new LoggerParams("UploadStatus", uploadStatus.ToString()));
                // Guards against starting a second timer if SendToClickbox runs again.
                if (timer == null)
                {
                    AutoResetEvent autoEvent = new AutoResetEvent(false);
                    Logger.Info("Times.Start()");
                    // xmlUserThread is the same object as xmlUser, not a copy, so the GET
                    // requestType and timeout written next also change xmlUser.
                    xmlUserThread = xmlUser;
                    xmlUserThread.InsertUpdateChild("requestType", "GET");
                    // The 3400 ms request timeout stays below the 3500 ms tick period.
                    xmlUserThread.InsertUpdateChild("timeout", 3400);
                    timer = new Timer(GetStatusTick, autoEvent, 100, 3500);
                    isTimerRunning = true;
                }
            }
            Logger.Result();
        }


        private void GetStatusTick(Object stateInfo)
        {
            if (!isTimerRunning)
            {
                return;
            }
            Logger.Method();
            // Builds the status URL from the service name and the stored uid, for example
            // "svc?uid=abc".
            var fileInfo = this.serviceName + "?uid=" + uploadUid;
            try
            {
                var res = 0;                
                using (var s = new SendToService(fileInfo, xmlUserThread, null))
                {
                    res = s.SendAsJson();
                    var xmlTemp = s.XmlOutput;
                    // HTTP 201 means the work is done: polling stops and OnFinished reports
                    // success with the reply.
                    if (res == 0 && s.StatusCode == HttpStatusCode.Created)
                    {
                        Stop();
                        OnFinished?.Invoke(this, new FinishedAsyncEventArgs(0,false, s.XmlOutput));
                        Logger.Result(new LoggerParams("status","Institutce byla založena/aktualizována."));
                        return;
                    }
                    else if (res == 0 && s.StatusCode == HttpStatusCode.OK)
                    {
                        // An OK reply resets the consecutive-timeout count.
                        timeoutCounter = 0;
                        var status = xmlTemp.SelectSingleInt("status", 0).Value;
                        // This second read decides the value, so a reply without status is treated
                        // as 200.
                        status = xmlTemp.SelectSingleInt("status", 200).Value;
                        // The message key follows the status; for example, 202 looks up
                        // "ProgressForm.StatusCode.202".
                        var clientMsg = Localization.GetResource($"ProgressForm.StatusCode.{status}");
                        switch (status)
                        {
                            // These codes mean the work is still in progress: the event is raised
                            // and the timer keeps polling.
                            case 0:
                            case 200:
                            case 201:
                            case 202:
                            case 301:
                            case 302:
                                //predani
                                OnStatusChange?.Invoke(this, new AsyncChangeStatusArgs(status, clientMsg,false));
                                Logger.Result(new LoggerParams("status", clientMsg));
                                return;
                            // These codes end polling with an error built from the localized
                            // message as a SendFailure WebException.
                            case 203://dohrani klienta
                            case 299://dohravani serveru (typicky pro nezdar typu duplicita klienta v jinem Tenantu)
                            case 303:
                            case 399:
                                Stop();
                                 
                                using (var eff = new ExceptionWriter(new WebException(clientMsg, WebExceptionStatus.SendFailure)))
                                {
                                    OnFinished?.Invoke(this, new FinishedAsyncEventArgs(eff.ErrorCode,true, new Xml(eff.ToXmlDoc())));
                                }
                                                                 
                                
                                Logger.Result(new LoggerParams("status", clientMsg));
                                return;
                            // Any other status ends polling with the generic 999 message and an
                            // UnknownError WebException.
                            default:
                                Stop();
                                clientMsg = Localization.GetResource("ProgressForm.StatusCode.999");
                                using (var e = new ExceptionWriter(new WebException(clientMsg, WebExceptionStatus.UnknownError)))
                                {
                                    OnFinished?.Invoke(this, new FinishedAsyncEventArgs(e.ErrorCode,true, new Xml(e.ToXmlDoc())));
                                }
                                Logger.Result(new LoggerParams("status",clientMsg));
                                return;
                        }

                    }
                    else
                    {
                        // 408 replies are tolerated while the counter is at most 9. The counter
                        // climbs from 0 to 10 over ten consecutive timeouts, and the eleventh
                        // stops polling. Any other failure stops polling at once.
                        if (res == 408 && timeoutCounter <= 9)
                        {
                            timeoutCounter++;
                        }
                        else
                        {
                            Stop();
                            OnFinished?.Invoke(this, new FinishedAsyncEventArgs(res,true, s.XmlOutput));
                            Logger.Result(new LoggerParams("status", "Error >> " + res.ToString()));
                        }
                    }
                 }
            }
            catch when(errorCounter <= maxException)
            {
                // errorCounter is never reset by successful ticks, so the limit counts exceptions
                // over the whole polling run.
                errorCounter++;
            }
            catch (Exception exc) when (errorCounter > maxException)
            {
                // Past the limit, polling stops and the exception is sent as the error result.
                Stop();
                Logger.Exception(exc,false);
                using (var eff = new ExceptionWriter(exc))
                {
                    OnFinished?.Invoke(this, new FinishedAsyncEventArgs(eff.ErrorCode,true, new Xml(eff.ToXmlDoc())));
                }
            }
            Logger.Result();
        }
    }
}
