/*
 * Keeps waiting messages in a case-insensitive map keyed by id, lets a caller see which are
 * waiting, and lets it collect each one once. AppendWaitList stores a message and publishes an XML
 * snapshot of all fresh entries through a subject. The interval monitor started by PickupStart
 * republishes that snapshot on a timer and is exposed through the wrapper kept in Monitor.
 * PickupMessageXml, PickupMessageStr and PickupMessageDoc remove an entry and turn it into an XML
 * document whose root carries the id. PickupStart must run before AppendWaitList, because only
 * monitor creation assigns the subject.
 */
namespace valvivex.isin.ari
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using System.Xml;
    using System.Xml.Linq;
    using System.Reactive.Linq;
    using System.Reactive.Subjects;
    using System.Xml.XPath;
    using valvivex.isin.logger;
    using valvivex.isin.Tools;
    using valvivex.isin.Tools.XmlHelper;
    using valvivex.Tools;
    using Newtonsoft.Json;
    using static valvivex.isin.logger.Logger;

    [ComVisible(false)]
    [Guid("8FD8C85A-821A-4873-A1EF-40FBE9AD7569")]
    public class PickupController : IDisposable
    {
        /// <summary>
        /// Receives every non-empty snapshot from AppendWaitList and from the monitor pipeline; it
        /// stays null until CreateIntervalMonitor or CreateRangeMonitor runs.
        /// </summary>
        Subject<string> _notificationSubject;

        [ComVisible(false)]
        public Object Monitor { get; private set; }

        [ComVisible(false)]
        public Boolean Disposing { get; private set; } = false;

        [ComVisible(false)]
        public bool MonitorStarted { get; private set; } = false;

        [ComVisible(false)]
        internal ConcurrentDictionary<string, PickupMessage> WaitingList { get; private set; } = new ConcurrentDictionary<String, PickupMessage>(StringComparer.OrdinalIgnoreCase);

        public PickupController()
        {
            Logger.Method();
        }

        /// <summary>
        /// The dispose.
        /// </summary>
        public void Dispose()
        {
            // The flag makes a second Dispose a no-op; without it, Clear would run on the
            // WaitingList that the first call set to null.
            if (Disposing)
            {
                return;
            }

            Disposing = true;

            WaitingList.Clear();
            WaitingList = null;
            _notificationSubject = null;
            Monitor = null;

            Logger.Result();
        }

        public int PickupStart(int monitorFrequencyMilisec = 1500)
        {
            // A second call leaves the running monitor in place and just returns the argument it
            // was given.
            if (MonitorStarted)
            {
                return monitorFrequencyMilisec;
            }

            MonitorStarted = true;
            // The requested period is returned, not the clamped one: 200 starts a 500 ms timer but
            // PickupStart returns 200.
            Monitor = CreateIntervalMonitor(monitorFrequencyMilisec);
            return monitorFrequencyMilisec;
        }

        internal void AppendWaitList(string key, PickupMessage value)
        {
            // On a duplicate id the existing message is kept and only a warning is logged; the
            // snapshot below is still published.
            if (!WaitingList.TryAdd(key, value))
            {
                Logger.Warning($"Klíč '{key}' již existuje.");
            }

            // Publishing here announces a new message without waiting for the next timer tick; a
            // null or empty snapshot is not sent.
            var semaphore = GetWaitingMessages();
            if (!String.IsNullOrEmpty(semaphore))
            {
                _notificationSubject.OnNext(semaphore);
            }
        }

        /// <summary>
        /// <element name="exception" namespace="v20.4.185">
        ///         <errorCode data-type="int">2301011571</errorCode>
        ///         <errorType>error</errorType>
        ///         <errorText>Zadaná data se nepodařilo převzít.</errorText>
        ///         <errorDetail/>
        ///     </element>
        /// ale když:
        ///   <element name="response">
        ///       <message>UUID (22222222-0003-0002-0001-000000000025) nebylo v bufferu nalezeno.</message>
        ///     </element>
        /// </summary>
        internal bool PickupMessageDoc(string uuid, out XmlDocument result)
        {
            Logger.Method(new LoggerParams("uuid", uuid));
            bool res = false;
            // Only a found entry can produce true; a missing id or any failure while building the
            // document yields a response element and false.
            if (this.TryPickupMessage(uuid, out PickupMessage pickupMessage))
            {
                try
                {
                    var doc = new XDocument(new XElement(pickupMessage.Type));
                    if (pickupMessage.Data.IsNotNullOrEmpty() && XmlHelper.IsXml(pickupMessage.Data))
                    {
                        var xmlAsXml = XDocument.Parse(pickupMessage.Data);
                        // problém s exception
                        if (xmlAsXml.XPathSelectElement(".//*/exception") == null)
                        {
                            doc.Root.Add(xmlAsXml.Root.FirstNode);
                        }
                        else
                        {
	                        foreach ( var el in xmlAsXml.Root.Elements())
	                        {
		                        doc.Root.Add(el);
	                        }
                        }
                    }
                    else if (pickupMessage.Data.IsNotNullOrEmpty() && pickupMessage.Data.IsJson())
                    {
                        var xmlAsJson = JsonConvert.DeserializeXmlNode(pickupMessage.Data).ToXDocument();
                        doc.Root.Add(xmlAsJson.Root);
                    }
                    else
                    {
                        // Plain text goes into an exception element when Type is "exception" and
                        // into a message element otherwise, after XML entities are unescaped.
                        doc.Root.Add(new XElement(pickupMessage.Type == "exception" ? "exception" : "message", pickupMessage.Data.UnescapeXml()));
                        if (pickupMessage.Detail.IsNotNullOrEmpty())
                        {
                            doc.Root.Add(new XElement("detail", pickupMessage.Detail));
                        }
                    }

                    result = doc.ToXmlDocument();
                    res = true;
                }
                catch (Exception ex)
                {
                    // Malformed XML or JSON in Data, or any other failure while building, is
                    // reported as a response element holding the exception text, and res stays
                    // false.
                    var doc = new XDocument(new XElement("response", new XElement("message", ex.Message)));
                    result = doc.ToXmlDocument();
                }
            }
            else
            {
                var doc = new XDocument(new XElement("response", new XElement("message", $"UUID ({uuid}) nebylo nalezeno.")));
                result = doc.ToXmlDocument();
            }

            // The id attribute is set on the root in every branch, so the caller can match each
            // answer to the id it asked for.
            result.DocumentElement.SetAttribute("id", uuid);
            Logger.Result(new LoggerParams("uuid", uuid));
            return res;
        }

        bool TryPickupMessage(string uuid, out PickupMessage pickupMessage)
        {
	        if ( Helper.IsNullOrEmpty(uuid))
	        {
		        pickupMessage = null; 
		        return true;
	        }
            
            Logger.Method(new LoggerParams("uuid", uuid));

            // TryRemove makes pickup one-shot: a second request for the same id takes the
            // not-found path.
            if (WaitingList.TryRemove(uuid, out pickupMessage))
            {
                Logger.Info("-PickupController.PickupMessage.Remove", new LoggerParams("uuid", uuid));
                return true;
            }
            else
            {
                Logger.Warning("-PickupController.PickupMessage.NotFound", new LoggerParams("uuid", uuid));
                return false;
            }
        }

        /// <summary>
        /// Samostatně řeší průběžnou detekci nových výstupních zpráv
        /// a průběžně vypisuje oznámení.
        /// </summary>
        object CreateIntervalMonitor(int monitorFrequencyMilisec)
        {
            Logger.MethodAndTrace(new LoggerParams("Thread.ID", System.Threading.Thread.CurrentThread.ManagedThreadId));
            if (monitorFrequencyMilisec < 500)
            {
                monitorFrequencyMilisec = 500; // na AMD to méně nezvládá.
            }

            // Each tick builds a new snapshot and forwards only non-null, non-empty ones to the
            // new subject, which subscribes as the observer and so also receives any error or
            // completion.
            Observable.Interval(TimeSpan.FromMilliseconds(monitorFrequencyMilisec))
              .Select(_ => GetWaitingMessages())
              .Where(semaphore => !String.IsNullOrEmpty(semaphore))
              .Subscribe(_notificationSubject = new Subject<string>());

            Logger.ResultAndTrace();
            return new ComObservableStringWrap(_notificationSubject);
        }

        object CreateRangeMonitor(int monitorFrequencyMilisec)
        {
            Logger.MethodAndTrace(new LoggerParams("Thread.ID", System.Threading.Thread.CurrentThread.ManagedThreadId));
            if (monitorFrequencyMilisec < 500)
            {
                monitorFrequencyMilisec = 500;
            }

            // Range(1, 1) emits once, so this pipeline publishes at most one snapshot and then
            // completes the subject.
            Observable.Range(1, 1)
              .Select(_ => GetWaitingMessages())
              .Where(messages => !String.IsNullOrEmpty(messages))
              .Subscribe(_notificationSubject = new Subject<string>());

            Logger.ResultAndTrace();
            return new ComObservableStringWrap(_notificationSubject);
        }

        string GetWaitingMessages()
        {
            XDocument result = null;
            // After Dispose the list is null; returning "" lets a later timer tick be dropped by
            // the monitor's filter instead of failing.
            if ( WaitingList == null )
            {
                return "";
            }
            
            foreach ( var entry in WaitingList)
            {
                // An entry is listed while it is younger than five minutes by DateTime.Now:
                // stamped four minutes ago it appears, stamped six minutes ago it is removed
                // instead. ConcurrentDictionary allows this removal during enumeration.
                if ( entry.Value.Timestemp.AddMinutes(5) > DateTime.Now )
                {
                    if ( result == null )
                    {
                        result = new XDocument(new XElement("results"));
                    }
                    // Each fresh entry becomes an element named after its Type, with the key as
                    // id; two responses give <results><response id="a"/><response
                    // id="b"/></results>.
                    result.Root.Add(new XElement(entry.Value.Type, new XAttribute("id", entry.Key)));
                }
                else
                {
                    WaitingList.TryRemove(entry.Key, out PickupMessage _);
                }
            }

            // Null is returned when no fresh entry exists, and callers filter it the same way as
            // "".
            return result?.Root.ToString();
        }

        [ComVisible(true)]
        public bool PickupMessageXml(String uuid, IStream outputStream)
        {
            var picked = this.PickupMessageStr(uuid, out string result);
            // The stream is written only when there is output; the boolean still reports whether
            // the message was found.
            if (result.IsNotNullOrEmpty())
            {
                StreamConventor.StringToIStream(outputStream, result);
            }

            return picked;
        }

        [ComVisible(true)]
        public bool PickupMessageStr(String uuid, out string result)
        {
            var picked = this.PickupMessageDoc(uuid, out XmlDocument xmlDoc);
            result = xmlDoc?.OuterXml;
            return picked;
        }
    }
}
