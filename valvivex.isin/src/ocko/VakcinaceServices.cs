/*
 * Maps vaccination requests given as XML onto calls under "api/v2/vakcinace" and keeps the result
 * for output. A caller constructs it with the user and data XML, then runs one internal method.
 * That method reads id, ico, pcz or other values from xmlData, builds the relative path, puts the
 * matching result object into Vysledek and calls Send. Send goes through SendToServices, records
 * the code and raw body on Vysledek.Result, loads the body on code 0 and keeps any exception.
 * ToString and ToIStream then emit either Vysledek's XML or the exception as error XML.
 */
using valvivex.isin.dto;
using valvivex.isin.logger;
using valvivex.isin.Tools;
using valvivex.isin.Tools.XmlAdaptor;
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace valvivex.isin.ocko
{
    /// <summary>
    /// As with the patient services, one instance holds only the latest call's result and
    /// exception.
    /// </summary>
    [ComVisible(false)]
    class VakcinaceServices : IOckoServices, IDisposable
    {
        public Xml xmlUser { get; private set; }
        public Xml xmlData { get; private set; }
        public Xml xmlOutput { get; private set; }
        /// <summary>
        /// Must be assigned before Send, which writes its Result fields directly.
        /// </summary>
        public IOckoObjects Vysledek { get; private set; }
        public Exception exception { get; private set; }

        public VakcinaceServices(IStream xmlUser, IStream xmlData)
        {
            this.xmlUser = new Xml(xmlUser);
            this.xmlData = new Xml(xmlData);
        }

        public VakcinaceServices(string xmlUser, string xmlData)
        {
            this.xmlUser = new Xml(xmlUser);
            this.xmlData = new Xml(xmlData);
        }

        public void Dispose()
        {
            xmlUser = null;
            xmlData = null;
            xmlOutput = null;
        }

        public string ToString()
        {
            try
            {
                if (exception == null)
                {
                    return Vysledek?.SaveToXml()?.ToString();
                }
                else
                {
                    using (var ew = new ExceptionWriter(exception))
                    {
                        return ew.ToXmlAsString();
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex, false);
                using (var ew = new ExceptionWriter(ex))
                {
                    return ew.ToXmlAsString();
                }
            }
        }

        /// <summary>
        /// Returns 0 after writing the result, including when Vysledek or its XML is null and
        /// nothing is written. When an exception is stored, it writes the error and returns
        /// ExceptionWriter's code.
        /// </summary>
        public int ToIStream(IStream xmlOutput)
        {
            try
            {
                if (exception == null)
                {
                    Vysledek?.SaveToXml()?.ToIStream(xmlOutput);
                    return 0;
                }
                else
                {
                    using (var ew = new ExceptionWriter(exception))
                    {
                        ew.ToXml().ToIStream(xmlOutput);
                        return ew.ErrorCode;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex, false);
                using (var ew = new ExceptionWriter(ex))
                {
                    ew.ToXml().ToIStream(xmlOutput);
                    return ew.ErrorCode;
                }
            }
        }

        #region VAKCINACE  - SERVICES

        /// <summary>
        /// Takes no path parameters. As a POST it sends the whole xmlData as the body.
        /// </summary>
        internal int VytvoritNeboZmenitDavku()
        {
            string service = "VytvoritNeboZmenitDavku";
            Vysledek = new VakcinaceDavkaView();
            return Send(service, RequestMethod.POST, ResponseType.JSON);
        }

        /// <summary>
        /// For id 42 the path starts "NacistDavkyPacienta/42", and AddQuery then adds pcz. The
        /// response loads into a list result object.
        /// </summary>
        internal int NacistDavkyPacienta()
        {
            string service = "NacistDavkyPacienta";
            using (ReaderXml rd = new ReaderXml(xmlData))
            {
                service = service + "/" + rd.XmlValue("id");
                service = service.AddQuery("pcz", rd.XmlValue("pcz"));
            }

            Vysledek = new VakcinaceDavkaList();
            return Send(service, RequestMethod.GET, ResponseType.JSON);
        }

        internal int NacistDavku()
        {
            string service = "NacistDavku";
            using (ReaderXml rd = new ReaderXml(xmlData))
            {
                service = service + "/" + rd.XmlValue("id");
                service = service.AddQuery("pcz", rd.XmlValue("pcz"));
            }

            Vysledek = new VakcinaceDavkaView();
            return Send(service, RequestMethod.GET, ResponseType.JSON);
        }

        /// <summary>
        /// Uses DELETE, so Send also sends xmlData as the body, because only GET omits it.
        /// </summary>
        internal int SmazatDavku()
        {
            string service = "SmazatDavku";
            using (ReaderXml rd = new ReaderXml(xmlData))
            {
                service = service + "/" + rd.XmlValue("id");
                service = service.AddQuery("pcz", rd.XmlValue("pcz"));
            }

            Vysledek = new VakcinaceDelete();
            return Send(service, RequestMethod.DELETE, ResponseType.JSON);
        }

        internal int StavDavky()
        {
            string service = "StavDavky";
            string id = null;
            using (ReaderXml rd = new ReaderXml(xmlData))
            {
                id = rd.XmlValue("id");
                service = service + "/" + id;
                service = service.AddQuery("pcz", rd.XmlValue("pcz"));
            }

            // The id read here is also stored on the result object as ID.
            Vysledek = new VakcinaceStavDavky() { ID = id };
            return Send(service, RequestMethod.GET, ResponseType.JSON);
        }

        /// <summary>
        /// Passes all three values as query parameters with no path segment. cisloPacienta also
        /// becomes the result's ID.
        /// </summary>
        internal int OckovaciPrukaz()
        {
            string service = "OckovaciPrukaz";
            string cisloPacienta = null;
            using (ReaderXml rd = new ReaderXml(xmlData))
            {
                cisloPacienta = rd.XmlValue("cisloPacienta");
                service = service.AddQuery("cisloPacienta", cisloPacienta);
                service = service.AddQuery("pin", rd.XmlValue("pin"));
                service = service.AddQuery("pcz", rd.XmlValue("pcz"));
            }

            Vysledek = new VakcinaceOckovaciPrukaz() { ID = cisloPacienta };
            return Send(service, RequestMethod.GET, ResponseType.JSON);
        }

        internal int ChybyOdeslani()
        {
            string service = "ChybyOdeslani";
            using (ReaderXml rd = new ReaderXml(xmlData))
            {
                // The path segment here is the ico value, not id.
                service = service + "/" + rd.XmlValue("ico");
                service = service.AddQuery("pcz", rd.XmlValue("pcz"));
            }

            Vysledek = new VakcinaceChybyOdeslani();
            return Send(service, RequestMethod.GET, ResponseType.JSON);
        }

        #endregion

        public int Send(string services, RequestMethod reqMethod = RequestMethod.GET, ResponseType reqType = ResponseType.JSON)
        {
            Logger.Method();
            int result = 0;
            string webResult = null;
            try
            {
                // Only non-GET methods, here POST and DELETE, carry xmlData as the body.
                result = SendToServices.SendToService("api/v2/vakcinace", services, reqMethod, reqType, xmlUser.ToString(), reqMethod != RequestMethod.GET ? xmlData.ToString() : null, out webResult);
                Vysledek.Result.HttpResultCode = result;
                Vysledek.Result.HttpResult = webResult;
                // Read after each call. When it is not null, ToString and ToIStream write it
                // rather than Vysledek.
                exception = SendToServices.LastException;
                if (result == 0)
                {
                    Vysledek?.LoadFromString(webResult);
                }
            }
            catch (Exception ex)
            {
                // result keeps its value at the time of the throw, so a throw from SendToService
                // itself returns 0 with exception set.
                exception = ex;
                Logger.Exception(ex, false);
            }
            Logger.Result(
                new LoggerParams("webResult", webResult),
                new LoggerParams("result", result)
            );
            return result;
        }
    }
}
