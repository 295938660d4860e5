/*
 * Wraps patient search and patient creation calls to a remote REST service under
 * "api/v2/pacienti". Two XML documents are supplied at construction: xmlUser, sent as user context
 * on every request, and xmlData, the source of request fields. Each operation method reads fields
 * from xmlData to build a service path with query parameters, puts a fresh result wrapper in
 * Vysledek, and calls Send. Send records the HTTP code and raw response, stores any exception, and
 * parses the response only on success. The caller then reads the outcome through ToIStream or
 * ToString and finally calls Dispose.
 */
using valvivex.isin.logger;
using valvivex.isin.Tools.XmlAdaptor;
using valvivex.isin.ocko;
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Xml;
using System.Xml.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Runtime.Remoting.Metadata.W3cXsd2001;
using valvivex.isin.Tools;

namespace valvivex.isin.ockovani.modules.pacient
{
    /// <summary>
    /// Rozhraní služby Com PacientServices
    /// </summary>
    [Guid("A39D9DC7-B1AE-4816-8ECD-491CD9CCCC46")]
    [ComVisible(false)]
    internal class PacientServices : IOckoServices, IDisposable
    {


        #region Properties

        /// <summary>
        /// Sent through ToString as the user part of every request in Send, whatever the request
        /// method.
        /// </summary>
        public Xml xmlUser { get; private set; }

        /// <summary>
        /// Read by the operation methods for path and query values, and sent whole as the request
        /// body when the method is not GET.
        /// </summary>
        public Xml xmlData { get; private set; }

        /// <summary>
        /// Set by Send, either to SendToServices.LastException or to an exception caught there; a
        /// non-null value switches ToIStream and ToString to error output.
        /// </summary>
        public Exception Exception { get; private set; }

        /// <summary>
        /// Uchování dat z eOčka
        /// </summary>
        public IOckoDataWrapper Vysledek { get; private set; }

        #endregion


        #region Construcotr

        /// <summary>
        /// The IStream and string overloads only wrap their arguments in Xml and chain to the Xml
        /// constructor, so all three store their inputs the same way.
        /// </summary>
        public PacientServices(IStream xmlUser, IStream xmlData) : this(new Xml(xmlUser), new Xml(xmlData))
        {
        }
        public PacientServices(string xmlUser, string xmlData) : this(new Xml(xmlUser), new Xml(xmlData))
        {
        }
        public PacientServices(Xml xmlUser, Xml xmlData)
        {
            this.xmlUser = xmlUser;
            this.xmlData = xmlData;
        }

        #endregion

        #region Destructor

        /// <summary>
        /// Uvolnění XML dat
        /// </summary>
        public void Dispose()
        {
            // The result wrapper is released first, then the references are cleared; after this
            // the instance has no inputs for Send or output for ToIStream.
            Vysledek?.Dispose();
            Exception = null;
            xmlUser = null;
            xmlData = null;
        }

        #endregion


        #region

        /// <summary>
        /// Metoda ToIStream - převod vrácených dat z eOčka
        /// </summary>
        public int ToIStream(IStream xmlOutput)
        {
            try
            {
                // Success path. If Vysledek was never set, nothing is written to the stream and 0
                // is still returned.
                if (Exception == null)
                {
                    // The result is serialized under a "result" root element; the null-conditional
                    // chain skips the write when either the wrapper or its XML is null.
                    Vysledek?.SaveToXml($"result")?.ToIStream(xmlOutput);
                    return 0;
                }
                // Error path: the stored exception becomes XML in the same stream, and the
                // writer's ErrorCode, not 0, is returned.
                using (ExceptionWriter exceptionWriter = new ExceptionWriter(Exception))
                {
                    exceptionWriter.ToXml().ToIStream(xmlOutput);
                    return exceptionWriter.ErrorCode;
                }
            }
            catch (Exception ex)
            {
                // An exception raised while producing output is logged and reported in place of
                // any stored one.
                Logger.Exception(ex,false);
                using (ExceptionWriter exceptionWriter = new ExceptionWriter(ex))
                {
                    exceptionWriter.ToXml().ToIStream(xmlOutput);
                    return exceptionWriter.ErrorCode;
                }
            }
        }

        /// <summary>
        /// Metoda ToString - převod vrácených dat z eOčka
        /// </summary>
        public new string ToString()
        {
            try
            {
                if (Exception == null)
                {
                    // Returns null when Vysledek is null or produces no XML.
                    return Vysledek?.SaveToXml($"result")?.ToString();
                }
                using (ExceptionWriter exceptionWriter = new ExceptionWriter(Exception))
                {
                    return exceptionWriter.ToXmlAsString();
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex,false);
                using (ExceptionWriter exceptionWriter = new ExceptionWriter(ex))
                {
                    return exceptionWriter.ToXmlAsString();
                }
            }
        }

        #endregion


        #region Function

        /// <summary>
        /// Example: id "42" gives the path "VyhledatPacientaDleId/42", then pcz is added through
        /// AddQuery. Unlike the other searches, this one parses into PacientSearchResultW.
        /// </summary>
        internal int VyhledatDleId()
        {
            string service = "";
            using (ReaderXml rXml = new ReaderXml(xmlData))
            {
                string id = rXml.XmlValue("id", "");
                service = $"VyhledatPacientaDleId/{id}";
                service = service.AddQuery("pcz", rXml.XmlValue("pcz", ""));
            }
            // Vysledek must be set before Send, because Send writes Vysledek.Result directly.
            Vysledek = new PacientSearchResultW();
            return Send(service, RequestMethod.GET, ResponseType.JSON);
        }


        internal int VyhledatDleJmenoPrijmeniRc()
        {
            string service = "";
            using (ReaderXml rXml = new ReaderXml(xmlData))
            {
                string jmeno = rXml.XmlValue("jmeno", "");
                string prijmeni = rXml.XmlValue("prijmeni", "");
                // Slashes are stripped so the birth number stays one path segment; "785012/1234"
                // becomes "7850121234".
                string rodneCislo = rXml.XmlValue("rodneCislo", "").Replace("/","");
                // Values go into the path exactly as read, so a missing field falls back to "" and
                // leaves an empty segment, such as "VyhledatDleJmenoPrijmeniRc///".
                service = $"VyhledatDleJmenoPrijmeniRc/{jmeno}/{prijmeni}/{rodneCislo}";
                service = service.AddQuery("pcz", rXml.XmlValue("pcz", ""));
            }
            Vysledek = new PacientVysledekW();
            return Send(service, RequestMethod.GET, ResponseType.JSON);
        }


        internal int VyhledatDleJmenoPrijmeniDatumNarozeni()
        {
            string service = "";
            using (ReaderXml rXml = new ReaderXml(xmlData))
            {
                string jmeno = rXml.XmlValue("jmeno", "");
                string prijmeni = rXml.XmlValue("prijmeni", "");
                string datumNarozeni = rXml.XmlValue("datumNarozeni", "");
                service = $"VyhledatDleJmenoPrijmeniDatumNarozeni/{jmeno}/{prijmeni}/{datumNarozeni}";
                // Two query parameters are added in turn, zemeObcanstviKod first and then pcz.
                service = service.AddQuery("zemeObcanstviKod", rXml.XmlValue("zemeObcanstviKod", ""));
                service = service.AddQuery("pcz", rXml.XmlValue("pcz", ""));
            }
            Vysledek = new PacientVysledekW();
            return Send(service, RequestMethod.GET, ResponseType.JSON);
        }


        internal int VyhledatCizinceDleCislaPojistence()
        {
            string service = "";
            using (ReaderXml rXml = new ReaderXml(xmlData))
            {
                service = $"VyhledatCizinceDleCislaPojistence/{rXml.XmlValue("cisloPojistence", "")}";
                service = service.AddQuery("pcz", rXml.XmlValue("pcz", ""));
            }
            Vysledek = new PacientVysledekW();
            return Send(service, RequestMethod.GET, ResponseType.JSON);
        }


        internal int VyhledatDleCislaObcanskehoPrukazu()
        {
            string service = "";
            using (ReaderXml rXml = new ReaderXml(xmlData))
            {
                service = $"VyhledatDleCislaObcanskehoPrukazu/{rXml.XmlValue("cisloObcanskehoPrukazu", "")}";
                // jenCizince is passed through as the raw text from xmlData, with no conversion to
                // a boolean.
                service = service.AddQuery("jenCizince", rXml.XmlValue("jenCizince", ""));
                service = service.AddQuery("pcz", rXml.XmlValue("pcz", ""));
            }
            Vysledek = new PacientVysledekW();
            return Send(service, RequestMethod.GET, ResponseType.JSON);
        }


        internal int VyhledatDleCislaPasu()
        {
            string service = "VyhledatDleCislaPasu";
            using (ReaderXml rXml = new ReaderXml(xmlData))
            {
                service = $"VyhledatDleCislaPasu/{rXml.XmlValue("cisloPasu", "")}";
                service = service.AddQuery("statVydani", rXml.XmlValue("statVydani", ""));
                service = service.AddQuery("pcz", rXml.XmlValue("pcz", ""));
            }
            Vysledek = new PacientVysledekW();
            return Send(service, RequestMethod.GET, ResponseType.JSON);
        }


        /// <summary>
        /// Builds no path parameters; the whole xmlData travels as the POST body, because Send
        /// attaches the body for any non-GET method.
        /// </summary>
        internal int VytvorPacientaCizince()
        {
            string service = "VytvorPacientaCizince";

            Vysledek = new PacientResultW();
            return Send(service, RequestMethod.POST, ResponseType.JSON);
        }


        internal int VytvorNovorozence()
        {
            string service = "VytvorNovorozence";

            Vysledek = new PacientResultW();
            return Send(service, RequestMethod.POST, ResponseType.JSON);
        }


        /// <summary>
        /// Puts the id into the path like the others, but reads pcz from the nested "pracovnik/pcz"
        /// element rather than a top-level "pcz".
        /// </summary>
        internal int AktualizovatPacientaZROB()
        {
            string service = "AktualizovatPacientaZROB";
            using (ReaderXml rXml = new ReaderXml(xmlData))
            {
                service = $"{service}/{rXml.XmlValue("id", "")}";
                service = service.AddQuery("pcz", rXml.XmlValue("pracovnik/pcz", ""));
            }
            Vysledek = new AktualizovatPacientaVysledekW();
            return Send(service, RequestMethod.GET, ResponseType.JSON);
        }


        /// <summary>
        /// The only operation that expects a plain-text response, so it pairs PlainTextResultW with
        /// ResponseType.TEXTPLAIN.
        /// </summary>
        internal int MapovaniId()
        {
            string service = "MapovaniId";
            using (ReaderXml rXml = new ReaderXml(xmlData))
            {
                service = $"{service}/{rXml.XmlValue("id", "")}";
                service = service.AddQuery("pcz", rXml.XmlValue("pcz", ""));
            }
            Vysledek = new PlainTextResultW();
            return Send(service, RequestMethod.GET, ResponseType.TEXTPLAIN);
        }

        #endregion


        #region Send From Provider

        /// <summary>
        /// Metoda <c>send</c> slouží pro spojení serveru a posílání požadavků.
        /// </summary>
        public int Send(string services, RequestMethod reqMethod = RequestMethod.GET, ResponseType reqType = ResponseType.JSON)
        {
            Logger.Method();
            // A return of 0 from SendToService marks success; it is the only value that makes the
            // response get parsed.
            int ret = 0;
            string sendResult = null;
                  
            try
            {
              // Only a method other than GET sends xmlData as the body; with the GET default the
              // data travels only in the path and query built by the caller.
              ret = SendToServices.SendToService("api/v2/pacienti", services, reqMethod, reqType, xmlUser.ToString(), reqMethod != RequestMethod.GET ? xmlData.ToString() : null, out sendResult);

                // The HTTP code and raw response are recorded even on failure, so they stay
                // available for inspection. A null Vysledek throws here, and the catch below
                // stores that exception.
                Vysledek.Result.HttpResultCode = ret;
                Vysledek.Result.HttpResult = sendResult;

                // Replaces any exception left from an earlier call on this instance with the
                // transport's last exception.
                Exception = SendToServices.LastException;
                if (ret == 0)
                {
                    // On a nonzero code the wrapper keeps only the Result fields set above and no
                    // parsed data.
                    Vysledek?.LoadFromString(sendResult);
                }
                
            }
            catch (Exception ex1)
            {
                // If SendToService itself throws, ret is still 0 when returned, so the failure
                // shows only through Exception, and ToIStream or ToString then reports it.
                Exception = ex1;
                Logger.Exception(ex1, false);
            }
            // Logs the raw response and the code on both the success and failure paths.
            Logger.Result(new LoggerParams("webResult", sendResult), new LoggerParams("result", ret));
            return ret;
        }
        #endregion
    }
}
