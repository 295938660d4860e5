/*
 * Exposes campaign-parameter requests to COM callers. Each Invoke method hands its input to a
 * ParametryKampaneServices instance and returns the UUID the service gives back. The result comes
 * later through the service's completion or error event. Both handlers turn the outcome into a
 * PickupMessage and store it in the starter's wait list under that same UUID, which is the key
 * callers use to collect results. The completion handler also records label-to-ID pairs in the
 * starter's shared CampaignLabelList.
 */
using VALVIVEX.Tools.Converters;
using VALVIVEX.Tools.Helpers;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace VALVIVEX.Tools.ADEL
{
    /// <summary>
    /// Třída pro fasádu mezi modulem ADEL a COM
    /// </summary>
    [ComVisible(true)]
    [Guid("8BBBFB99-0788-42BD-868B-A8DBEEA15683")]
    [ClassInterface(ClassInterfaceType.None)]
    public class ParametryKampaneFaktory
    {
        /// <summary>
        /// Shared with the service created in the constructor; every log line, exception report and
        /// wait-list entry here goes through it.
        /// </summary>
        AdelComStarter starter;
        ParametryKampaneServices service;




        /// <summary>
        /// Základní konstruktor
        /// </summary>
        /// <param name="starter"></param>
        public ParametryKampaneFaktory(AdelComStarter starter)
        {
            this.starter = starter;
            // The handlers are attached in the constructor, so they are in place before any Invoke
            // method can send a request.
            service = new ParametryKampaneServices(starter);
            service.OnError += Service_OnError;
            service.OnComplete += Service_OnComplete;
        }



        /// <summary>
        /// Invoke pro stringové application/xml
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public string InvokeAsycXml(IStream input)
        {
            starter.WriteLog("+ParametryKampaneFaktory.InvokeAsycXml", "");
            string uuid = null;
            try
            {
                // If the send throws and ProcessException returns true, the exception is swallowed
                // and the caller gets null instead of a UUID; if it returns false, the exception
                // is rethrown to the caller.
                uuid = service.SendAsXmlAsyc(input);
            }
            catch (Exception ex)
            {
                if (!starter.ProcessException("!ParametryKampaneFaktory.InvokeAsycXml", ex))
                    throw;
            }
            starter.WriteLog("-ParametryKampaneFaktory.InvokeAsycXml", "");
            return uuid;
        }



        /// <summary>
        /// Invoke pro stringové application/json
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public string InvokeAsycStr(string input)
        {
            starter.WriteLog("+ParametryKampaneFaktory.InvokeAsycStr", "");
            string uuid = null;
            try
            {
                // Same pattern as the XML variant: the caller gets a null UUID when the starter
                // handles the failure.
                uuid = service.SendAsStr(input);
            }
            catch (Exception ex)
            {
                if (!starter.ProcessException("!ParametryKampaneFaktory.InvokeAsycStr", ex))
                    throw;
            }
            starter.WriteLog("-ParametryKampaneFaktory.InvokeAsycStr", "");
            return uuid;
        }



        /// <summary>
        /// Invoke pro JObject application/json
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public string InvokeAsycJson(JObject input)
        {
            starter.WriteLog("+ParametryKampaneFaktory.InvokeAsycJson", "");
            string uuid = null;
            try
            {
                uuid = service.SendAsJson(input);
            }
            catch (Exception ex)
            {
                if (!starter.ProcessException("!ParametryKampaneFaktory.InvokeAsycJson", ex))
                    throw;
            }
            starter.WriteLog("-ParametryKampaneFaktory.InvokeAsycJson", "");
            return uuid;
        }





        /// <summary>
        /// Událost při doběhnutí služby
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Service_OnComplete(object sender, EventRequestCompleted e)
        {
            starter.WriteLog("+ParametryKampaneFaktory.Invoke.Service_OnComplete", "");
            try
            {
                using (Converter converter = new Converter())
                {
                    // The type "parametryKampane" marks a successful result; the error handler
                    // stores "exception" or "internalException" under the same UUID key instead.
                    var val = new PickupMessage
                    {
                        UUID = e.Uuid.ToString(),
                        Type = "parametryKampane",
                        Data = converter.ToString(e.Data)
                    };
                    starter.AppendWaitList(e.Uuid.ToString(), val);




                    starter.WriteLog("InformaceOKampanichFaktory.Invoke.Service_OnComplete", converter.ToString(e.Data));
                }
            }
            catch (Exception ex)
            {
                if (!starter.ProcessException("!ParametryKampaneFaktory.Invoke.Service_OnComplete", ex, true))
                    throw;
            }

            // Kept in its own try so that data that fails to parse as JSON is reported on its own
            // and cannot remove the wait-list entry already added above.
            try
            {
                // zpracování aktuální sady parametrů kampané 
                if (e.Data.Length > 0)
                {
                    var parametryJson = JObject.Parse(StreamConverterHelper.ToString(e.Data));
                    string campaignLabel = parametryJson["campaignLabel"]?.ToString();
                    // Labels already present are never overwritten, so the first campaignId seen
                    // for a label is kept, and an empty label or empty campaignId adds nothing.
                    // Example: {"campaignLabel":"A","campaignId":"7"} adds A→7, and a later
                    // {"campaignLabel":"A","campaignId":"9"} leaves A→7.
                    if (!string.IsNullOrEmpty(campaignLabel) && !starter.CampaignLabelList.ContainsKey(campaignLabel))
                    {
                        string campaignId = parametryJson["campaignId"]?.ToString();
                        if (!string.IsNullOrEmpty(campaignId))
                        {
                            // TryAdd does not throw if the label appeared between the check and
                            // this call; the existing value stays.
                            starter.CampaignLabelList.TryAdd(campaignLabel, campaignId);
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                if (!starter.ProcessException("!ParametryKampaneFaktory.Service_OnComplete", ex))
                    throw;
            }


            starter.WriteLog("-ParametryKampaneFaktory.Invoke.Service_OnComplete", "");
        }



        /// <summary>
        /// Událost při chybě
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Service_OnError(object sender, EventRequestFailed e)
        {
            starter.WriteLog("+ParametryKampaneFaktory.Invoke.Service_OnError", "");
            starter.WriteLog("ParametryKampaneFaktory.Invoke.Service_OnError", "e.Exception.Message:" + e.Exception.Message);
            starter.WriteLog("ParametryKampaneFaktory.Invoke.Service_OnError", "e.Body:" + e.Body);
            // The return value is ignored here: the error is reported, and the handler still goes
            // on to queue an error message under the UUID.
            starter.ProcessException("!ParametryKampaneFaktory.Invoke.OnError", e.Exception);
            try
            {
                string content = null;
                JObject contentJson = null;

                if (StringHelpers.IsNotNullOrEmpty(e.Body))
                {
                    content = e.Body;

                    // Only a body that looks like an object is parsed. Any other text, or one that
                    // does not parse, is passed on as a plain string under "content".
                    if (content.StartsWith("{") && content.EndsWith("}"))
                    {
                        try
                        {
                            contentJson = JObject.Parse(e.Body);
                        }
                        catch (Newtonsoft.Json.JsonReaderException)
                        {
                            contentJson = null;
                        }
                    }
                }

                // The message falls back to "UndefException" when the event carries no exception.
                var response = new JObject(new JProperty("exception", e.Exception?.Message ?? "UndefException"));

                // contentJson is only set from a non-empty body, so in effect content appears
                // whenever Body is non-empty: the parsed object if it parsed, otherwise the raw
                // text.
                if (contentJson != null || StringHelpers.IsNotNullOrEmpty(e.Body))
                {
                    response.Add(new JProperty("content", contentJson ?? (object)e.Body));
                }

                // Uses the event's own code when present; otherwise 408 when the message contains
                // the timeout text, else int.MinValue. Example: ErrorCode null, message "X", body
                // "{\"a\":1}" gives
                // {"response":{"exception":"X","content":{"a":1},"errorCode":-2147483648}}.
                response.Add(new JProperty("errorCode", e.ErrorCode ?? (e.Exception.Message.Contains("Server neodpověděl v časovém limitu.") ? 408 : int.MinValue)));

                var responseEnclosed = new JObject(new JProperty("response", response));

                starter.AppendWaitList(e.Uuid.ToString(), new PickupMessage { UUID = e.Uuid.ToString(), Type = "exception", Data = responseEnclosed.ToString(), RawException = e.Exception });


                starter.WriteLog("ParametryKampaneFaktory.Invoke.Service_OnError", e.Body);
            }
            catch (ArgumentException aex)
            {
                // This catch has to stay before the general one; it queues an "internalException"
                // message describing the ArgumentException, so the caller still finds an entry
                // under the UUID.
                starter.ProcessException("!ParametryKampaneFaktory.Invoke.ArgumentException", aex, false);
                try
                {
                    var response = new JObject(
                                    new JProperty("response",
                                        new JObject(
                                            new JProperty("exception", "InternalException"),
                                            new JProperty("type", "InvalidJsonStructure"),
                                            new JProperty("source", aex.Source))));

                    var paramNames = new JArray();
                    // A null ParamName becomes one entry with an empty name; "a,b" becomes
                    // [{"paramName":"a"},{"paramName":"b"}], and spaces around names are not
                    // trimmed.
                    foreach (string entry in (aex.ParamName ?? string.Empty).Split(','))
                        paramNames.Add(new JObject(new JProperty("paramName", entry)));

                    var dataJson = new JArray();
                    // Each Data entry becomes {"item":{"key":...,"value":...}}, and a null key or
                    // value is written as JSON null.
                    foreach (System.Collections.DictionaryEntry entry in aex.Data)
                        dataJson.Add(new JObject(new JProperty("item", new JObject(
                                new JProperty("key", entry.Key?.ToString()),
                                new JProperty("value", entry.Value?.ToString())))));


                    var responseEnclosed = new JObject(new JProperty("exception", new JObject(
                                                new JProperty("paramNames", paramNames),
                                                new JProperty("data", dataJson))));

                    // Root of a JObject built here is the object itself, so the stored text is the
                    // {"exception":{"paramNames":[...],"data":[...]}} document.
                    starter.AppendWaitList(e.Uuid.ToString(), new PickupMessage { UUID = e.Uuid.ToString(), Type = "internalException", Data = responseEnclosed.Root.ToString(), RawException = e.Exception });
                }
                catch (Exception ex)
                {
                    if (!starter.ProcessException("!ParametryKampaneFaktory.Invoke.ArgumentException.Exception", ex, true))
                        throw;
                }
            }
            catch (Exception ex)
            {
                // Any other failure while building the error message goes to the starter and is
                // rethrown only when ProcessException returns false.
                if (!starter.ProcessException("!ParametryKampaneFaktory.Invoke.Service_OnError", ex, true))
                    throw;
            }
            starter.WriteLog("-ParametryKampaneFaktory.Invoke.Service_OnError", "");
        }

    }
}
