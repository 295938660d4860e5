/*
 * Sends patient requests to the endpoints under "api/v2/pacienti" and keeps the outcome for the
 * caller to read back. The caller passes the user XML and the data XML to a constructor, then
 * calls one internal service method. That method reads its parameters from xmlData, builds a
 * relative path with query values, puts a new result object into Vysledek and calls Send. Send
 * forwards the user XML, and for non-GET methods the data XML as the body, records the status and
 * raw response on the result, keeps any exception, and loads the result on status 0. ToIStream or
 * ToString then serialize either that result or the stored exception.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

using valvivex.isin.logger;
using valvivex.isin.dto;
using valvivex.isin.Tools;
using valvivex.isin.Tools.XmlAdaptor;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace valvivex.isin.ocko
{
    /// <summary>
    /// One instance holds only the latest call: every service method replaces Vysledek and every
    /// Send replaces exception, so the output methods show the last request only.
    /// </summary>
    [ComVisible(false)]
    class PacientServices : IOckoServices, IDisposable
    {
        public Xml xmlUser { get; private set; }
        public Xml xmlData { get; private set; }
        /// <summary>
        /// Set by Send, either from SendToServices.LastException or from an exception thrown inside
        /// Send; when it is not null, both output methods write it instead of Vysledek.
        /// </summary>
        public Exception exception { get; private set; }
        /// <summary>
        /// Result object for the current call. A service method must assign it before calling Send,
        /// because Send writes its Result fields before loading the response.
        /// </summary>
        public IOckoObjects Vysledek { get; private set; }

        /// <summary>
        /// Both constructors parse the two inputs into Xml. xmlUser is sent on every request, and
        /// xmlData supplies the path and query values and, for non-GET calls, the body.
        /// </summary>
        public PacientServices(IStream xmlUser, IStream xmlData)
        {
            this.xmlUser = new Xml(xmlUser);
            this.xmlData = new Xml(xmlData);
        }

        public PacientServices(string xmlUser, string xmlData)
        {
            this.xmlUser = new Xml(xmlUser);
            this.xmlData = new Xml(xmlData);
        }

        /// <summary>
        /// Disposes the current result object and drops the references, so a service method must
        /// have set Vysledek before this runs.
        /// </summary>
        public void Dispose()
        {
            Vysledek.Dispose();
            exception = null;
            xmlUser = null;
            xmlData = null;
        }

        /// <summary>
        /// Writes the outcome to the caller's stream and returns a status. It returns 0 after
        /// writing the result, and also when Vysledek or its XML is null and nothing is written.
        /// When an exception is stored, it returns the code chosen by ExceptionWriter.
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
                // An error during serialization is logged and then written as error XML, so the
                // caller still gets a document and a code.
                Logger.Exception(ex, false);
                using (var ew = new ExceptionWriter(ex))
                {
                    ew.ToXml().ToIStream(xmlOutput);
                    return ew.ErrorCode;
                }
            }
        }

        /// <summary>
        /// Makes the same choice as ToIStream but returns the XML text. With no stored exception it
        /// returns null when Vysledek or its XML is null.
        /// </summary>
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

        #region PACIENT - SERVICES

        /// <summary>
        /// Looks up a patient by id. For id 123 the path is "VyhledatPacientaDleId/123", and
        /// AddQuery then adds the pcz value. This is the only search here that loads into
        /// PacientSearchResult.
        /// </summary>
        internal int VyhledatDleId()
        {
            string services = "";
            using (ReaderXml rd = new ReaderXml(xmlData))
            {
                string id = rd.XmlValue("id");
                services = "VyhledatPacientaDleId/" + id;
                services = services.AddQuery("pcz", rd.XmlValue("pcz"));
            }

            Vysledek = new PacientSearchResult();
            return Send(services, RequestMethod.GET, ResponseType.JSON);
        }

        internal int VyhledatDleJmenoPrijmeniRc()
        {
            string services = "";
            using (ReaderXml rd = new ReaderXml(xmlData))
            {
                string jmeno = rd.XmlValue("jmeno");
                string prijmeni = rd.XmlValue("prijmeni");
                // Slashes are removed from the rodneCislo value before it goes into the path, so
                // "010101/1234" becomes "0101011234". jmeno and prijmeni are joined into the path
                // as read.
                string rc = rd.XmlValue("rodneCislo").Replace("/", "");
                services = $"VyhledatDleJmenoPrijmeniRc/{jmeno}/{prijmeni}/{rc}";
                services = services.AddQuery("pcz", rd.XmlValue("pcz"));
            }

            Vysledek = new PacientVysledek();
            return Send(services, RequestMethod.GET, ResponseType.JSON);
        }

        internal int VyhledatDleJmenoPrijmeniDatumNarozeni()
        {
            string services = "";
            using (ReaderXml rd = new ReaderXml(xmlData))
            {
                string jmeno = rd.XmlValue("jmeno");
                string prijmeni = rd.XmlValue("prijmeni");
                string datumNarozeni = rd.XmlValue("datumNarozeni");
                services = $"VyhledatDleJmenoPrijmeniDatumNarozeni/{jmeno}/{prijmeni}/{datumNarozeni}";
                // zemeObcanstviKod and pcz both go through AddQuery after the three path segments.
                services = services.AddQuery("zemeObcanstviKod", rd.XmlValue("zemeObcanstviKod"));
                services = services.AddQuery("pcz", rd.XmlValue("pcz"));
            }

            Vysledek = new PacientVysledek();
            return Send(services, RequestMethod.GET, ResponseType.JSON);
        }

        internal int VyhledatCizinceDleCislaPojistence()
        {
            string services = "";
            using (ReaderXml rd = new ReaderXml(xmlData))
            {
                services = "VyhledatCizinceDleCislaPojistence/" + rd.XmlValue("cisloPojistence");
                services = services.AddQuery("pcz", rd.XmlValue("pcz"));
            }

            Vysledek = new PacientVysledek();
            return Send(services, RequestMethod.GET, ResponseType.JSON);
        }

        internal int VyhledatDleCislaObcanskehoPrukazu()
        {
            string services = "";
            using (ReaderXml rd = new ReaderXml(xmlData))
            {
                services = "VyhledatDleCislaObcanskehoPrukazu/" + rd.XmlValue("cisloObcanskehoPrukazu");
                services = services.AddQuery("jenCizince", rd.XmlValue("jenCizince"));
                services = services.AddQuery("pcz", rd.XmlValue("pcz"));
            }

            Vysledek = new PacientVysledek();
            return Send(services, RequestMethod.GET, ResponseType.JSON);
        }

        internal int VyhledatDleCislaPasu()
        {
            string services = "VyhledatDleCislaPasu";
            using (ReaderXml rd = new ReaderXml(xmlData))
            {
                services = "VyhledatDleCislaPasu/" + rd.XmlValue("cisloPasu");
                services = services.AddQuery("statVydani", rd.XmlValue("statVydani"));
                services = services.AddQuery("pcz", rd.XmlValue("pcz"));
            }

            Vysledek = new PacientVysledek();
            return Send(services, RequestMethod.GET, ResponseType.JSON);
        }

        /// <summary>
        /// Creation calls take no path parameters. Because the method is POST, Send posts the whole
        /// xmlData as the request body.
        /// </summary>
        internal int VytvorPacientaCizince()
        {
            string service = "VytvorPacientaCizince";
            Vysledek = new PacientResult();
            return Send(service, RequestMethod.POST, ResponseType.JSON);
        }

        internal int VytvorNovorozence()
        {
            string service = "VytvorNovorozence";
            Vysledek = new PacientResult();
            return Send(service, RequestMethod.POST, ResponseType.JSON);
        }

        internal int AktualizovatPacientaZROB()
        {
            string service = "AktualizovatPacientaZROB";
            using (ReaderXml rd = new ReaderXml(xmlData))
            {
                service = service + "/" + rd.XmlValue("id");
                // Here pcz is read from the nested pracovnik/pcz element rather than from a
                // top-level pcz as in the other methods. The call itself is a GET.
                service = service.AddQuery("pcz", rd.XmlValue("pracovnik/pcz"));
            }

            Vysledek = new AktualizovatPacientaVysledek();
            return Send(service, RequestMethod.GET, ResponseType.JSON);
        }

        #endregion

        /// <summary>
        /// The only call here that asks Send for ResponseType.TEXTPLAIN; the response text goes
        /// into PlainTextResult.
        /// </summary>
        internal int MapovaniId()
        {
            string service = "MapovaniId";
            using (ReaderXml rd = new ReaderXml(xmlData))
            {
                service = service + "/" + rd.XmlValue("id");
                service = service.AddQuery("pcz", rd.XmlValue("pcz"));
            }

            Vysledek = new valvivex.isin._Ockovani.DTo.Pacient.PlainTextResult();
            return Send(service, RequestMethod.GET, ResponseType.TEXTPLAIN);
        }

        /// <summary>
        /// Returns the status code from SendToService. Only 0 causes the response to be loaded into
        /// Vysledek; any other value leaves the raw response in Result.HttpResult for SaveToXml to
        /// pass on.
        /// </summary>
        public int Send(string services, RequestMethod reqMethod = RequestMethod.GET, ResponseType reqType = ResponseType.JSON)
        {
            Logger.Method();
            int result = 0;
            string webResult = null;
            try
            {
                // xmlData is sent as a body only when the method is not GET, because GET calls
                // carry their parameters in the path and query.
                result = SendToServices.SendToService("api/v2/pacienti", services, reqMethod, reqType, xmlUser.ToString(), reqMethod != RequestMethod.GET ? xmlData.ToString() : null, out webResult);
                // The code and raw response are stored before loading because the result's
                // SaveToXml uses HttpResultCode to choose between field output and the raw
                // response.
                Vysledek.Result.HttpResultCode = result;
                Vysledek.Result.HttpResult = webResult;
                // Taken from the sender after each call. ToIStream and ToString prefer it over
                // Vysledek whenever it is not null.
                exception = SendToServices.LastException;
                if (result == 0)
                {
                    Vysledek?.LoadFromString(webResult);
                }
            }
            catch (Exception ex)
            {
                // result keeps the value it had when the throw happened. A throw from
                // SendToService itself therefore returns 0, with exception set.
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
