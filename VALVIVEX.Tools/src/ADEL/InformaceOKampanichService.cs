/*
 * Builds and starts the GET request that loads campaign information for a day, and reports its
 * outcome through events instead of a return value. Each public Send method turns its input into a
 * JSON object held in inner. Send then reads connection settings from that object through
 * AdelServerManager, builds the URL and its query parameters from inner["data"], and runs
 * WebRequestInvoker.InvokeWebPost on a new task. The method returns the generated request UUID at
 * once. Completion or failure arrives later through OnComplete or OnError, which the invoker's
 * events raise. Exceptions are stored in LastException before they are rethrown.
 */
using VALVIVEX.Tools.Converters;
using VALVIVEX.Tools.Helpers;
using Newtonsoft.Json.Linq;
using System;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;

namespace VALVIVEX.Tools.ADEL
{
    /// <summary>
    /// Služba zajišťující volání operací pro získání informací o kampaních, uservicech COM
    /// </summary>
    internal class InformaceOKampanichService : IDisposable
    {
        /// <summary>
        /// Poslední zauchycená chyba
        /// <para>*Tato property není sdílena vzájemně mezi vlákny aplikace</para>
        /// </summary>
        [ThreadStatic]
        public Exception LastException;

        // Private commons

        private AdelComStarter _starter;

        /// <summary>
        /// Null is refused with ArgumentNullException except while Disposing is true, which is what
        /// lets Dispose release the reference; the refused exception is also stored in
        /// LastException.
        /// </summary>
        private AdelComStarter starter
        {
            get => _starter;
            set
            {
                if (value is null && !Disposing)
                {
                    throw LastException = new ArgumentNullException("InformaceOKliknutiFaktory.starter");
                }
                _starter = value;
            }
        }

        /// <summary>
        /// Set only by Dispose; once true, Send returns null without sending anything and further
        /// Dispose calls return at once.
        /// </summary>
        private bool Disposing { get; set; }

        /// <summary>
        /// Request JSON from the most recent Send* call; each call overwrites it, and Send reads it
        /// only before the background task starts.
        /// </summary>
        private JObject inner { get; set; }

        /// <summary>
        /// Instance služby pro získání informací o kampaních, uservicech
        /// </summary>
        /// <param name="starter">Instance minipřepínače</param>
        public InformaceOKampanichService(AdelComStarter starter)
        {
            starter.WriteLog("+InformaceOKampanichService", "");
            this.starter = starter;
        }

        /// <summary>
        /// Uvolnění instance služby pro získání informací oo kampaních z paměti
        /// </summary>
        public void Dispose()
        {
            // The order below matters: starter may be set to null only after Disposing is true,
            // and the log entry has to be written while starter is still set.
            if (Disposing) return;

            starter.WriteLog("-InformaceOKampanichService", "");

            Disposing = true;
            ResetLastError();
            inner = null;
            starter = null;
        }

        /// <summary>
        /// Odešle data k vyplnění ve formátu XML
        /// </summary>
        /// <param name="inputStream">Vstupní objekt datového proudu XML</param>
        public string SendAsXmlAsyc(System.Runtime.InteropServices.ComTypes.IStream inputStream)
        {
            string result = null;
            starter.WriteLog("+InformaceOKampanichService.SendAsXml", "");
            if (inputStream is null)
            {
                LastException = new ArgumentNullException("InformaceOKliknutiFaktory.inputStream", "V parametru musí být předán objekt typu IStream.");
                throw LastException;
            }
            try
            {
                // The XML read from the COM stream is converted to JSON by
                // StreamConverterHelper.ToJson (passing "request") before sending; an exception
                // from the conversion or from Send is logged, stored in LastException and thrown
                // again.
                var utils = new StreamAdaptor(inputStream);
                inner = StreamConverterHelper.ToJson(utils, "request");
                result = Send();
            }
            catch (Exception ex)
            {
                starter.WriteLog("!InformaceOKampanichService.SendAsXml", ex);
                throw LastException = ex;
            }
            starter.WriteLog("+InformaceOKampanichService.SendAsXml", result);
            return result;
        }

        /// <summary>
        /// Odešle data k vyplnění ve formátu řetězcového objektu
        /// </summary>
        /// <param name="inputString">Vstupní objekt datového proudu ve formě textu</param>
        public string SendAsStr(string inputString)
        {
            string result = null;
            starter.WriteLog("+InformaceOKampanichService.SendAsStr", "");
            // Unlike the XML and JSON variants, this one rejects an empty string as well as null.
            if (string.IsNullOrEmpty(inputString))
            {
                LastException = new ArgumentNullException("InformaceOKampanichService.inputString", "V parametru musí být předán objekt typu string.");
                throw LastException;
            }
            try
            {
                var utils = new StringAdaptor(inputString);
                inner = StreamConverterHelper.ToJson(utils, "request");
                result = Send();
            }
            catch (Exception ex)
            {
                starter.WriteLog("!InformaceOKampanichService.SendAsStr", ex);
                throw LastException = ex;
            }
            starter.WriteLog("-InformaceOKampanichService.SendAsStr", result);
            return result;
        }

        /// <summary>
        /// Odešle data k vyplnění ve formátu JSON
        /// </summary>
        /// <param name="input">Vstupní objekt JSON ve formě structury</param>
        public string SendAsJson(JObject input)
        {
            string result = null;
            starter.WriteLog("+InformaceOKampanichService.SendAsJson", "");
            if (input is null)
            {
                LastException = new ArgumentNullException("InformaceOKliknutiService.SendAsJson", "V parametru musí být předán objekt typu JObject.");
                throw LastException;
            }
            try
            {
                // The caller's JObject is kept without copying, so Send and DataToParams read the
                // caller's own object.
                inner = input;
                result = Send();
            }
            catch (Exception ex)
            {
                starter.WriteLog("!InformaceOKampanichService.SendAsJson", ex);
                throw LastException = ex;
            }
            starter.WriteLog("-InformaceOKampanichService.SendAsJson", result);
            return result;
        }

        /// <summary>
        /// Zavolání operace délšího zpracování
        /// </summary>
        private string Send()
        {
            WebRequestInvoker sender;
            string result = null;
            // After Dispose nothing is sent and null is returned.
            if (Disposing) return result;
            starter.WriteLog("+InformaceOKampanichService.Send", "");
            ResetLastError();
            // A new UUID for each call; it is passed to InvokeWebPost and returned to the caller,
            // which ties the later event to this call.
            var uuid = Guid.NewGuid();
            try
            {
                using (var Core = new AdelServerManager(inner))
                {
                    // ServerPath is inserted directly between "/" and "adel", so for example
                    // ServerPath "srv/" gives
                    // "/srv/adel/api/v1/nacteniInformaciOKampanichProAktualniDen".
                    var rest = $"/{Core.Contract.ServerPath}adel/api/v1/nacteniInformaciOKampanichProAktualniDen";
                    var displayedForDay = inner?["data"]?["displayedForDay"]?.ToString();
                    var sep = "?";
                    // When data.displayedForDay has a value, it becomes the time query parameter
                    // and sep switches to "&", so the parameters appended below continue the query
                    // string instead of starting a second one.
                    if (StringHelpers.IsNotNullOrEmpty(inner?["data"]?["displayedForDay"]?.ToString()))
                    {
                        rest += $"?time={displayedForDay}";
                        sep = "&";
                    }
                    var core = new WebRequestCoreFaktory()
                    {
                        Method = HttpMethod.GET,
                        AisType = Core.Contract.AisType,
                        AisUrl = Core.Contract.AisUrl,
                        Protokol = Core.Contract.Protokol,
                        ServerName = Core.Contract.ServerName,
                        ServerPort = Core.Contract.ServerPort,
                        Authorization = Core.Contract.Autentification,
                        RestUrl = rest,
                        ContentType = "application/json",
                        Accept = "application/json",
                        Timeout = Core.Contract.Timeout
                    };
                    // DataToParams appends every data field except token; for example, data
                    // {"a":"1","token":"x"} with no displayedForDay adds "?a=1". displayedForDay
                    // is not excluded there, so it is also sent under its own name.
                    core.RestUrl += DataToParams(((JObject)inner["data"]), Core, sep);
                    // No body for this GET; everything the server needs travels in the URL.
                    core.Data = null;
                    sender = new WebRequestInvoker(core)
                    {
                        AutoShowException = true
                    };
                    // The handlers below forward the invoker's events as OnComplete and OnError.
                    sender.OnRequestCompleted += Sender_OnRequestCompleted;
                    sender.OnRequestFailed += Sender_OnRequestFailed;

                    var task = new TaskFactory(core.CancellationTokenSource.Token);
                    // InvokeWebPost runs on a background task so Send can return the UUID without
                    // waiting. Exceptions inside the task go to ProcessException, and one that is
                    // rethrown there faults the task and never reaches the caller of Send.
                    task.StartNew(() =>
                    {
                        try
                        {
                            sender.InvokeWebPost(uuid);
                        }
                        catch (Exception e)
                        {
                            if (!starter.ProcessException("!InformaceOKampanichService.Send.Task", e))
                            {
                                throw;
                            }
                        }
                    });

                    result = uuid.ToString();
                }
            }
            catch (Exception e)
            {
                if (!starter.ProcessException("!InformaceOKampanichService.Send", e))
                {
                    throw;
                }
                // When ProcessException accepts the error, Send returns null instead of a UUID.
                return result;
            }
            starter.WriteLog("-InformaceOKampanichService.Send", "");
            return result;
        }

        private void Sender_OnRequestFailed(object sender, EventRequestFailed e)
        {
            // The failure is stored before it is forwarded, so OnError subscribers can already
            // read it from LastException.
            LastException = e.Exception;
            OnError?.Invoke(this, e);
        }

        private void Sender_OnRequestCompleted(object sender, EventRequestCompleted e)
        {
            // A successful completion clears the stored error before it is forwarded.
            ResetLastError();
            OnComplete?.Invoke(this, e);
        }

        /// <summary>
        /// Vynuluje poslední zachycenou chybu
        /// </summary>
        private void ResetLastError()
        {
            LastException = null;
        }

        /// <summary>
        /// Zglobí na parameetry
        /// </summary>
        private string DataToParams(JObject data, AdelServerManager core, string op = "?")
        {
            string rest = "";

            foreach (var item in data)
            {
                string key = WebUtility.UrlEncode(item.Key);
                string value;
                // A value whose text parses as a date under the current culture is rewritten as
                // yyyy-MM-ddTHH:mm:ss, so dates reach the server in one format; any other value is
                // taken as its string.
                if(DateTime.TryParse(item.Value.ToString(), out DateTime date))
                {
                    value = date.ToString("yyyy-MM-ddTHH:mm:ss");
                }
                else
                {
                    value = (string)item.Value;
                }

                // Values are URL-encoded only when the server is not the Valvivex server. Keys are
                // always encoded.
                if (!core.Contract.UsedValvivexServer)
                {
                    value = WebUtility.UrlEncode(value);
                }

                // The token field is left out of the query; op changes only after a field is
                // written, so skipping token never leaves a stray separator.
                if (key != "token")
                {
                    rest += $"{op}{key}={value}";
                    op = "&";
                }
            }
            return rest;
        }

        #region Events

        /// <summary>
        /// Událost probíhá po úspěsném nebo neúspěšném odeslání žádosti s datovým proudem datově
        /// </summary>
        public event EventHandler<EventRequestCompleted> OnComplete;

        /// <summary>
        /// Událost probíhá při chybě zpracovánío zpracovýní požadavku o vyplnění
        /// </summary>
        public event EventHandler<EventRequestFailed> OnError;

        #endregion
    }
}
