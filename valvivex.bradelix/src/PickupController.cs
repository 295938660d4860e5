/*
 * Keeps messages waiting to be picked up, keyed by upper-cased UUID, and notifies COM clients
 * through an observable of XML summaries. PickupStart creates an interval monitor that polls
 * GetWaitingMessages and pushes non-empty summaries into a Subject, wraps it for COM and stores it
 * in Starter.Monitor. AppendWaitList also pushes a summary right after each add. The pickup
 * methods remove one message by UUID and build a "response" XML document for it. Building a
 * summary purges entries older than two minutes, and a lock serializes OnNext calls from the timer
 * thread and from appenders.
 */
using valvivex.bradelix.Helpers;
using valvivex.bradelix.logger;
using Newtonsoft.Json;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reactive.Subjects;
using System.Reactive.Linq;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Threading;
using System.Xml;
using System.Xml.Linq;
using System.Diagnostics;

namespace valvivex.bradelix {

    /// <summary>
    /// Obal IObservable&lt;string&gt; zpřístupněný pro COM.
    /// </summary>
    [ComVisible(true),
    Guid("FB76A4D3-7A49-4D94-8E1D-ACD718E5EF65")]
    public class ComObservableStringWrap : IObservable<string> {
        /// <summary>
        /// Subscriptions go straight to the wrapped observable; the wrapper adds no state and only
        /// exposes Subscribe.
        /// </summary>
        private readonly IObservable<string> inner;
        public ComObservableStringWrap(IObservable<string> inner) {
            this.inner = inner;
        }
        public IDisposable Subscribe(IObserver<string> observer) {
            return inner.Subscribe(observer);
        }
    }
    
    /// <summary>
    /// Třída pro vyzvedávání čekajících zpráv.
    /// </summary>
    [ComVisible(true),
    Guid("5C323295-60A4-43DC-9099-3943AB155DE5")]
    public class PickupController : IDisposable {
        /// <summary>
        /// Keys are compared case-insensitively, although callers also upper-case them. Dispose
        /// sets the list to null.
        /// </summary>
        [ComVisible(false)]
        internal ConcurrentDictionary<string, PickupMessage> WaitingList { get; private set; } = new ConcurrentDictionary<string, PickupMessage>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Gates the trace logging of this interface; "0" as the default value leaves the switch
        /// off.
        /// </summary>
        [ComVisible(false)]
        public static BooleanSwitch ssIntf = new BooleanSwitch("bradelix_pickup".ToLower(), "Protokoluje rozhraní bradelix.PickupController", "0");

        [ComVisible(false)]
        public bool Disposing { get; private set; }

        [ComVisible(true)]
        public bool MonitorStarted {
            get {
                // This is true when the starter holds any monitor, including one placed by another
                // controller sharing the same starter.
                return Starter.Monitor != null;
            }
        }
        [ComVisible(false)]
        public ComStarter Starter { get; }

        /// <summary>
        /// Set by the monitor factories. Until PickupStart runs, and again after Dispose,
        /// AppendWaitList sends no notification.
        /// </summary>
        private Subject<string> _notificationSubject;
        /// <summary>
        /// Rx subjects expect OnNext calls one at a time, and the interval thread and
        /// AppendWaitList can call concurrently.
        /// </summary>
        private readonly object _notificationLock = new object();
        /// <summary>
        /// Disposing this stops the periodic polling.
        /// </summary>
        private IDisposable _monitorSubscription;
        /// <summary>
        /// Remembers the object this controller put into Starter.Monitor, so Dispose clears only
        /// its own monitor.
        /// </summary>
        private object _monitor;

        /// <summary>
        /// Leaves Starter null and starts no monitor.
        /// </summary>
        public PickupController() {
            Logger.Method();
        }

        /// <summary>
        /// Monitoring starts right away, so the starter must already exist.
        /// </summary>
        public PickupController(ComStarter starter, int monitorFrequencyMilisec = 1500) {
            Starter = starter;

            PickupStart(monitorFrequencyMilisec);
        }

        [ComVisible(true)]
        public void Dispose() {
            if(Disposing) {
                return;
            }

            Disposing = true;
            WaitingList.Clear();
            WaitingList = null;

            // The subject reference is dropped without completing the subject; the interval
            // subscription is stopped and the starter's monitor released if it is this one.
            _notificationSubject = null;
            _monitorSubscription?.Dispose();
            _monitorSubscription = null;
            // The reference check leaves alone a monitor that another controller has since placed
            // on the shared starter.
            if(Starter != null && _monitor != null && ReferenceEquals(Starter.Monitor, _monitor)) {
                Starter.Monitor = null;
            }

            Logger.Result();
        }

        #region PickupStart - registrace frontou pro příjem notifikací
        [ComVisible(false)]
        public int PickupStart() {
            return PickupStart(1500);
        }

        [ComVisible(false)]
        public int PickupStart(int monitorFrequencyMilisec) {
            Logger.MethodAndTrace(ssIntf);

            // When a monitor already exists, nothing new is created and the requested frequency is
            // still returned, not the running one.
            if(MonitorStarted) {
                Logger.ResultAndTrace(ssIntf,
                            new LoggerParams("PickupStart", "MonitorIsAlreadyStarted"));
                return monitorFrequencyMilisec;
            }

            // The frequency is clamped inside CreateIntervalMonitor, but the unclamped value is
            // returned; a request of 200 polls every 500 ms and returns 200.
            Starter.Monitor = _monitor = CreateIntervalMonitor(monitorFrequencyMilisec);

            Logger.ResultAndTrace(ssIntf,
                            new LoggerParams("PickupStart", string.Format("IsMonitorStarted={0}", MonitorStarted)),
                            new LoggerParams("PickupStart", string.Format("MonitorFrequency={0}", monitorFrequencyMilisec)));
            return monitorFrequencyMilisec;
        }
        #endregion PickupStart - registrace frontou pro příjem notifikací

        /// <summary>
        /// Při ukládání zprávu musíme přidat informace o době uložení, protože ActionMonitor může
        /// ve svých seznamech obsahovat nevyzvednuté zprávy. Pokud by byly starší než 2 minuty, je 
        /// zpráva odstraněna. Tím se řeší případ kdy UUID byla za minutu požita, ale frontem nevyzvednuta.
        /// </summary>
        [ComVisible(false)]
        public void AppendWaitList(string key, PickupMessage value) {

            Logger.Method(ssIntf.Enabled || ComStarter.ssDebugLogOn.Enabled, new LoggerParams("key", key), new LoggerParams("value", value?.ToString()));

            // On a duplicate key the existing message is kept and the new one is dropped with only
            // a warning; a notification is still sent.
            if(!WaitingList.TryAdd(key.ToUpper(), value)) {
                Logger.Warning(ssIntf, $"Klíč '{key.ToUpper()}' již existuje.");
            }

            Logger.Info(ComStarter.ssDebugLogOn,
                "Zpráva přidána do seznamu nevyzvednutých zpráv. Klíč: '" + key.ToUpper() + "'");

            // The pushed summary lists every live waiting message, not just the new one, and
            // building it also purges expired entries.
            string waiting = GetWaitingMessages();
            if(!string.IsNullOrEmpty(waiting)) {
                if(_notificationSubject is Subject<string> subject) {
                    Logger.Info(ComStarter.ssDebugLogOn, "Subject.OnNext()");
                    lock(_notificationLock) {
                        subject.OnNext(waiting);
                    }
                }
            }

            Logger.Result(ComStarter.ssDebugLogOn);
        }

        #region PickupMessageXml - předá Stream se zprávou pro frontem
        [ComVisible(true)]
        public bool PickupMessageXml(string uuid, IStream outputStream) {
            bool retVal = PickupMessageStr(uuid, out string msg);

            if(msg.IsNotNullOrEmpty()) {
                // The not-found or error response is written to the stream too, so the stream gets
                // content even when the method returns false.
                ConverterAdapter.ToIStream(outputStream, msg);
            }

            return retVal;
        }

        /// <summary>
        /// Pošle XML do fronty
        /// </summary>
        /// <param name="uuid">zašifrované UUID toho na co se čeká</param>
        /// <param name="result">string XML</param>
        /// <returns>true - pokud bylo něco nalezeno</returns>
        [ComVisible(true)]
        public bool PickupMessageStr(string uuid, out string result) {
            bool retVal = PickupMessageDoc(uuid.ToUpper(), out XmlDocument doc);
            result = doc?.OuterXml;

            Logger.Result(ssIntf.Enabled || ComStarter.ssDebugLogOn.Enabled,
                            new LoggerParams("uuid", uuid.ToUpper()),
                            new LoggerParams("resultLength", result?.Length ?? 0),
                            new LoggerParams("xml", result));
            return retVal;
        }

        /// <summary>
        /// Odešle zprávu do front (MVC)
        /// </summary>
        /// <param name="uuid">unikátní id zprávy</param>
        /// <param name="result">out - XmlDocument</param>
        /// <returns>
        /// true - zpráva byla nalezena a je odeslána
        /// false - zpráva nebyla nalezena
        /// </returns>
        [ComVisible(false)]
        internal bool PickupMessageDoc(string uuid, out XmlDocument result) {
            Logger.Method(ssIntf.Enabled || ComStarter.ssDebugLogOn.Enabled,
                new LoggerParams("uuid", uuid.ToUpper()));
            bool retVal = false;

            // The entry is removed on pickup, so each message can be taken once; a second pickup
            // of the same UUID gets the not-found response.
            if(TryPickupMessage(uuid.ToUpper(), out PickupMessage msg)) {
                try {
                    var xDoc = new XDocument(new XElement("response"));

                    // XML data has the children of its root copied under "response" and loses its
                    // own root; for example "<a><b/><c/></a>" becomes
                    // "<response><b/><c/></response>".
                    if(msg.Data.IsNotNullOrEmpty() && msg.Data.IsXml()) {
                        var xmlDoc = XDocument.Parse(msg.Data);
                        foreach(var el in xmlDoc.Root.Elements()) {
                            xDoc.Root.Add(el);
                        }
                    }
                    else if(msg.Data.IsNotNullOrEmpty() && msg.Data.IsJson()) {
                        // Newtonsoft needs JSON with one top-level property here, for example
                        // {"x":{"y":1}} becomes <response><x><y>1</y></x></response>; other JSON
                        // throws and ends in the catch below.
                        var jsonDoc = Newtonsoft.Json.JsonConvert.DeserializeXmlNode(msg.Data).ToXDocument();
                        xDoc.Root.Add(jsonDoc.Root);
                    }
                    else {
                        // Other data becomes an "exception" element when Type is exactly
                        // "exception", and a "message" element otherwise.
                        xDoc.Root.Add(new XElement(msg.Type == "exception" ? "exception" : "message", msg.Data.UnescapeXml()));
                        if(msg.Detail.IsNotNullOrEmpty()) {
                            xDoc.Root.Add(new XElement("detail", msg.Detail));
                        }
                    }

                    result = xDoc.ToXmlDocument();
                    retVal = true; 
                }
                catch(Exception exc) {
                    // The message is already removed from the list at this point, yet the result
                    // is false and carries only the exception text.
                    var xDoc = new XDocument(
                                new XElement("response",
                                    new XElement("message", exc.Message)));
                    result = xDoc.ToXmlDocument(false);
                }
            }
            else {
                var xDoc = new XDocument(
                            new XElement("response",
                                new XElement("message", "UUID (" + uuid.ToUpper() + ") nebylo nalezeno.")));
                result = xDoc.ToXmlDocument(false);
            }
            // Both attributes are set for found, failed and missing messages; "service" is
            // "Invalid" when no message was obtained.
            result.DocumentElement.SetAttribute("id", uuid.ToUpper());
            result.DocumentElement.SetAttribute("service", msg?.Type ?? "Invalid");

            Logger.Result(ComStarter.ssDebugLogOn, new LoggerParams("uuid", uuid.ToUpper()));
            return retVal;
        }      

        [ComVisible(false)]
        private bool TryPickupMessage(string uuid, out PickupMessage pickupMessage) {
            // An empty UUID reports true with a null message and leaves the list untouched.
            if(uuid.IsNullOrEmpty()) { 
                pickupMessage = null;
                return true;
            }

            Logger.Method(ssIntf.Enabled || ComStarter.ssDebugLogOn.Enabled, new LoggerParams("uuid", uuid));

            // TryRemove is atomic, so when two callers pick up the same UUID at once, only one
            // gets the message.
            if(WaitingList.TryRemove(uuid, out pickupMessage)) {
                Logger.Info(ssIntf.Enabled || ComStarter.ssDebugLogOn.Enabled, "-PickupController.PickupMessage.Remove", new LoggerParams("uuid", uuid));
                return true;
            }

            Logger.Warning(ssIntf.Enabled || ComStarter.ssDebugLogOn.Enabled, "-PickupController.PickupMessage.NotFound", new LoggerParams("uuid", uuid));
            return false;
        }
        #endregion PickupMessageXml - předá Stream se zprávou pro frontem


        [ComVisible(false)]
        private object CreateIntervalMonitor(int monitorFrequencyMilisec) {
            Logger.MethodAndTrace(ssIntf, new LoggerParams("Thread.ID", Thread.CurrentThread.ManagedThreadId));
            // Polling is never faster than 500 ms; for example, 100 becomes 500 and 1500 stays
            // 1500.
            monitorFrequencyMilisec = Math.Max(500, monitorFrequencyMilisec);

            var subject = new Subject<string>();
            // This replaces the subject that AppendWaitList pushes to, so timer ticks and appends
            // feed the same observable.
            _notificationSubject = subject;

            // Each tick rebuilds the full summary and drops empty ones, so the same summary
            // repeats every tick until its messages are picked up or expire.
            _monitorSubscription = Observable
                .Interval(TimeSpan.FromMilliseconds(monitorFrequencyMilisec))
                .Select(_ => GetWaitingMessages())
                .Where(semaphore => !string.IsNullOrEmpty(semaphore))
                .Subscribe(
                    msg => {
                        lock(_notificationLock) {
                            subject.OnNext(msg);
                        }
                    },
                    ex => subject.OnError(ex),
                    () => subject.OnCompleted()
                );
            // The wrapper hides the Subject, so COM clients can only subscribe and cannot push
            // values.
            var result = new ComObservableStringWrap(subject);
            Logger.ResultAndTrace(ssIntf, new LoggerParams("object", result?.ToString()));
            return result;
        }

        [ComVisible(false)]
        private object CreateRangeMonitor(int monitorFrequencyMilisec) {
            Logger.MethodAndTrace(ComStarter.ssIntf, new LoggerParams("Thread.ID", Thread.CurrentThread.ManagedThreadId));
            monitorFrequencyMilisec = Math.Max(500, monitorFrequencyMilisec);

            var subject = new Subject<string>();
            _notificationSubject = subject;

            Observable
                .Range(1, 1)
                .Select(_ => GetWaitingMessages())
                .Where(semaphore => !string.IsNullOrEmpty(semaphore))
                .Subscribe(
                    msg => {
                        lock(_notificationLock) {
                            subject.OnNext(msg);
                        }
                    },
                    ex => subject.OnError(ex),
                    () => subject.OnCompleted()
                );
            var result = new ComObservableStringWrap(subject);
            Logger.ResultAndTrace(ComStarter.ssIntf, new LoggerParams("object", result?.ToString()));
            return result;
        }

        [ComVisible(false)]
        private string GetWaitingMessages() {
            // This returns "" here, but null at the end when every entry expired; callers test
            // with IsNullOrEmpty, so they treat both alike.
            if(WaitingList == null || WaitingList.Count == 0) {
                return "";
            }

            XDocument xDoc = null;
            // A ConcurrentDictionary allows removal during enumeration without throwing.
            foreach(KeyValuePair<string, PickupMessage> el in WaitingList) {
                // The comparison is strict: a message stored at time t is listed until just before
                // t + 2 min and removed from then on.
                if(el.Value.Timestemp.AddMinutes(2) > DateTime.Now) {
                    if(xDoc == null) {
                        xDoc = new XDocument(new XElement("response"));
                    }

                    // Each live message adds <service name="TYPE" uuid="KEY"/>, with the type
                    // upper-cased.
                    xDoc.Root.Add(
                            new XElement("service",
                                new XAttribute("name", el.Value.Type.ToUpper()),
                                new XAttribute("uuid", el.Key)));
                }
                else {
                    // Starý nevyzvednutý požadavek se odstraní.
                    Logger.Info(ComStarter.ssIntf.Enabled || ComStarter.ssDebugLogOn.Enabled,
                        "PickupController.GetWaitingMessages.DeleteUnreadMessages",
                        new LoggerParams("uuid", el.Key),
                        new LoggerParams("timestamp", el.Value.Timestemp));
                    WaitingList.TryRemove(el.Key, out PickupMessage _);
                }
            }

            // For example, this gives <response><service name="X" uuid="ABC"/></response> as
            // formatted XML text.
            return xDoc?.Root.ToString();
        }
    }
}
