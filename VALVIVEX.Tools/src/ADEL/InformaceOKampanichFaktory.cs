/*
 * Exposes the campaign-information request to COM callers and turns its later outcome into pickup
 * messages. Each InvokeAsyc method passes its input (an XML stream, a string or a JSON object) to
 * one shared InformaceOKampanichService. That service starts the request in the background and
 * returns a request UUID at once. When the request ends, the service raises OnComplete or OnError,
 * and the handlers here store a PickupMessage under that same UUID through starter.AppendWaitList,
 * so the caller can collect the result by the UUID it was given. Exceptions go to
 * starter.ProcessException and are rethrown only when it returns false.
 */
using VALVIVEX.Tools.Helpers;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace VALVIVEX.Tools.ADEL
{
    /// <summary>
    /// The fixed GUID is the class's COM identity, so COM clients that create the object by this
    /// identifier depend on it staying the same.
    /// </summary>
    [ComVisible(true)]
    [Guid("C21CE29E-E47F-48D6-81C1-3E969717CDDC")]
    [ClassInterface(ClassInterfaceType.None)]
    public class InformaceOKampanichFaktory
    {
        #region Variables

        /// <summary>
        /// Shared host object used for logging, exception handling and the wait list that the
        /// handlers below fill.
        /// </summary>
        private AdelComStarter starter;
        /// <summary>
        /// A single service instance serves every call of this factory, so the event subscriptions
        /// made in the constructor cover all requests.
        /// </summary>
        private InformaceOKampanichService service;

        #endregion Variables

        #region Constructor

        public InformaceOKampanichFaktory(AdelComStarter starter)
        {
            this.starter = starter;
            service = new InformaceOKampanichService(starter);
            // Handlers are attached once; because the service is never replaced, every later
            // request reports its outcome through these two methods.
            service.OnError += Service_OnError;
            service.OnComplete += Service_OnComplete;
        }

        #endregion Constructor

        /// <summary>
        /// Returns the UUID string produced by the service, not the response; the response shows up
        /// later in the wait list under that UUID. If the service throws and ProcessException
        /// accepts the exception, null is returned.
        /// </summary>
        public string InvokeAsycXml(IStream input)
        {
            starter.WriteLog("+InformaceOKampanichFaktory.InvokeAsycXml", "");
            var result = default(string);
            try
            {
                result = service.SendAsXmlAsyc(input);
            }
            catch (Exception ex)
            {
                if(!starter.ProcessException("!InformaceOKampanichFaktory.InvokeAsycXml", ex))
                {
                    // The bare throw keeps the original exception and its stack trace.
                    throw;
                }
            }
            starter.WriteLog("+InformaceOKampanichFaktory.InvokeAsycXml", "");
            return result;
        }

        /// <summary>
        /// Same flow as InvokeAsycXml; the service rejects a null or empty string with
        /// ArgumentNullException, which then passes through ProcessException here.
        /// </summary>
        public string InvokeAsycStr(string input)
        {
            starter.WriteLog("+InformaceOKampanichFaktory.InvokeAsycStr", "");
            var result = default(string);
            try
            {
                result = service.SendAsStr(input);
            }
            catch (Exception ex)
            {
                if (!starter.ProcessException("!InformaceOKampanichFaktory.InvokeAsycStr", ex))
                {
                    throw;
                }
            }
            starter.WriteLog("+InformaceOKampanichFaktory.InvokeAsycStr", "");
            return result;
        }

        /// <summary>
        /// The JSON object is handed to the service unchanged and becomes the request; a null
        /// object is rejected by the service.
        /// </summary>
        public string InvokeAsycJson(Newtonsoft.Json.Linq.JObject input)
        {
            starter.WriteLog("+InformaceOKampanichFaktory.InvokeAsycJson", "");
            var result = default(string);
            try
            {
                result = service.SendAsJson(input);
            }
            catch (Exception ex)
            {
                if (!starter.ProcessException("!InformaceOKampanichFaktory.InvokeAsycJson", ex))
                {
                    throw;
                }
            }
            starter.WriteLog("+InformaceOKampanichFaktory.InvokeAsycJson", "");
            return result;
        }

        /// <summary>
        /// Called through the service's OnComplete event; the message type "informaceOKampanich"
        /// marks a successful result, and Data holds the response bytes turned into text by
        /// Converter.
        /// </summary>
        private void Service_OnComplete(object sender, EventRequestCompleted e)
        {
            starter.WriteLog("+InformaceOKampanichFaktory.Invoke.Service_OnComplete", "");
            try
            {
                using (var converter = new Converters.Converter())
                {
                    var message = new PickupMessage()
                    {
                        UUID = e.Uuid.ToString(),
                        Type = "informaceOKampanich",
                        Data = converter.ToString(e.Data)
                    };
                    // Keyed by the same UUID that InvokeAsyc returned, which pairs the result with
                    // its call; a null e.Uuid gives an empty key, because a null Guid? converts to
                    // an empty string.
                    starter.AppendWaitList(e.Uuid.ToString(), message);
                    starter.WriteLog("InformaceOKampanichFaktory.Invoke.Service_OnComplete", converter.ToString(e.Data));
                }
            }
            catch (Exception ex)
            {
                if(!starter.ProcessException("!InformaceOKampanichFaktory.Invoke.Service_OnComplete", ex, true))
                {
                    throw;
                }
            }
            starter.WriteLog("-InformaceOKampanichFaktory.Invoke.Service_OnComplete", "");
        }

        /// <summary>
        /// Reports the failure first, then queues a message of type "exception" whose Data is the
        /// JSON envelope {"response":{"exception":...,"content":...,"errorCode":...}}.
        /// </summary>
        private void Service_OnError(object sender, EventRequestFailed e)
        {
            starter.ProcessException("!InformaceOKampanichFaktory.Invoke.OnError", e.Exception);
            starter.WriteLog("InformaceOKampanichFaktory.Invoke.Service_OnError", "e.Exception.Message:" + e.Exception.Message);
            starter.WriteLog("InformaceOKampanichFaktory.Invoke.Service_OnError", "e.Body:" + e.Body);
            try
            {
                Newtonsoft.Json.Linq.JObject json = null;
                // The body is parsed as JSON only when it starts with "{". Any other non-empty
                // body, or one that does not parse, is kept as a plain string under "content".
                if (!string.IsNullOrEmpty(e.Body) && e.Body.StartsWith("{"))
                {
                    try
                    {
                        json = Newtonsoft.Json.Linq.JObject.Parse(e.Body);
                    }
                    catch (Newtonsoft.Json.JsonReaderException)
                    {
                        json = null;
                    }
                }

                // Uses the exception message, or "UndefException" when the event carries no
                // exception.
                Newtonsoft.Json.Linq.JObject Response = new Newtonsoft.Json.Linq.JObject(
                    new Newtonsoft.Json.Linq.JProperty("exception", e.Exception?.Message ?? "UndefException"));
                // Content is added only when there is something to show: the parsed object when
                // parsing worked, otherwise the raw body; an empty body leaves the property out.
                if (json != null || StringHelpers.IsNotNullOrEmpty(e.Body))
                {
                    Response.Add(new Newtonsoft.Json.Linq.JProperty("content", (object)json ?? e.Body));
                }
                // Worked cases: ErrorCode 500 gives 500; a null ErrorCode with a message
                // containing the timeout text gives 408; any other null ErrorCode gives
                // int.MinValue.
                Response.Add(new Newtonsoft.Json.Linq.JProperty("errorCode", e.ErrorCode ?? (e.Exception.Message.Contains("Server neodpověděl v časovém limitu.") ? 408 : int.MinValue)));

                var envelope = new Newtonsoft.Json.Linq.JObject(new Newtonsoft.Json.Linq.JProperty("response", Response));

                // RawException carries the original exception object next to its JSON text, for
                // the host to use.
                starter.AppendWaitList(e.Uuid.ToString(), new PickupMessage()
                {
                    UUID = e.Uuid.ToString(),
                    Type = "exception",
                    Data = envelope.ToString(),
                    RawException = e.Exception,
                });
                starter.WriteLog("InformaceOKampanichFaktory.Invoke.Service_OnError", e.Body);
            }
            catch (ArgumentException ex)
            {
                // If building or queueing the envelope throws ArgumentException, that exception is
                // logged and a message of type "internalException" is queued under the same UUID
                // instead.
                starter.ProcessException(
                    "!InformaceOKampanichFaktory.Invoke.Service_OnError.ArgumentException.Exception"
                    , ex, false);
                try
                {
                    _ = new Newtonsoft.Json.Linq.JObject(
                            new Newtonsoft.Json.Linq.JProperty("response",
                            new Newtonsoft.Json.Linq.JObject(
                            new Newtonsoft.Json.Linq.JProperty("exception", "InternalException")
                            , new Newtonsoft.Json.Linq.JProperty("type", "InvalidJsonStructure")
                            , new Newtonsoft.Json.Linq.JProperty("source", ex.Source)
                            ))
                        );
                    Newtonsoft.Json.Linq.JArray paramNames = new Newtonsoft.Json.Linq.JArray();
                    // ParamName is split on commas, one object per part; a null ParamName still
                    // yields one entry with an empty name, since splitting an empty string returns
                    // one empty element.
                    foreach (var s in (ex.ParamName ?? string.Empty).Split(new char[] { ',' }))
                    {
                        paramNames.Add(new Newtonsoft.Json.Linq.JObject(new Newtonsoft.Json.Linq.JProperty("paramName", s)));
                    }
                    Newtonsoft.Json.Linq.JArray data = new Newtonsoft.Json.Linq.JArray();
                    // Each entry of the exception's Data becomes {"item":{"key":...,"value":...}};
                    // a null value is stored as JSON null.
                    foreach (System.Collections.DictionaryEntry item in ex.Data)
                    {
                        data.Add(new Newtonsoft.Json.Linq.JObject(new Newtonsoft.Json.Linq.JProperty("item", new Newtonsoft.Json.Linq.JObject(
                            new Newtonsoft.Json.Linq.JProperty("key", item.Key?.ToString())
                            , new Newtonsoft.Json.Linq.JProperty("value", item.Value?.ToString())))));
                    }
                    // The queued Data has the shape
                    // {"exception":{"paramNames":[...],"data":[...]}}.
                    starter.AppendWaitList(e.Uuid.ToString(), new PickupMessage()
                    {
                        UUID = e.Uuid.ToString(),
                        Type = "internalException",
                        Data = new Newtonsoft.Json.Linq.JObject(new Newtonsoft.Json.Linq.JProperty(
                            "exception", new Newtonsoft.Json.Linq.JObject(
                            new Newtonsoft.Json.Linq.JProperty("paramNames", paramNames)
                            , new Newtonsoft.Json.Linq.JProperty("data", data)
                        ))).Root.ToString(),
                        RawException = e.Exception,
                    });
                }
                catch (Exception rex)
                {
                    if (!starter.ProcessException(
                        "!InformaceOKampanichFaktory.Invoke.Service_OnError.ArgumentException", rex, true))
                    {
                        throw;
                    }
                }
            }
            catch (Exception ex)
            {
                if (!starter.ProcessException("!InformaceOKampanichFaktory.Invoke.Service_OnError", ex, true))
                {
                    throw;
                }
            }
            starter.WriteLog("-InformaceOKampanichFaktory.Invoke.Service_OnError", "");
        }
    }
}
