using valvivex.isin.logger;
using System;
using System.Runtime.InteropServices;
namespace valvivex.isin.ari
{
    /// <summary>
    /// COM entry point for the ARI registry. Each operation comes as an IStream (Xml) variant, a
    /// string (Str) variant, and for writes an Async variant that returns a UUID whose result is
    /// collected later through Pickup.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("D7D50C10-3D69-4930-8EB6-4F983E842205")]
    public class ApiRegistrAri : IDisposable
    {
        [ComVisible(false)]
        public bool Disposing { get; private set; }

        /// <summary>
        /// Holds the Async results; a starter replaces it with its own shared controller.
        /// </summary>
        internal PickupController Pickup { get; set; } = new PickupController();

        private AriServices service;

        public ApiRegistrAri()
        {
            service = new AriServices();
            // These handlers receive results only from the shared service used by the Async
            // methods; the Str methods use their own short-lived AriServices instances.
            service.OnComplete += Service_OnComplete;
            service.OnError += Service_OnError;
        }

        [ComVisible(false)]
        private void Service_OnError(object sender, EventRequestFailed e)
        {
            Logger.Method();

            // Failures are queued as "exception" messages under the same UUID as a success, so the
            // caller polls one key for either outcome.
            var message = new PickupMessage(
                    uUID: e.Uuid.ToString(),
                    type: "exception",
                    data: e.Exception.InnerException?.Message ?? e.Exception.Message,
                    detail: e.Body
                );

            Pickup.AppendWaitList(e.Uuid.ToString(), message);
        }

        [ComVisible(false)]
        private void Service_OnComplete(object sender, EventRequestCompleted e)
        {
            Logger.Method();
            Pickup.AppendWaitList(e.Uuid.ToString(), e.PickupMessage);
        }

        public void Dispose()
        {
            // Only sets the flag; the shared service and its event subscriptions remain in place.
            if (Disposing) return;

            Disposing = true;
        }

        [ComVisible(true)]
        public int CiselnikDiagnozXml(System.Runtime.InteropServices.ComTypes.IStream xmlUser, System.Runtime.InteropServices.ComTypes.IStream xmlOutput)
        {
            Logger.MethodAndTrace();
            int result;
            try
            {
                string xmlOutputStr;
                result = CiselnikDiagnozStr(xmlUser: valvivex.Tools.StreamConventor.ToString(xmlUser), out xmlOutputStr);
                valvivex.Tools.StreamConventor.StringToIStream(xmlOutput, xmlOutputStr);
            }
            catch (Exception e)
            {
                Logger.Exception(e);
                using (var ewriter = new ExceptionWriter(e))
                {
                    // The error code is taken before writing to the stream so a failing stream
                    // write still leaves a result to return.
                    result = ewriter.ErrorCode;
                    ewriter.ToIStream(xmlOutput);
                }
            }
            Logger.ResultAndTrace();
            return result;
        }

        [ComVisible(true)]
        public int CiselnikDiagnozStr(string xmlUser, out string xmlOutput)
        {
            Logger.MethodAndTrace(new[] {
                new LoggerParams("xmlUser", xmlUser)
            });
            int result = 0;
            try
            {
                string innerUrl = "Ciselniky/Diagnozy";
                // The final true and the null arguments are passed straight through to
                // SendToService; this call sends no request body and expects a JSON response.
                result = SendToServices.SendToService(
                    "Registr/ARI/api/v1",
                    innerUrl,
                    RequestMethod.GET,
                    ResponseType.JSON,
                    xmlUser,
                    null,
                    out xmlOutput,
                    null,
                    true
                );
            }
            catch (Exception e)
            {
                Logger.Exception(e);
                using (var ewriter = new ExceptionWriter(e))
                {
                    xmlOutput = ewriter.ToXmlAsString();
                    result = ewriter.ErrorCode;
                }
            }
            Logger.ResultAndTrace(new[] {
                new LoggerParams("xmlOutput", xmlOutput),
                new LoggerParams("return", result.ToString())
            });
            return result;
        }

        [ComVisible(true)]
        public int ZalozVysetreniXml(System.Runtime.InteropServices.ComTypes.IStream xmlUser, System.Runtime.InteropServices.ComTypes.IStream xmlData, System.Runtime.InteropServices.ComTypes.IStream xmlOutput)
        {
            Logger.MethodAndTrace();
            int result;
            try
            {
                string xmlOutputStr;
                result = ZalozVysetreniStr(xmlUser: valvivex.Tools.StreamConventor.ToString(xmlUser), xmlData: valvivex.Tools.StreamConventor.ToString(xmlData), out xmlOutputStr);
                valvivex.Tools.StreamConventor.StringToIStream(xmlOutput, xmlOutputStr);
            }
            catch (Exception e)
            {
                Logger.Exception(e);
                using (var ewriter = new ExceptionWriter(e))
                {
                    result = ewriter.ErrorCode;
                    ewriter.ToIStream(xmlOutput);
                }
            }
            Logger.MethodAndTrace();
            return result;
        }

        [ComVisible(true)]
        public string ZalozVysetreniAsync(System.Runtime.InteropServices.ComTypes.IStream xmlUser, System.Runtime.InteropServices.ComTypes.IStream xmlData)
        {
            Logger.MethodAndTrace();

            // Starts the pickup monitor lazily on the first async request with a 1500 value; later
            // calls reuse the running monitor.
            if (!Pickup.MonitorStarted)
            {
                Pickup.PickupStart(1500);
            }

            // Returns at once with a UUID; the result reaches Service_OnComplete or
            // Service_OnError and is queued under that UUID.
            var guid = service.ZalozVysetreniAsync(xmlUser, xmlData);

            Logger.ResultAndTrace(new[] { new LoggerParams("uuid", guid) });

            return guid.ToString();
        }

        [ComVisible(true)]
        public int ZalozVysetreniStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            Logger.MethodAndTrace(new[] {
                new LoggerParams("xmlUser", xmlUser),
                new LoggerParams("xmlData", xmlData)
            });
            int result = 0;
            try
            {
                // A fresh AriServices per synchronous call keeps it apart from the shared instance
                // and its events.
                using (var service = new AriServices())
                {
                    result = service.ZalozVysetreni(xmlUser, xmlData, out xmlOutput);
                }
            }
            catch (Exception e)
            {
                Logger.Exception(e);
                using (var ewriter = new ExceptionWriter(e))
                {
                    // On exception, xmlOutput holds error XML instead of registry data, so callers
                    // must check the returned code.
                    xmlOutput = ewriter.ToXmlAsString();
                    result = ewriter.ErrorCode;
                }
            }
            Logger.ResultAndTrace(new[] {
                new LoggerParams("xmlOutput", xmlOutput),
                new LoggerParams("return", result.ToString())
            });
            return result;
        }

        [ComVisible(true)]
        public int ZmenVysetreniXml(System.Runtime.InteropServices.ComTypes.IStream xmlUser, System.Runtime.InteropServices.ComTypes.IStream xmlData, System.Runtime.InteropServices.ComTypes.IStream xmlOutput)
        {
            Logger.MethodAndTrace();
            int result;
            try
            {
                string xmlOutputStr;
                result = ZmenVysetreniStr(xmlUser: valvivex.Tools.StreamConventor.ToString(xmlUser), xmlData: valvivex.Tools.StreamConventor.ToString(xmlData), out xmlOutputStr);
                valvivex.Tools.StreamConventor.StringToIStream(xmlOutput, xmlOutputStr);
            }
            catch (Exception e)
            {
                Logger.Exception(e);
                using (var ewriter = new ExceptionWriter(e))
                {
                    result = ewriter.ErrorCode;
                    ewriter.ToIStream(xmlOutput);
                }
            }
            Logger.ResultAndTrace();
            return result;
        }

        [ComVisible(true)]
        public string ZmenVysetreniAsync(System.Runtime.InteropServices.ComTypes.IStream xmlUser, System.Runtime.InteropServices.ComTypes.IStream xmlData)
        {
            Logger.MethodAndTrace();

            if (!Pickup.MonitorStarted)
            {
                Pickup.PickupStart(1500);
            }

            var guid = service.ZmenVysetreniAsync(xmlUser, xmlData);

            Logger.ResultAndTrace(new[] { new LoggerParams("uuid", guid) });

            return guid.ToString();
        }

        [ComVisible(true)]
        public int ZmenVysetreniStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            Logger.MethodAndTrace(new[] {
                new LoggerParams("xmlUser", xmlUser),
                new LoggerParams("xmlData", xmlData)
            });
            int result = 0;
            try
            {
                using (var service = new AriServices())
                {
                    result = service.ZmenVysetreni(xmlUser, xmlData, out xmlOutput);
                }
            }
            catch (Exception e)
            {
                Logger.Exception(e);
                using (var ewriter = new ExceptionWriter(e))
                {
                    xmlOutput = ewriter.ToXmlAsString();
                    result = ewriter.ErrorCode;
                }
            }
            Logger.ResultAndTrace(new[] {
                new LoggerParams("xmlOutput", xmlOutput),
                new LoggerParams("return", result.ToString())
            });
            return result;
        }

        [ComVisible(true)]
        public int ZrusVysetreniXml(System.Runtime.InteropServices.ComTypes.IStream xmlUser, System.Runtime.InteropServices.ComTypes.IStream xmlData, System.Runtime.InteropServices.ComTypes.IStream xmlOutput)
        {
            Logger.MethodAndTrace();
            int result;
            try
            {
                string xmlOutputStr;
                result = ZrusVysetreniStr(xmlUser: valvivex.Tools.StreamConventor.ToString(xmlUser), xmlData: valvivex.Tools.StreamConventor.ToString(xmlData), out xmlOutputStr);
                valvivex.Tools.StreamConventor.StringToIStream(xmlOutput, xmlOutputStr);
            }
            catch (Exception e)
            {
                Logger.Exception(e);
                using (var ewriter = new ExceptionWriter(e))
                {
                    result = ewriter.ErrorCode;
                    ewriter.ToIStream(xmlOutput);
                }
            }
            Logger.MethodAndTrace();
            return result;
        }

        [ComVisible(true)]
        public string ZrusVysetreniAsync(System.Runtime.InteropServices.ComTypes.IStream xmlUser, System.Runtime.InteropServices.ComTypes.IStream xmlData)
        {
            Logger.MethodAndTrace();

            if (!Pickup.MonitorStarted)
            {
                Pickup.PickupStart(1500);
            }

            var guid = service.ZrusVysetreniAsync(xmlUser, xmlData);

            Logger.ResultAndTrace(new[] { new LoggerParams("uuid", guid) });

            return guid.ToString();
        }

        [ComVisible(true)]
        public int ZrusVysetreniStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            Logger.MethodAndTrace(new[] {
                new LoggerParams("xmlUser", xmlUser),
                new LoggerParams("xmlData", xmlData)
            });
            int result = 0;
            try
            {
                using (var service = new AriServices())
                {
                    result = service.ZrusVysetreni(xmlUser, xmlData, out xmlOutput);
                }
            }
            catch (Exception e)
            {
                Logger.Exception(e);
                using (var ewriter = new ExceptionWriter(e))
                {
                    xmlOutput = ewriter.ToXmlAsString();
                    result = ewriter.ErrorCode;
                }
            }
            Logger.ResultAndTrace(new[] {
                new LoggerParams("xmlOutput", xmlOutput),
                new LoggerParams("return", result.ToString())
            });
            return result;
        }

        [ComVisible(true)]
        public int ZobrazVysetreniXml(System.Runtime.InteropServices.ComTypes.IStream xmlUser, System.Runtime.InteropServices.ComTypes.IStream xmlData, System.Runtime.InteropServices.ComTypes.IStream xmlOutput)
        {
            Logger.MethodAndTrace();
            int result;
            try
            {
                string xmlOutputStr;
                result = ZobrazVysetreniStr(xmlUser: valvivex.Tools.StreamConventor.ToString(xmlUser), xmlData: valvivex.Tools.StreamConventor.ToString(xmlData), out xmlOutputStr);
                valvivex.Tools.StreamConventor.StringToIStream(xmlOutput, xmlOutputStr);
            }
            catch (Exception e)
            {
                Logger.Exception(e);
                using (var ewriter = new ExceptionWriter(e))
                {
                    result = ewriter.ErrorCode;
                    ewriter.ToIStream(xmlOutput);
                }
            }
            Logger.MethodAndTrace();
            return result;
        }

        [ComVisible(true)]
        public int ZobrazVysetreniStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            Logger.MethodAndTrace(new[] {
                new LoggerParams("xmlUser", xmlUser),
                new LoggerParams("xmlData", xmlData)
            });
            int result = 0;
            try
            {
                string icp, pcz;
                using (var reader = new ReaderXml(xmlData))
                {
                    // A missing icp or pcz falls back to an empty string, which leaves an empty
                    // path segment in the URL.
                    icp = reader.XmlValue("icp", "");
                    pcz = reader.XmlValue("pcz", "");
                }
                // Values go into the path unescaped, so characters such as "/" in icp or pcz would
                // change the route.
                string innerUrl = $"Vysetreni/Seznam/icp/{icp}/pcz/{pcz}";
                result = SendToServices.SendToService(
                    "Registr/ARI/api/v1",
                    innerUrl,
                    RequestMethod.GET,
                    ResponseType.JSON,
                    xmlUser,
                    null,
                    out xmlOutput,
                    null,
                    true
                );
            }
            catch (Exception e)
            {
                Logger.Exception(e);
                using (var ewriter = new ExceptionWriter(e))
                {
                    xmlOutput = ewriter.ToXmlAsString();
                    result = ewriter.ErrorCode;
                }
            }
            Logger.ResultAndTrace(new[] {
                new LoggerParams("xmlOutput", xmlOutput),
                new LoggerParams("return", result.ToString())
            });
            return result;
        }
    }
}
