/*
 * Uploads a contract in two phases. SendToNcc posts the user and data XML, reads back an upload
 * uid and status, and starts a System.Threading.Timer that polls the upload with GET every 3.5
 * seconds. Each GetStatusTick turns the reply into an OnStatusChange progress event or an
 * OnFinished event, and every tick path that ends polling calls Stop before OnFinished. The
 * isTimerRunning flag is shared between SendToNcc, the ticks, Stop and Dispose. Ticks run on
 * thread-pool threads, so the events are raised there.
 */
using valvivex.clickbox.Tools;
using valvivex.logger;
using System;
using System.Xml;
using System.Xml.XPath;
using System.Net;
using System.Threading;

namespace valvivex.clickbox
{
    class ContractUploadService : IDisposable
    {
        public event EventHandler<AsyncChangeStatusArgs> OnStatusChange;
        public event EventHandler<FinishedAsyncEventArgs> OnFinished;

        private string uploadUid { get; set; }
        private int uploadStatus { get; set; }
        /// <summary>
        /// Request XML for the polling ticks, taken from xmlUser and given the GET request type and
        /// a 3400 ms timeout, which is under the 3500 ms tick period.
        /// </summary>
        Xml xmlUserThread;
        private Xml xmlUser { get; set; }
        private Xml xmlData { get; set; }
        private Timer timer { get; set; } = null;
        private bool isTimerRunning { get; set; }
        /// <summary>
        /// Counts consecutive 408 replies; any 200 reply resets it, and polling ends once it is
        /// above 9.
        /// </summary>
        private int timeoutCounter { get; set; }

        #region ctros
        public ContractUploadService(Xml xmlUser, Xml xmlData)
        {
            this.xmlUser = xmlUser;
            this.xmlData = xmlData;
        }
        #endregion

        /// <summary>
        /// Stops polling before disposing the XML that the ticks read.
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

        internal void SendToNcc()
        {
            Logger.Method();

            try
            {

                // A non-zero code ends the upload at once with an error OnFinished, and no timer
                // is started.
                int result = SendToService.PutContractUploadAsync(xmlUser.ToString(), xmlData.ToString(), out var output);
                if (result != 0)
                {
                    Logger.Warning("PutContractUpload.Failed",
                        new LoggerParams("res", result.ToString()),
                        new LoggerParams("output", output)
                        );
                    OnFinished?.Invoke(this, new FinishedAsyncEventArgs(result, true, new Xml(output)));
                    return;
                }

                var xmlResult = new Xml(output);

                uploadUid = xmlResult.SelectSingleValue("uid");
                uploadStatus = xmlResult.SelectSingleInt("status", 100).Value;

                Logger.Params(new LoggerParams("UploadUid", uploadUid),new LoggerParams("UploadStatus", uploadStatus.ToString()));

                //inicializace threadu
                if (timer == null)
                {
                    // Only the first successful call creates a timer; a repeat call updates uid
                    // and status but keeps the existing poller.
                    var autoEvent = new AutoResetEvent(false);
                    Logger.Info("Times.Start()");
                    xmlUserThread = xmlUser;
                    xmlUserThread.InsertUpdateChild("requestType", "GET");
                    xmlUserThread.InsertUpdateChild("timeout", 3400);
                    // First tick after 100 ms, then every 3500 ms.
                    timer = new Timer(GetStatusTick, autoEvent, 100, 3500);
                    isTimerRunning = true;
                }

            }
            catch (Exception ex)
            {
                Logger.Exception(ex, false);
                using (var exw = new ExceptionWriter(ex))
                {
                    OnFinished?.Invoke(this, new FinishedAsyncEventArgs(exw.ErrorCode, true, new Xml(exw.ToXmlDoc())));
                }
            }

            Logger.Result();
        }

        private void GetStatusTick(Object stateInfo)
        {
            // Stop clears this flag before Change(0,0), and a zero due time fires the callback
            // once more at once, so that extra tick returns here without a request.
            if (!isTimerRunning)
                return;

            Logger.Method();

            String service = "contract-upload-async?uid=" + uploadUid;
            Logger.Info(new LoggerParams("xmlUser", xmlUser.ToString()), new LoggerParams("threadXml", xmlUserThread.ToString()));

            try
            {
                using (var sendToService = new SendToService(service, xmlUserThread))
                {
                    var result = sendToService.SendAsJson();
                    var xmlRes = sendToService.XmlOutput;

                    Logger.Info("LastStatusCode = " + (int)sendToService.StatusCode);

                    // 201 Created means the contract is stored; polling ends with a success event
                    // carrying code 0 and no XML.
                    if (result == 0 && sendToService.StatusCode == HttpStatusCode.Created)
                    {
                        Stop();
                        OnFinished?.Invoke(this, new FinishedAsyncEventArgs(0, false, null));
                        Logger.Result(new LoggerParams("status", "Smlouva byla uložena."));
                    }
                    else if (result == 0 && sendToService.StatusCode == HttpStatusCode.OK)
                    {
                        timeoutCounter = 0;

                        // na zacatku je 0
                        int curStatus = xmlRes.SelectSingleInt("status", 0).Value;
                        Logger.Info("GET contract-upload-async Status " + curStatus);
                        string curRecordStatus = "";

                        // nastavit na zacatku
                        curStatus = xmlRes.SelectSingleInt("status", 100).Value;
                        // The status selects a localized resource key, for example status 101
                        // looks up ProgressForm.StatusCode.101.
                        curRecordStatus = Localization.GetResource($"ProgressForm.StatusCode.{curStatus}");

                        // 0 and 100 to 102 keep the timer running; 103 ends with code 404, and 199
                        // or any unknown status ends with code 500.
                        switch (curStatus)
                        {
                            case 0: //DUMMY
                            case 100:
                            case 101:
                            case 102:
                                OnStatusChange?.Invoke(this, new AsyncChangeStatusArgs(curStatus, curRecordStatus, false, null));
                                Logger.Result(new LoggerParams("status", curRecordStatus));
                                break;
                            case 103:
                                Stop();
                                using (var exw = new ExceptionWriter(new WebException(Localization.GetResource($"ProgressForm.StatusCode.103.About"), new Exception(curRecordStatus))))
                                {
                                    OnFinished?.Invoke(this, new FinishedAsyncEventArgs(404, true, new Xml(exw.ToXmlDoc())));
                                }
                                Logger.Result(new LoggerParams("status", curRecordStatus));
                                break;
                            case 199:
                                Stop();
                                using (var exw = new ExceptionWriter(new WebException(Localization.GetResource($"ProgressForm.StatusCode.199.About"), new Exception(curRecordStatus))))
                                {
                                    OnFinished?.Invoke(this, new FinishedAsyncEventArgs(500, true, new Xml(exw.ToXmlDoc())));
                                }
                                Logger.Result(new LoggerParams("status", curRecordStatus));
                                break;
                            default:
                                Stop();
                                curRecordStatus = Localization.GetResource("ProgressForm.StatusCode.999");
                                using (var exw = new ExceptionWriter(new ArgumentOutOfRangeException(Localization.GetResource("ProgressForm.StatusCode.199.About"), new Exception(curRecordStatus))))
                                {
                                    OnFinished?.Invoke(this, new FinishedAsyncEventArgs(500, true, new Xml(exw.ToXmlDoc())));
                                }
                                Logger.Result(new LoggerParams("status", curRecordStatus));
                                break;
                        }
                    }
                    else if ((result != 408) || (timeoutCounter > 9))
                    {
                        // Reached for a code other than 0 and 408, for 0 with a status other than
                        // 200 or 201, or for a 408 once timeoutCounter is above 9; the service XML
                        // goes to OnFinished unchanged.
                        Stop();
                        OnFinished?.Invoke(this, new FinishedAsyncEventArgs(result, true, xmlRes));
                        Logger.Result(new LoggerParams("status", $"Error >> {result.ToString()}"));
                    }
                    else
                    {
                        // Starting from 0, ten consecutive 408 replies raise the counter to 10,
                        // and the eleventh ends polling.
                        timeoutCounter++;
                    }
                }
            }
            catch (Exception ex)
            {
                Stop();
                Logger.Exception(ex, false);
                using (var exw = new ExceptionWriter(ex))
                {
                    OnFinished?.Invoke(this, new FinishedAsyncEventArgs(exw.ErrorCode, true, new Xml(exw.ToXmlDoc())));
                }
            }

            Logger.Result();
        }

        internal void Stop()
        {
            Logger.Method();
            isTimerRunning = false;
            // Period 0 disables repeats; the timer is only dereferenced, not disposed.
            timer?.Change(0, 0);
            timer = null;
        }
    }
}
