/*
 * Sends create, update and delete requests for a Vysetreni record to the REST route
 * "Registr/ARI/api/v1" through SendToServices, converting the input XML to JSON where a body is
 * sent. Each synchronous method returns SendToService's integer code with its output in xmlOutput,
 * or turns a thrown exception into a code and XML through ExceptionWriter. Each Async wrapper
 * starts a task that reads the COM streams and calls its synchronous partner. It then checks
 * SendToServices.Exception and ResponseJson and raises OnComplete, or OnError through
 * ProcessesException, tagged with a Guid that was returned to the caller at once.
 */
using System;
using System.Collections.Generic;
using System.Reactive.Linq;
using System.Runtime.InteropServices;
using valvivex.isin.logger;
using valvivex.isin.Properties;
using valvivex.isin.Tools.XmlAdaptor;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Threading.Tasks;
using System.Net;

namespace valvivex.isin.ari
{
    [ComVisible(false)]
    class AriServices : IDisposable
    {
        #region Events
        /// <summary>
        /// Raised on the worker task, not on the caller's thread, with the Guid the Async method
        /// returned. Conflict and BadRequest results of the create call also arrive here, with
        /// message type "exception".
        /// </summary>
        public event EventHandler<EventRequestCompleted> OnComplete;
        /// <summary>
        /// Raised by ProcessesException, also on the worker task, when a call failed with a
        /// recorded exception or the task body threw.
        /// </summary>
        public event EventHandler<EventRequestFailed> OnError;
        #endregion

        #region Properties
        public bool Disposing { get; private set; }
        #endregion

        #region Construction
        public AriServices()
        {
            Logger.Method();
        }
        #endregion

        #region Implementation of IDisposable
        /// <summary>
        /// Repeated calls return early, so the result is logged only once; attached event handlers
        /// are left in place.
        /// </summary>
        public void Dispose()
        {
            if (Disposing) { return; }
            Disposing = true;

            Logger.Result();
        }
        #endregion

        #region Implementation/API
        /// <summary>
        /// Zaloz vysetreni
        /// </summary>
        /// <param name="xmlUser">User soubor</param>
        /// <param name="xmlData">Data platform</param>
        /// <param name="xmlOutput">Výstupní definice</param>
        /// <returns>Návratová hodnota - 0 OK, jinak == chybový kód</returns>
        [ComVisible(false)]
        internal int ZalozVysetreni(string xmlUser, string xmlData, out string xmlOutput)
        {
            Logger.Method();
            var res = 0;

            try
            {
                // Parses the XML into a Vysetreni and sends it as the JSON body of a POST to the
                // collection route.
                var data = Vysetreni.FromXml(xmlData);
                var serviceName = "Vysetreni";
                res = SendToServices.SendToService("Registr/ARI/api/v1", serviceName, RequestMethod.POST, ResponseType.JSON, xmlUser, null, out xmlOutput, data.ToJson());
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                // Any failure in parsing or sending ends here; the writer supplies both the XML
                // put in xmlOutput and the code returned, so callers get output on either path.
                using (var writer = new ExceptionWriter(ex))
                {
                    xmlOutput = writer.ToXmlAsString();
                    res = writer.ErrorCode;
                }
            }

            Logger.Result(new LoggerParams("res", res));
            return res;
        }

        /// <summary>
        /// Async metoda pro zalozeni vysetreni
        /// </summary>
        /// <param name="xmlUser">User soubor</param>
        /// <param name="xmlData">Data platform</param>
        [ComVisible(false)]
        internal Guid ZalozVysetreniAsync(System.Runtime.InteropServices.ComTypes.IStream xmlUser, System.Runtime.InteropServices.ComTypes.IStream xmlData)
        {
            Logger.Method();
            
            // Created before the task starts and returned at once, so the caller can match the
            // later OnComplete or OnError to this request.
            var guid = Guid.NewGuid();

            try
            {
                var tf = new TaskFactory();
                // The task is not awaited, so this method returns while the work runs. The streams
                // are read inside the task and must stay usable after this method returns.
                tf.StartNew(() =>
                {
                    try
                    {
                        Xml user = new Xml(xmlUser);
                        Xml data = new Xml(xmlData);

                        int res;
                        string xmlOutput;
                        string hlaska;

                        res = ZalozVysetreni(user.ToString(), data.ToString(), out xmlOutput);

                        // The braceless nesting decides the outcome: the first else belongs to the
                        // status check below, the second to this test. A nonzero code with a
                        // recorded exception becomes a Conflict/BadRequest notice or an OnError.
                        // Anything else, including a nonzero code with no recorded exception, is
                        // reported as completed with xmlOutput.
                        if (res != 0 && SendToServices.Exception != null)
                        if (res == (int)HttpStatusCode.Conflict || res == (int)HttpStatusCode.BadRequest )
                          {
                              // A Conflict gets a fixed Czech message built from pacientRID and
                              // datumVysetreni in the input XML; a BadRequest passes the service
                              // output through unchanged.
                              hlaska = res == (int)HttpStatusCode.Conflict
                                           ? String.Format("Duplicitní hlášení pro pacientRID '{0}', datum vyšetření '{1}'.", data.SelectSingleValue("pacientRID"), data.SelectSingleValue("datumVysetreni"))
                                           : xmlOutput;
                              
                              // These two statuses go to OnComplete, not OnError, so the caller's
                              // pickup handling receives them.
                              var message = new PickupMessage(guid.ToString(), "exception", hlaska, null);
                              if (OnComplete != null)
                              {
                                OnComplete(this, new EventRequestCompleted(guid, message));
                              }
                                                            
                          }
                          else
                          {
                              // Other failures pass the service's response JSON so
                              // ProcessesException can collect its error messages.
                              ProcessesException(SendToServices.Exception, guid, SendToServices.ResponseJson);
                          }
                        else
                        {
                            var message = new PickupMessage(guid.ToString(), "zalozVysetreni", xmlOutput, null);
                            if (OnComplete != null)
                                OnComplete(this, new EventRequestCompleted(guid, message));
                        }
                    }
                    catch (Exception ex)
                    {
                        // Stream reading, XML handling, or an OnComplete handler that throws all
                        // end here. No response JSON is passed, so OnError gets no Body.
                        ProcessesException(ex, guid);
                    }
                });
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                // Reached only if starting the task fails; Guid.Empty then tells the caller that
                // no event will follow.
                guid = Guid.Empty;
            }

            Logger.Result(new LoggerParams("uuid", guid));
            return guid;
        }

        [ComVisible(false)]
        internal int ZmenVysetreni(string xmlUser, string xmlData, out string xmlOutput)
        {
            Logger.Method();
            var res = 0;

            try
            {
                var idVysetreni = "";
                using (var reader = new ReaderXml(xmlData))
                {
                    // A missing idVysetreni element yields "" and the route "Vysetreni/"; an id of
                    // "42" gives "Vysetreni/42".
                    idVysetreni = reader.XmlValue("idVysetreni", "");
                }
                // The whole record is sent as JSON with PUT to that record's route.
                var data = Vysetreni.FromXml(xmlData);
                var serviceName = "Vysetreni/" + idVysetreni;
                res = SendToServices.SendToService("Registr/ARI/api/v1", serviceName, RequestMethod.PUT, ResponseType.JSON, xmlUser, null, out xmlOutput, data.ToJson());
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                using (var writer = new ExceptionWriter(ex))
                {
                    xmlOutput = writer.ToXmlAsString();
                    res = writer.ErrorCode;
                }
            }

            Logger.Result(new LoggerParams("res", res));
            return res;
        }

        /// <summary>
        /// Async metoda pro zmenu vysetreni
        /// </summary>
        /// <param name="xmlUser">User soubor</param>
        /// <param name="xmlData">Data platform</param>
        [ComVisible(false)]
        internal Guid ZmenVysetreniAsync(System.Runtime.InteropServices.ComTypes.IStream xmlUser, System.Runtime.InteropServices.ComTypes.IStream xmlData)
        {
            Logger.Method();

            var guid = Guid.NewGuid();

            try
            {
                var tf = new TaskFactory();
                tf.StartNew(() =>
                {
                    try
                    {
                        Xml user = new Xml(xmlUser);
                        Xml data = new Xml(xmlData);

                        int res;
                        string xmlOutput;

                        res = ZmenVysetreni(user.ToString(), data.ToString(), out xmlOutput);

                        // Unlike the create wrapper, every failure with a recorded exception goes
                        // to OnError; a nonzero code without one is still reported as completed.
                        if (res != 0 && SendToServices.Exception != null)
                        {
                            ProcessesException(SendToServices.Exception, guid, SendToServices.ResponseJson);
                        }
                        else
                        {
                            var message = new PickupMessage(guid.ToString(), "zmenVysetreni", xmlOutput, null);
                            if (OnComplete != null)
                                OnComplete(this, new EventRequestCompleted(guid, message));
                        }
                    }
                    catch (Exception ex)
                    {
                        ProcessesException(ex, guid);
                    }
                });
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                guid = Guid.Empty;
            }

            Logger.Result(new LoggerParams("uuid", guid));
            return guid;
        }

        [ComVisible(false)]
        internal int ZrusVysetreni(string xmlUser, string xmlData, out string xmlOutput)
        {
            Logger.Method();
            var res = 0;

            try
            {
                string idVysetreni;
                string icp;
                string pcz;
                using (var reader = new ReaderXml(xmlData))
                {
                    idVysetreni = reader.XmlValue("idVysetreni", "");
                    icp = reader.XmlValue("icp", "");
                    pcz = reader.XmlValue("pcz", "");
                }

                // For example, idVysetreni "7", icp "123" and pcz "456" give
                // "Vysetreni/7/icp/123/pcz/456", and missing elements leave empty segments. DELETE
                // sends no body, so no Vysetreni is parsed.
                var serviceName = "Vysetreni/" + idVysetreni + "/icp/" + icp + "/pcz/" + pcz ;
                res = SendToServices.SendToService("Registr/ARI/api/v1", serviceName, RequestMethod.DELETE, ResponseType.JSON, xmlUser, null, out xmlOutput, null);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                using (var writer = new ExceptionWriter(ex))
                {
                    xmlOutput = writer.ToXmlAsString();
                    res = writer.ErrorCode;
                }
            }

            Logger.Result(new LoggerParams("res", res));
            return res;
        }

        /// <summary>
        /// Async metoda pro zruseni vysetreni
        /// </summary>
        /// <param name="xmlUser">User soubor</param>
        /// <param name="xmlData">Data platform</param>
        [ComVisible(false)]
        internal Guid ZrusVysetreniAsync(System.Runtime.InteropServices.ComTypes.IStream xmlUser, System.Runtime.InteropServices.ComTypes.IStream xmlData)
        {
            Logger.Method();

            var guid = Guid.NewGuid();

            try
            {
                var tf = new TaskFactory();
                tf.StartNew(() =>
                {
                    try
                    {
                        Xml user = new Xml(xmlUser);
                        Xml data = new Xml(xmlData);

                        int res;
                        string xmlOutput;

                        res = ZrusVysetreni(user.ToString(), data.ToString(), out xmlOutput);

                        if (res != 0 && SendToServices.Exception != null)
                        {
                            ProcessesException(SendToServices.Exception, guid, SendToServices.ResponseJson);
                        }
                        else
                        {
                            var message = new PickupMessage(guid.ToString(), "zrusVysetreni", xmlOutput, null);
                            if (OnComplete != null)
                                OnComplete(this, new EventRequestCompleted(guid, message));
                        }
                    }
                    catch (Exception ex)
                    {
                        ProcessesException(ex, guid);
                    }
                });
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                guid = Guid.Empty;
            }

            Logger.Result(new LoggerParams("uuid", guid));
            return guid;
        }
        #endregion

        #region Helpers
        /// <summary>
        /// Reports a failure through OnError. With response JSON, it walks originalErrors.errors
        /// and appends each error's message, or the exception's message when an error has none or
        /// reading it throws. Texts are joined with no separator, so errors "A" and "B" give "AB".
        /// If that path is absent the loop runs zero times and Body is "". Without JSON, Body stays
        /// null.
        /// </summary>
        [ComVisible(false)]
        private void ProcessesException(Exception e, Guid uuid, JObject responseJson = null)
        {
            string errMessage = "";
            if (responseJson != null)
            {
                // Re-parsing into a dynamic object lets nested members be reached by name. A
                // missing member yields null, which the ?. and ?? steps turn into an empty loop.
                dynamic json = JsonConvert.DeserializeObject(responseJson.ToString());
                foreach (var error in json?.originalErrors?.errors ?? new JArray())
                {
                    try
                    {
                        // The "message" member is looked for as a CLR property, an ExpandoObject
                        // key or a JObject key, so any of these shapes of error object is accepted.
                        bool hasMessage = (error as System.Dynamic.ExpandoObject == null && error.GetType().GetProperty("message") != null) || error as System.Dynamic.ExpandoObject != null && ((IDictionary<String, object>)error).ContainsKey("message") || error is JObject && ((JObject)error)["message"] != null;
                        errMessage += hasMessage ? error.message : e.Message;
                    }
                    catch
                    {
                        // A failure reading one element, such as a runtime binder error, falls
                        // back to the exception text for that element only.
                        errMessage += e.Message;
                    }
                }
                Logger.Exception(e);
                if (OnError != null)
                    OnError(this, new EventRequestFailed(e, errMessage, uuid));
                return;
            }
            Logger.Exception(e);
            if (OnError != null)
                OnError(this, new EventRequestFailed(e, uuid));
            return;
        }
        #endregion
    }
}
