/*
 * Exposes vaccination and contraindication operations as pairs of methods: an IStream entry point
 * converts the user and request streams to strings, calls its string counterpart and writes the
 * resulting text back into the output stream. Each string method logs its inputs and pulls the
 * fields it needs from the request XML with ReaderXml. It then builds a relative URI from path
 * segments or query parameters, passes it through AppendUriOnPracovnik with the user XML, and
 * sends it with SendToServices.SendToService under api/v1/vakcinace. The class has no fields, so
 * calls share no state and need no set order. Exceptions raised inside each try are logged and
 * turned by ExceptionWriter into XML error text plus an error code, and a few methods then
 * reinterpret specific service error replies.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using valvivex.Tools;
using valvivex.isin.logger;
using Newtonsoft.Json.Linq;
using System.Xml.Linq;

namespace valvivex.isin
{
    /// <summary>
    /// ComVisible(false) keeps this class out of COM type export and registration even though it
    /// carries a fixed Guid, so COM clients cannot see it through this assembly's type library.
    /// </summary>
    [ComVisible(false)]
    [Guid("44DCFA79-3DA7-49EA-9629-7F4FAD896EFF")]
    public class ApiIsinVakcinace
    {
        #region NacistVakcinaciDleId

        /// <summary>
        /// COM-facing wrapper. Both input streams are converted to strings with StreamConventor,
        /// the string method does all the work, and its text is written into xmlOutput. Its integer
        /// code is returned unchanged. Every other Xml method in this class follows the same three
        /// steps, so a change to stream handling here has to be repeated in each of them.
        /// </summary>
        public int NacistVakcinaciDleIdXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            string xmlRet;
            int ret = NacistVakcinaciDleIdStr(StreamConventor.ToString(xmlUser), StreamConventor.ToString(xmlData), out xmlRet);

            // xmlRet is assigned on both the success and the exception path of the string method,
            // so the output stream is written even when the returned code signals an error.
            StreamConventor.StringToIStream(xmlOutput, xmlRet);

            return ret;
        }

        /// <summary>
        /// Loads one vaccination by its id. The id value from xmlData becomes the last path segment
        /// of a GET request whose JSON reply comes back in xmlOutput. For example, an id of 15
        /// gives NacistVakcinaciDleId/15 before AppendUriOnPracovnik extends it. The return value
        /// is the code from SendToService, or the ExceptionWriter code if an exception is raised.
        /// </summary>
        public int NacistVakcinaciDleIdStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            // Inputs are logged before any parsing, so a request that fails later still leaves a
            // record of what was received.
            Logger.MethodAndTrace(new LoggerParams("xmlUser", xmlUser), new LoggerParams("xmlData", xmlData));

            int ret = 0;
            // If XmlValue yields an empty string or null, interpolation inserts nothing and the
            // URI ends in a bare slash, which is still sent.
            string vakcinaceId = "";

            // The reader is disposed as soon as the value is read. It sits outside the try, so
            // anything ReaderXml throws is not turned into an error code here and reaches the
            // caller instead.
            using (ReaderXml reader = new ReaderXml(xmlData))
            {
                vakcinaceId = reader.XmlValue("id");
            }

            try
            {
                // The value is interpolated without URL escaping, so it must already be usable as
                // a path segment.
                string uri = $"NacistVakcinaciDleId/{vakcinaceId}";
                // AppendUriOnPracovnik is applied to the finished relative URI using xmlUser and
                // returns the string that is actually sent. It must stay after every path segment
                // and query parameter is in place.
                uri = MainComStarter.AppendUriOnPracovnik(uri, xmlUser);
                // GET with null in the body position, which the create methods fill with a
                // JObject. ResponseType.JSON selects how the reply is handled, and the final true
                // is passed through as every other call in this class does. SendToService assigns
                // xmlOutput through its out parameter.
                ret = SendToServices.SendToService("api/v1/vakcinace", uri,
                    RequestMethod.GET, ResponseType.JSON, xmlUser, null,
                    out xmlOutput, null, true);
            }
            catch (Exception ex)
            {
                // Any exception from building or sending the request is logged first.
                // ExceptionWriter then supplies both the XML error text for xmlOutput and the code
                // for ret, which also satisfies the out-parameter rule on this path.
                Logger.Exception(ex);
                using (ExceptionWriter err = new ExceptionWriter(ex))
                {
                    xmlOutput = err.ToXmlAsString();
                    ret = err.ErrorCode;
                }
            }

            // Logs exactly what the caller will receive, including converted error text and codes.
            Logger.ResultAndTrace(new LoggerParams("xmlOutput", xmlOutput), new LoggerParams("return", ret.ToString()));
            return ret;
        }

        #endregion NacistVakcinaciDleId

        #region NacistVakcinacePacienta

        public int NacistVakcinacePacientaXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            string xmlRet;
            int ret = NacistVakcinacePacientaStr(StreamConventor.ToString(xmlUser), StreamConventor.ToString(xmlData), out xmlRet);

            StreamConventor.StringToIStream(xmlOutput, xmlRet);

            return ret;
        }

        /// <summary>
        /// Lists a patient's vaccinations. Same flow as NacistVakcinaciDleIdStr, but it reads
        /// pacientId rather than id, so a request carrying only id produces an empty trailing
        /// segment. For example, pacientId 7 gives NacistVakcinacePacienta/7.
        /// </summary>
        public int NacistVakcinacePacientaStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            Logger.MethodAndTrace(new LoggerParams("xmlUser", xmlUser), new LoggerParams("xmlData", xmlData));

            int ret = 0;
            string pacientId = "";

            using (ReaderXml reader = new ReaderXml(xmlData))
            {
                pacientId = reader.XmlValue("pacientId");
            }

            try
            {
                string uri = $"NacistVakcinacePacienta/{pacientId}";
                uri = MainComStarter.AppendUriOnPracovnik(uri, xmlUser);
                ret = SendToServices.SendToService("api/v1/vakcinace", uri,
                    RequestMethod.GET, ResponseType.JSON, xmlUser, null,
                    out xmlOutput, null, true);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                using (ExceptionWriter err = new ExceptionWriter(ex))
                {
                    xmlOutput = err.ToXmlAsString();
                    ret = err.ErrorCode;
                }
            }

            Logger.ResultAndTrace(new LoggerParams("xmlOutput", xmlOutput), new LoggerParams("return", ret.ToString()));
            return ret;
        }

        #endregion NacistVakcinacePacienta

        #region NacistMojeOckovani

        public int NacistMojeOckovaniXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            string xmlRet;
            int ret = NacistMojeOckovaniStr(StreamConventor.ToString(xmlUser), StreamConventor.ToString(xmlData), out xmlRet);

            StreamConventor.StringToIStream(xmlOutput, xmlRet);

            return ret;
        }

        /// <summary>
        /// Loads vaccinations for a date range given as two path segments, datumOd first and
        /// datumDo second. Values are inserted as read, so the service receives whatever text
        /// format xmlData holds. For example, values A and B give NacistMojeOckovani/A/B. An empty
        /// datumOd gives NacistMojeOckovani//B.
        /// </summary>
        public int NacistMojeOckovaniStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            Logger.MethodAndTrace(new LoggerParams("xmlUser", xmlUser), new LoggerParams("xmlData", xmlData));

            int ret = 0;
            // This pre-assignment is always overwritten, either by SendToService or by the catch
            // block. It only matters if code is later inserted before the try.
            xmlOutput = "";
            string jsDatumOd = "";
            string jsDatumDo = "";

            using (ReaderXml reader = new ReaderXml(xmlData))
            {
                jsDatumOd = reader.XmlValue("datumOd");
                jsDatumDo = reader.XmlValue("datumDo");
            }

            try
            {
                // The segment order is fixed by this template, so swapping the fields in xmlData
                // silently swaps the range ends.
                string uri = $"NacistMojeOckovani/{jsDatumOd}/{jsDatumDo}";
                uri = MainComStarter.AppendUriOnPracovnik(uri, xmlUser);
                ret = SendToServices.SendToService("api/v1/vakcinace", uri,
                    RequestMethod.GET, ResponseType.JSON, xmlUser, null,
                    out xmlOutput, null, true);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                using (ExceptionWriter err = new ExceptionWriter(ex))
                {
                    xmlOutput = err.ToXmlAsString();
                    ret = err.ErrorCode;
                }
            }

            Logger.ResultAndTrace(new LoggerParams("xmlOutput", xmlOutput), new LoggerParams("return", ret.ToString()));
            return ret;
        }

        #endregion NacistMojeOckovani

        #region SmazatDavku

        public int SmazatDavkuXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            string xmlRet;
            int ret = SmazatDavkuStr(StreamConventor.ToString(xmlUser), StreamConventor.ToString(xmlData), out xmlRet);

            StreamConventor.StringToIStream(xmlOutput, xmlRet);

            return ret;
        }

        /// <summary>
        /// Deletes a dose by id. Unlike the load methods, it uses POST with no body, and the id
        /// travels only in the path, for example SmazatDavku/42.
        /// </summary>
        public int SmazatDavkuStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            Logger.MethodAndTrace(new LoggerParams("xmlUser", xmlUser), new LoggerParams("xmlData", xmlData));

            string id;

            // Braceless using: the reader is disposed right after the single read. It is again
            // outside the try, so reader failures propagate to the caller.
            using (ReaderXml r = new ReaderXml(xmlData))
                id = r.XmlValue("id");

            int ret = 0;

            try
            {
                string uri = $"SmazatDavku/{id}";
                uri = MainComStarter.AppendUriOnPracovnik(uri, xmlUser);
                // POST with JSON reply handling. The null body means the deletion is fully
                // described by the URI.
                ret = SendToServices.SendToService("api/v1/vakcinace", uri, RequestMethod.POST, ResponseType.JSON, xmlUser, null, out xmlOutput, null, true);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                using (ExceptionWriter err = new ExceptionWriter(ex))
                {
                    xmlOutput = err.ToXmlAsString();
                    ret = err.ErrorCode;
                }
            }

            Logger.ResultAndTrace(new LoggerParams("xmlOutput", xmlOutput), new LoggerParams("return", ret.ToString()));
            return ret;
        }

        #endregion SmazatDavku

        #region VytvorNeboZmenVakcinaci

        public int VytvorNeboZmenVakcinaciXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            string xmlRet;
            int ret = VytvorNeboZmenVakcinaciStr(StreamConventor.ToString(xmlUser), StreamConventor.ToString(xmlData), out xmlRet);

            StreamConventor.StringToIStream(xmlOutput, xmlRet);

            return ret;
        }

        /// <summary>
        /// Creates or updates a vaccination. Instead of reading single fields, the whole xmlData is
        /// converted to a JObject by VakcinaceData.VakcinaceXmlToJson and sent as the POST body to
        /// a fixed action name.
        /// </summary>
        public int VytvorNeboZmenVakcinaciStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            Logger.MethodAndTrace(new LoggerParams("xmlUser", xmlUser), new LoggerParams("xmlData", xmlData));

            int ret = 0;
            try
            {
                // The out argument on the next line replaces this instance, so the object created
                // here is never used by SendToService.
                JObject json = new JObject();

                // The conversion runs inside the try, so a malformed or incomplete xmlData is
                // returned as an ExceptionWriter error code rather than thrown to the caller.
                VakcinaceData.VakcinaceXmlToJson(xmlData, out json);

                // The URI is the bare action name and is not passed through AppendUriOnPracovnik,
                // unlike the path-based methods. xmlUser still goes to SendToService directly. The
                // json object fills the body position left null elsewhere.
                ret = SendToServices.SendToService("api/v1/vakcinace", "VytvorNeboZmenVakcinaci", RequestMethod.POST, ResponseType.JSON, xmlUser, null, out xmlOutput, json, true);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                using (ExceptionWriter err = new ExceptionWriter(ex))
                {
                    xmlOutput = err.ToXmlAsString();
                    ret = err.ErrorCode;
                }
            }

            Logger.ResultAndTrace(new LoggerParams("xmlOutput", xmlOutput), new LoggerParams("return", ret.ToString()));
            return ret;
        }

        #endregion VytvorNeboZmenVakcinaci

        #region VytvorNeboZmenDavku

        public int VytvorNeboZmenDavkuXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            string xmlRet;
            int ret = VytvorNeboZmenDavkuStr(StreamConventor.ToString(xmlUser), StreamConventor.ToString(xmlData), out xmlRet);

            StreamConventor.StringToIStream(xmlOutput, xmlRet);

            return ret;
        }

        /// <summary>
        /// Creates or updates a single dose. Same shape as VytvorNeboZmenVakcinaciStr, but the body
        /// comes from VakcinaceData.DavkaXmlToJson and the action name is VytvorNeboZmenDavku.
        /// </summary>
        public int VytvorNeboZmenDavkuStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            Logger.MethodAndTrace(new LoggerParams("xmlUser", xmlUser), new LoggerParams("xmlData", xmlData));

            int ret = 0;
            try
            {
                JObject json = new JObject();

                // Any exception here is converted to an error code by the catch below, as in the
                // vaccination variant.
                VakcinaceData.DavkaXmlToJson(xmlData, out json);

                ret = SendToServices.SendToService("api/v1/vakcinace", "VytvorNeboZmenDavku", RequestMethod.POST, ResponseType.JSON, xmlUser, null, out xmlOutput, json, true);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                using (ExceptionWriter err = new ExceptionWriter(ex))
                {
                    xmlOutput = err.ToXmlAsString();
                    ret = err.ErrorCode;
                }
            }

            Logger.ResultAndTrace(new LoggerParams("xmlOutput", xmlOutput), new LoggerParams("return", ret.ToString()));
            return ret;
        }

        #endregion VytvorNeboZmenDavku

        #region ZmenStavVakcinace

        public int ZmenStavVakcinaceXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            string xmlRet;
            int ret = ZmenStavVakcinaceStr(StreamConventor.ToString(xmlUser), StreamConventor.ToString(xmlData), out xmlRet);

            StreamConventor.StringToIStream(xmlOutput, xmlRet);

            return ret;
        }

        /// <summary>
        /// Metoda vraci result s hodnotou 0, pokud byla operace vykonana uspesne. 
        /// V opacnem pripade je nastavena chybova hodnota.
        /// </summary>
        public int ZmenStavVakcinaceStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            Logger.MethodAndTrace(new LoggerParams("xmlUser", xmlUser), new LoggerParams("xmlData", xmlData));

            int ret = 0;
            string id;
            string stavVakcinace;

            // Both values are read in one reader pass. Reading happens before the try, so reader
            // failures are not converted to error codes.
            using (ReaderXml reader = new ReaderXml(xmlData))
            {
                id = reader.XmlValue("id");
                stavVakcinace = reader.XmlValue("stavVakcinace");
            }

            try
            {
                // The id comes first and the new state second. For example, id 3 with state X
                // gives ZmenStavVakcinace/3/X. The state text is inserted unescaped, so it must be
                // valid as a path segment.
                string uri = $"ZmenStavVakcinace/{id}/{stavVakcinace}";
                uri = MainComStarter.AppendUriOnPracovnik(uri, xmlUser);
                // State changes are sent as POST with no body. The existing summary's success
                // value of 0 is whatever this call, or ExceptionWriter on failure, produces.
                ret = SendToServices.SendToService("api/v1/vakcinace", uri, RequestMethod.POST, ResponseType.JSON, xmlUser, null, out xmlOutput, null, true);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                using (ExceptionWriter err = new ExceptionWriter(ex))
                {
                    xmlOutput = err.ToXmlAsString();
                    ret = err.ErrorCode;
                }
            }

            Logger.ResultAndTrace(new LoggerParams("xmlOutput", xmlOutput), new LoggerParams("return", ret.ToString()));
            return ret;
        }

        #endregion ZmenStavVakcinace

        #region NacistOckovaciPrukazPdf

        public int NacistOckovaciPrukazPdfXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            string xmlRet;
            // The reply of the string method is text even for a PDF request, and it is written
            // into the stream as a string like every other result.
            int ret = NacistOckovaciPrukazPdfStr(StreamConventor.ToString(xmlUser), StreamConventor.ToString(xmlData), out xmlRet);

            StreamConventor.StringToIStream(xmlOutput, xmlRet);

            return ret;
        }

        /// <summary>
        /// Fetches a patient's vaccination record as PDF. The only difference from the JSON loaders
        /// is ResponseType.PDF, which tells SendToService how to handle the reply that ends up in
        /// xmlOutput.
        /// </summary>
        public int NacistOckovaciPrukazPdfStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            Logger.MethodAndTrace(new LoggerParams("xmlUser", xmlUser), new LoggerParams("xmlData", xmlData));

            int ret = 0;
            string pacientId = "";

            using (ReaderXml reader = new ReaderXml(xmlData))
            {
                // The patient is identified by pacientId here, matching NacistVakcinacePacientaStr
                // rather than the methods that read id.
                pacientId = reader.XmlValue("pacientId");
            }

            try
            {
                string uri = $"NacistOckovaciPrukazPdf/{pacientId}";
                uri = MainComStarter.AppendUriOnPracovnik(uri, xmlUser);
                ret = SendToServices.SendToService("api/v1/vakcinace", uri,
                    RequestMethod.GET, ResponseType.PDF, xmlUser, null,
                    out xmlOutput, null, true);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                using (ExceptionWriter err = new ExceptionWriter(ex))
                {
                    xmlOutput = err.ToXmlAsString();
                    ret = err.ErrorCode;
                }
            }

            Logger.ResultAndTrace(new LoggerParams("xmlOutput", xmlOutput), new LoggerParams("return", ret.ToString()));
            return ret;
        }

        #endregion NacistOckovaciPrukazPdf

        #region NacistVakcinaceCertifikatPdf

        public int NacistVakcinaceCertifikatPdfXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            string xmlRet;
            int ret = NacistVakcinaceCertifikatPdfStr(StreamConventor.ToString(xmlUser), StreamConventor.ToString(xmlData), out xmlRet);

            StreamConventor.StringToIStream(xmlOutput, xmlRet);

            return ret;
        }

        /// <summary>
        /// Fetches a certificate PDF for one vaccination. The key is vakcinaceId, not id as in
        /// NacistVakcinaciDleIdStr, so the two requests need different XML shapes.
        /// </summary>
        public int NacistVakcinaceCertifikatPdfStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            Logger.MethodAndTrace(new LoggerParams("xmlUser", xmlUser), new LoggerParams("xmlData", xmlData));

            int ret = 0;
            string idVakcinace = "";

            using (ReaderXml reader = new ReaderXml(xmlData))
            {
                idVakcinace = reader.XmlValue("vakcinaceId");
            }

            try
            {
                string uri = $"NacistVakcinaceCertifikatPdf/{idVakcinace}";
                uri = MainComStarter.AppendUriOnPracovnik(uri, xmlUser);
                ret = SendToServices.SendToService("api/v1/vakcinace", uri,
                    RequestMethod.GET, ResponseType.PDF, xmlUser, null,
                    out xmlOutput, null, true);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                using (ExceptionWriter err = new ExceptionWriter(ex))
                {
                    xmlOutput = err.ToXmlAsString();
                    ret = err.ErrorCode;
                }
            }

            Logger.ResultAndTrace(new LoggerParams("xmlOutput", xmlOutput), new LoggerParams("return", ret.ToString()));
            return ret;
        }

        #endregion NacistVakcinaceCertifikatPdf

        #region PridatNaOckovaciSeznam

        public int PridatNaOckovaciSeznamXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            string xmlRet;
            int ret = PridatNaOckovaciSeznamStr(StreamConventor.ToString(xmlUser), StreamConventor.ToString(xmlData), out xmlRet);

            StreamConventor.StringToIStream(xmlOutput, xmlRet);

            return ret;
        }

        /// <summary>
        /// Adds a patient to the vaccination list with a planned date. The patient is read from the
        /// id field. The date goes into a query parameter rather than the path, so
        /// AppendUriOnPracovnik receives a URI that already has a query part.
        /// </summary>
        public int PridatNaOckovaciSeznamStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            Logger.MethodAndTrace(new LoggerParams("xmlUser", xmlUser), new LoggerParams("xmlData", xmlData));

            int ret = 0;
            string pacientId;
            string datum;

            using (ReaderXml reader = new ReaderXml(xmlData))
            {
                pacientId = reader.XmlValue("id");
                datum = reader.XmlValue("datum");
            }

            try
            {
                // For example, id 7 and datum D give
                // PridatNaOckovaciSeznam/7?datumPlanovanehoOckovani=D. An empty datum still sends
                // the parameter with no value.
                string uri = $"PridatNaOckovaciSeznam/{pacientId}?datumPlanovanehoOckovani={datum}";
                uri = MainComStarter.AppendUriOnPracovnik(uri, xmlUser);
                ret = SendToServices.SendToService("api/v1/vakcinace", uri,
                    RequestMethod.POST, ResponseType.JSON, xmlUser, null,
                    out xmlOutput, null, true);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                using (ExceptionWriter err = new ExceptionWriter(ex))
                {
                    xmlOutput = err.ToXmlAsString();
                    ret = err.ErrorCode;
                }
            }

            Logger.ResultAndTrace(new LoggerParams("xmlOutput", xmlOutput), new LoggerParams("return", ret.ToString()));
            return ret;
        }

        #endregion PridatNaOckovaciSeznam

        #region JeMoznePridatPacientaNaOckovaciSeznam

        public int JeMoznePridatPacientaNaOckovaciSeznamXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            string xmlRet;
            int ret = JeMoznePridatPacientaNaOckovaciSeznamStr(StreamConventor.ToString(xmlUser), StreamConventor.ToString(xmlData), out xmlRet);

            StreamConventor.StringToIStream(xmlOutput, xmlRet);

            return ret;
        }

        /// <summary>
        /// Asks whether the patient, read from the id field, can be placed on the list. This is a
        /// GET with no body, and the answer is in the JSON reply, not in the return code.
        /// </summary>
        public int JeMoznePridatPacientaNaOckovaciSeznamStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            Logger.MethodAndTrace(new LoggerParams("xmlUser", xmlUser), new LoggerParams("xmlData", xmlData));

            int ret = 0;
            string pacientId;

            using (ReaderXml reader = new ReaderXml(xmlData))
            {
                pacientId = reader.XmlValue("id");
            }

            try
            {
                string uri = $"JeMoznePridatPacientaNaOckovaciSeznam/{pacientId}";
                uri = MainComStarter.AppendUriOnPracovnik(uri, xmlUser);
                ret = SendToServices.SendToService("api/v1/vakcinace", uri,
                    RequestMethod.GET, ResponseType.JSON, xmlUser, null,
                    out xmlOutput, null, true);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                using (ExceptionWriter err = new ExceptionWriter(ex))
                {
                    xmlOutput = err.ToXmlAsString();
                    ret = err.ErrorCode;
                }
            }

            Logger.ResultAndTrace(new LoggerParams("xmlOutput", xmlOutput), new LoggerParams("return", ret.ToString()));
            return ret;
        }

        #endregion JeMoznePridatPacientaNaOckovaciSeznam

        #region ZmenitDatumPlanovanehoOckovani

        public int ZmenitDatumPlanovanehoOckovaniXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            string xmlRet;
            int ret = ZmenitDatumPlanovanehoOckovaniStr(StreamConventor.ToString(xmlUser), StreamConventor.ToString(xmlData), out xmlRet);

            StreamConventor.StringToIStream(xmlOutput, xmlRet);

            return ret;
        }

        /// <summary>
        /// Changes the planned date for a listed patient. It has the same field reading and URI
        /// shape as PridatNaOckovaciSeznamStr, differing only in the action segment. Both go to the
        /// service as POST.
        /// </summary>
        public int ZmenitDatumPlanovanehoOckovaniStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            Logger.MethodAndTrace(new LoggerParams("xmlUser", xmlUser), new LoggerParams("xmlData", xmlData));

            int ret = 0;
            string pacientId;
            string datum;

            using (ReaderXml reader = new ReaderXml(xmlData))
            {
                pacientId = reader.XmlValue("id");
                datum = reader.XmlValue("datum");
            }

            try
            {
                // The query parameter name is shared with PridatNaOckovaciSeznam, so a change to
                // it on the service side affects both templates.
                string uri = $"ZmenitDatumPlanovanehoOckovani/{pacientId}?datumPlanovanehoOckovani={datum}";
                uri = MainComStarter.AppendUriOnPracovnik(uri, xmlUser);
                ret = SendToServices.SendToService("api/v1/vakcinace", uri,
                    RequestMethod.POST, ResponseType.JSON, xmlUser, null,
                    out xmlOutput, null, true);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                using (ExceptionWriter err = new ExceptionWriter(ex))
                {
                    xmlOutput = err.ToXmlAsString();
                    ret = err.ErrorCode;
                }
            }

            Logger.ResultAndTrace(new LoggerParams("xmlOutput", xmlOutput), new LoggerParams("return", ret.ToString()));
            return ret;
        }

        #endregion ZmenitDatumPlanovanehoOckovani

        #region OdebratPacientaZOckovacihoSeznamu

        public int OdebratPacientaZOckovacihoSeznamuXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            string xmlRet;
            int ret = OdebratPacientaZOckovacihoSeznamuStr(StreamConventor.ToString(xmlUser), StreamConventor.ToString(xmlData), out xmlRet);

            StreamConventor.StringToIStream(xmlOutput, xmlRet);

            return ret;
        }

        /// <summary>
        /// Removes the patient, read from id, from the list using a POST with no body, for example
        /// OdebratPacientaZOckovacihoSeznamu/7.
        /// </summary>
        public int OdebratPacientaZOckovacihoSeznamuStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            Logger.MethodAndTrace(new LoggerParams("xmlUser", xmlUser), new LoggerParams("xmlData", xmlData));

            int ret = 0;
            string pacientId;

            using (ReaderXml reader = new ReaderXml(xmlData))
            {
                pacientId = reader.XmlValue("id");
            }

            try
            {
                string uri = $"OdebratPacientaZOckovacihoSeznamu/{pacientId}";
                uri = MainComStarter.AppendUriOnPracovnik(uri, xmlUser);
                ret = SendToServices.SendToService("api/v1/vakcinace", uri,
                    RequestMethod.POST, ResponseType.JSON, xmlUser, null,
                    out xmlOutput, null, true);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                using (ExceptionWriter err = new ExceptionWriter(ex))
                {
                    xmlOutput = err.ToXmlAsString();
                    ret = err.ErrorCode;
                }
            }

            Logger.ResultAndTrace(new LoggerParams("xmlOutput", xmlOutput), new LoggerParams("return", ret.ToString()));
            return ret;
        }

        #endregion OdebratPacientaZOckovacihoSeznamu

        #region NacistPacientyNaOckovacimSeznamu

        public int NacistPacientyNaOckovacimSeznamuXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            string xmlRet;
            int ret = NacistPacientyNaOckovacimSeznamuStr(StreamConventor.ToString(xmlUser), StreamConventor.ToString(xmlData), out xmlRet);

            StreamConventor.StringToIStream(xmlOutput, xmlRet);

            return ret;
        }

        /// <summary>
        /// Lists patients on the vaccination list. All three filters are always sent as query
        /// parameters, even when empty. For example, vcetneOdebranych true with no dates gives
        /// NacistPacientyNaOckovacimSeznamu?vcetneOdebranych=true&amp;datumOd=&amp;datumDo=.
        /// </summary>
        public int NacistPacientyNaOckovacimSeznamuStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            Logger.MethodAndTrace(new LoggerParams("xmlUser", xmlUser), new LoggerParams("xmlData", xmlData));

            int ret = 0;
            string vcetneOdebranych;
            string datumOd;
            string datumDo;

            using (ReaderXml reader = new ReaderXml(xmlData))
            {
                vcetneOdebranych = reader.XmlValue("vcetneOdebranych");
                datumOd = reader.XmlValue("datumOd");
                datumDo = reader.XmlValue("datumDo");
            }

            try
            {
                // Values are inserted unescaped, so a value containing an ampersand or equals sign
                // would split into extra parameters.
                string uri = $"NacistPacientyNaOckovacimSeznamu?vcetneOdebranych={vcetneOdebranych}&datumOd={datumOd}&datumDo={datumDo}";
                uri = MainComStarter.AppendUriOnPracovnik(uri, xmlUser);
                ret = SendToServices.SendToService("api/v1/vakcinace", uri,
                    RequestMethod.GET, ResponseType.JSON, xmlUser, null,
                    out xmlOutput, null, true);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                using (ExceptionWriter err = new ExceptionWriter(ex))
                {
                    xmlOutput = err.ToXmlAsString();
                    ret = err.ErrorCode;
                }
            }

            Logger.ResultAndTrace(new LoggerParams("xmlOutput", xmlOutput), new LoggerParams("return", ret.ToString()));
            return ret;
        }

        #endregion NacistPacientyNaOckovacimSeznamu

        #region NacistMojePacientyOckovaniCovid19

        public int NacistMojePacientyOckovaniCovid19Xml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            string xmlRet;
            int ret = NacistMojePacientyOckovaniCovid19Str(StreamConventor.ToString(xmlUser), StreamConventor.ToString(xmlData), out xmlRet);

            StreamConventor.StringToIStream(xmlOutput, xmlRet);

            return ret;
        }

        /// <summary>
        /// Searches the caller's COVID-19 vaccination patients using optional filters. Paging and
        /// filter values are added through UrlBuilder.AppendParam instead of a fixed template.
        /// </summary>
        public int NacistMojePacientyOckovaniCovid19Str(string xmlUser, string xmlData, out string xmlOutput)
        {
            Logger.MethodAndTrace(new LoggerParams("xmlUser", xmlUser), new LoggerParams("xmlData", xmlData));

            int ret = 0;

            try
            {
                string uri = "NacistMojePacientyOckovaniCovid19";

                // Here the reader is inside the try, so a failure while reading xmlData is
                // returned as an ExceptionWriter error code rather than thrown.
                using (ReaderXml reader = new ReaderXml(xmlData))
                {
                    // Each call passes the same name as the XML field and the query parameter, so
                    // renaming either side means changing the matching argument. The order of
                    // these calls is the order in which UrlBuilder adds them to uri.
                    UrlBuilder.AppendParam(ref uri, reader, "maxPocetZaznamu", "maxPocetZaznamu");
                    UrlBuilder.AppendParam(ref uri, reader, "vynechPocetZaznamu", "vynechPocetZaznamu");
                    UrlBuilder.AppendParam(ref uri, reader, "registraceOckovani", "registraceOckovani");
                    UrlBuilder.AppendParam(ref uri, reader, "rezervaceOckovani", "rezervaceOckovani");
                    UrlBuilder.AppendParam(ref uri, reader, "ockovani", "ockovani");
                    UrlBuilder.AppendParam(ref uri, reader, "naOckovacimSeznamu", "naOckovacimSeznamu");
                    UrlBuilder.AppendParam(ref uri, reader, "datumNarozeniOd", "datumNarozeniOd");
                    UrlBuilder.AppendParam(ref uri, reader, "datumNarozeniDo", "datumNarozeniDo");
                }

                // The worker part is added only after all filters, so it ends up on the fully
                // built query.
                uri = MainComStarter.AppendUriOnPracovnik(uri, xmlUser);
                ret = SendToServices.SendToService("api/v1/vakcinace", uri,
                    RequestMethod.GET, ResponseType.JSON, xmlUser, null,
                    out xmlOutput, null, true);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                using (ExceptionWriter err = new ExceptionWriter(ex))
                {
                    xmlOutput = err.ToXmlAsString();
                    ret = err.ErrorCode;
                }
            }

            Logger.ResultAndTrace(new LoggerParams("xmlOutput", xmlOutput), new LoggerParams("return", ret.ToString()));
            return ret;
        }

        #endregion NacistMojePacientyOckovaniCovid19

        #region SeznamRegistraciARezervaci

        public int SeznamRegistraciARezervaciXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            string xmlRet;
            int ret = SeznamRegistraciARezervaciStr(StreamConventor.ToString(xmlUser), StreamConventor.ToString(xmlData), out xmlRet);

            StreamConventor.StringToIStream(xmlOutput, xmlRet);

            return ret;
        }

        /// <summary>
        /// Lists registrations and reservations for the patient read from id. Although it only
        /// reads data, it is sent as POST with no body, so the method must stay POST unless the
        /// service changes.
        /// </summary>
        public int SeznamRegistraciARezervaciStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            Logger.MethodAndTrace(new LoggerParams("xmlUser", xmlUser), new LoggerParams("xmlData", xmlData));

            int ret = 0;
            string pacientId;
            using (ReaderXml reader = new ReaderXml(xmlData))
            {
                pacientId = reader.XmlValue("id");
            }

            try
            {
                string uri = $"SeznamRegistraciARezervaci/{pacientId}";
                uri = MainComStarter.AppendUriOnPracovnik(uri, xmlUser);
                ret = SendToServices.SendToService("api/v1/vakcinace", uri,
                    RequestMethod.POST, ResponseType.JSON, xmlUser, null,
                    out xmlOutput, null, true);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                using (ExceptionWriter err = new ExceptionWriter(ex))
                {
                    xmlOutput = err.ToXmlAsString();
                    ret = err.ErrorCode;
                }
            }

            Logger.ResultAndTrace(new LoggerParams("xmlOutput", xmlOutput), new LoggerParams("return", ret.ToString()));
            return ret;
        }

        #endregion SeznamRegistraciARezervaci

        #region VytvorKontraindikaci

        public int VytvorKontraindikaciXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            string xmlRet;
            int ret = VytvorKontraindikaciStr(StreamConventor.ToString(xmlUser), StreamConventor.ToString(xmlData), out xmlRet);

            StreamConventor.StringToIStream(xmlOutput, xmlRet);

            return ret;
        }

        /// <summary>
        /// Creates a permanent contraindication. pacientId goes through UrlBuilder.AppendToUrl with
        /// true, and the remaining fields are added as query parameters. A known
        /// duplicate-contraindication error keeps its code but gets a shorter message.
        /// </summary>
        public int VytvorKontraindikaciStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            Logger.MethodAndTrace(new LoggerParams("xmlUser", xmlUser), new LoggerParams("xmlData", xmlData));

            int ret = 0;
            string uri;

            // The URI is fully built from xmlData before the try, so reader or UrlBuilder failures
            // here reach the caller unconverted.
            using (ReaderXml reader = new ReaderXml(xmlData))
            {
                uri = $"VytvorKontraindikaci";
                // AppendToUrl runs before any AppendParam call, so whatever it adds for pacientId
                // precedes the query parameters.
                UrlBuilder.AppendToUrl(ref uri, reader, "pacientId", true);
                UrlBuilder.AppendParam(ref uri, reader, "kontraindikaceKod", "kontraindikaceKod");
                UrlBuilder.AppendParam(ref uri, reader, "cisloHlaseni", "cisloHlaseni");
                UrlBuilder.AppendParam(ref uri, reader, "duvod", "duvod");
                UrlBuilder.AppendParam(ref uri, reader, "platnostDo", "platnostDo");
                UrlBuilder.AppendParam(ref uri, reader, "icp", "icp");
            }

            try
            {
                uri = MainComStarter.AppendUriOnPracovnik(uri, xmlUser);
                ret = SendToServices.SendToService("api/v1/vakcinace", uri,
                    RequestMethod.POST, ResponseType.JSON, xmlUser, null,
                    out xmlOutput, null, true);

                // Only a 400 code whose reply contains the duplicate-contraindication text is
                // touched, and ret stays 400, so the caller still sees an error. Contains checks
                // bare text, but Replace needs the exact message element, so a reply with the text
                // wrapped differently passes the check yet stays unchanged.
                if (ret == 400 && xmlOutput.Contains("InvalidOperationException Pro pacienta již existuje platná kontraindikace."))
                {
                    // Rewriting drops the leading exception type name from the message element and
                    // leaves the rest of the reply as it was.
                    xmlOutput = xmlOutput.Replace("<message>InvalidOperationException Pro pacienta již existuje platná kontraindikace.</message>", "<message>Pro pacienta již existuje platná kontraindikace.</message>");
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                using (ExceptionWriter err = new ExceptionWriter(ex))
                {
                    xmlOutput = err.ToXmlAsString();
                    ret = err.ErrorCode;
                }
            }

            Logger.ResultAndTrace(new LoggerParams("xmlOutput", xmlOutput), new LoggerParams("return", ret.ToString()));
            return ret;
        }

        #endregion VytvorKontraindikaci

        #region SmazKontraindikaci

        public int SmazKontraindikaciXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            string xmlRet;
            int ret = SmazKontraindikaciStr(StreamConventor.ToString(xmlUser), StreamConventor.ToString(xmlData), out xmlRet);

            StreamConventor.StringToIStream(xmlOutput, xmlRet);

            return ret;
        }

        /// <summary>
        /// Deletes a permanent contraindication by patient and code. A 400 reply reporting that the
        /// contraindication is not found is turned into success with a result message naming the
        /// code.
        /// </summary>
        public int SmazKontraindikaciStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            Logger.MethodAndTrace(new LoggerParams("xmlUser", xmlUser), new LoggerParams("xmlData", xmlData));

            int ret = 0;

            try
            {
                string uri;
                string kontraindikaceKod;
                using (ReaderXml reader = new ReaderXml(xmlData))
                {
                    uri = "SmazKontraindikaci";
                    // The code is read separately from the URL building because the not-found
                    // message below needs it after the reader is disposed.
                    kontraindikaceKod = reader.XmlValue("kontraindikaceKod");
                    // As in VytvorKontraindikaciStr, the patient goes through AppendToUrl first
                    // and the code follows as a query parameter.
                    UrlBuilder.AppendToUrl(ref uri, reader, "pacientId", true);
                    UrlBuilder.AppendParam(ref uri, reader, "kontraindikaceKod", "kontraindikaceKod");
                }

                uri = MainComStarter.AppendUriOnPracovnik(uri, xmlUser);
                ret = SendToServices.SendToService("api/v1/vakcinace", uri,
                    RequestMethod.POST, ResponseType.JSON, xmlUser, null,
                    out xmlOutput, null, true);

                // A 400 whose reply contains this not-found prefix is treated as a completed
                // deletion, because the contraindication is already absent. Any other 400 is
                // returned unchanged.
                if (ret == 400 && xmlOutput.Contains("Kontraindikace pro pacienta id="))
                {
                    // XElement escapes the text, so a code containing markup characters cannot
                    // break the result. For example, code K1 yields a result element holding one
                    // item element whose text quotes K1.
                    XDocument xRoot = new XDocument(
                        new XElement("result", new XElement("item", $"Kontraindikace '{kontraindikaceKod}' u pacienta nebyla nenalezena.")));

                    xmlOutput = xRoot.Root.ToString();
                    // Setting ret to 0 makes the caller treat this case as success. The original
                    // service reply is discarded, apart from the logging done inside
                    // SendToService.
                    ret = 0;
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                using (ExceptionWriter err = new ExceptionWriter(ex))
                {
                    xmlOutput = err.ToXmlAsString();
                    ret = err.ErrorCode;
                }
            }

            Logger.ResultAndTrace(new LoggerParams("xmlOutput", xmlOutput), new LoggerParams("return", ret.ToString()));
            return ret;
        }

        #endregion SmazKontraindikaci

        #region NacistKontraindikacePacienta

        public int NacistKontraindikacePacientaXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            string xmlRet;
            int ret = NacistKontraindikacePacientaStr(StreamConventor.ToString(xmlUser), StreamConventor.ToString(xmlData), out xmlRet);

            StreamConventor.StringToIStream(xmlOutput, xmlRet);

            return ret;
        }

        /// <summary>
        /// Loads a patient's permanent contraindications, with pacientId added through AppendToUrl.
        /// When the service reports 4040 together with the record-not-found text, the method
        /// returns success with an empty result instead of an error.
        /// </summary>
        public int NacistKontraindikacePacientaStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            Logger.MethodAndTrace(new LoggerParams("xmlUser", xmlUser), new LoggerParams("xmlData", xmlData));

            int ret = 0;

            try
            {
                string uri;
                using (ReaderXml reader = new ReaderXml(xmlData))
                {
                    uri = $"NacistKontraindikacePacienta";
                    UrlBuilder.AppendToUrl(ref uri, reader, "pacientId", true);
                }

                uri = MainComStarter.AppendUriOnPracovnik(uri, xmlUser);

                ret = SendToServices.SendToService("api/v1/vakcinace", uri,
                    RequestMethod.GET, ResponseType.JSON, xmlUser, null,
                    out xmlOutput, null, true);

                // Both conditions must hold: a 4040 with other text, or this text with another
                // code, is returned unchanged.
                if (ret == 4040 && xmlOutput.Contains("Požadovaný záznam nebyl nalezen."))
                {
                    ret = 0;
                    // A fixed result holding one empty item element, so callers get the normal
                    // result shape and code 0 when the patient has no contraindications.
                    xmlOutput = @"<result><item/></result>";
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                using (ExceptionWriter err = new ExceptionWriter(ex))
                {
                    xmlOutput = err.ToXmlAsString();
                    ret = err.ErrorCode;
                }
            }

            Logger.ResultAndTrace(new LoggerParams("xmlOutput", xmlOutput), new LoggerParams("return", ret.ToString()));
            return ret;
        }

        #endregion NacistKontraindikacePacienta

        #region VytvorKontraindikaciDocasnou

        public int VytvorKontraindikaciDocasnouXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            string xmlRet;
            int ret = VytvorKontraindikaciDocasnouStr(StreamConventor.ToString(xmlUser), StreamConventor.ToString(xmlData), out xmlRet);

            StreamConventor.StringToIStream(xmlOutput, xmlRet);

            return ret;
        }

        /// <summary>
        /// Creates a temporary contraindication. Unlike VytvorKontraindikaciStr, pacientId is sent
        /// as a query parameter through AppendParam rather than through AppendToUrl. The temporary
        /// code and the mkn10Kod field replace kontraindikaceKod and cisloHlaseni.
        /// </summary>
        public int VytvorKontraindikaciDocasnouStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            Logger.MethodAndTrace(new LoggerParams("xmlUser", xmlUser), new LoggerParams("xmlData", xmlData));

            int ret = 0;
            string uri;

            using (ReaderXml reader = new ReaderXml(xmlData))
            {
                uri = $"VytvorKontraindikaciDocasnou";
                // The first AppendParam call here follows the bare action name, so the choice of
                // separator for pacientId is left to UrlBuilder.
                UrlBuilder.AppendParam(ref uri, reader, "pacientId", "pacientId");
                UrlBuilder.AppendParam(ref uri, reader, "kontraindikaceDocasnaKod", "kontraindikaceDocasnaKod");
                UrlBuilder.AppendParam(ref uri, reader, "mkn10Kod", "mkn10Kod");
                UrlBuilder.AppendParam(ref uri, reader, "duvod", "duvod");
                UrlBuilder.AppendParam(ref uri, reader, "platnostDo", "platnostDo");
                UrlBuilder.AppendParam(ref uri, reader, "icp", "icp");
            }

            try
            {
                uri = MainComStarter.AppendUriOnPracovnik(uri, xmlUser);
                ret = SendToServices.SendToService("api/v1/vakcinace", uri,
                    RequestMethod.POST, ResponseType.JSON, xmlUser, null,
                    out xmlOutput, null, true);

                // Same duplicate-message rewrite as in VytvorKontraindikaciStr. The code stays
                // 400, and the replacement needs the exact message element to match.
                if (ret == 400 && xmlOutput.Contains("InvalidOperationException Pro pacienta již existuje platná kontraindikace."))
                {
                    xmlOutput = xmlOutput.Replace("<message>InvalidOperationException Pro pacienta již existuje platná kontraindikace.</message>", "<message>Pro pacienta již existuje platná kontraindikace.</message>");
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                using (ExceptionWriter err = new ExceptionWriter(ex))
                {
                    xmlOutput = err.ToXmlAsString();
                    ret = err.ErrorCode;
                }
            }

            Logger.ResultAndTrace(new LoggerParams("xmlOutput", xmlOutput), new LoggerParams("return", ret.ToString()));
            return ret;
        }

        #endregion VytvorKontraindikaciDocasnou

        #region SmazKontraindikaciDocasnou

        public int SmazKontraindikaciDocasnouXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            string xmlRet;
            int ret = SmazKontraindikaciDocasnouStr(StreamConventor.ToString(xmlUser), StreamConventor.ToString(xmlData), out xmlRet);

            StreamConventor.StringToIStream(xmlOutput, xmlRet);

            return ret;
        }

        /// <summary>
        /// Deletes a temporary contraindication by its number, read from cislo and sent as a query
        /// parameter. A 400 not-found reply is converted to success carrying a message that names
        /// the number.
        /// </summary>
        public int SmazKontraindikaciDocasnouStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            Logger.MethodAndTrace(new LoggerParams("xmlUser", xmlUser), new LoggerParams("xmlData", xmlData));

            int ret = 0;

            try
            {
                string uri;
                string cislo;
                using (ReaderXml reader = new ReaderXml(xmlData))
                {
                    uri = "SmazKontraindikaciDocasnou";
                    // Read before the reader is disposed so the number can appear in the not-found
                    // message below.
                    cislo = reader.XmlValue("cislo");
                    UrlBuilder.AppendParam(ref uri, reader, "cislo", "cislo");
                }

                uri = MainComStarter.AppendUriOnPracovnik(uri, xmlUser);
                ret = SendToServices.SendToService("api/v1/vakcinace", uri,
                    RequestMethod.POST, ResponseType.JSON, xmlUser, null,
                    out xmlOutput, null, true);

                // Only a 400 containing this prefix is reinterpreted. Other errors pass through
                // with their original code and text.
                if (ret == 400 && xmlOutput.Contains("Dočasná kontraindikace číslo="))
                {
                    // XElement escapes the number text. ret becomes 0 so the caller sees the
                    // missing record as an already completed deletion.
                    XDocument xRoot = new XDocument(
                        new XElement("result", new XElement("item", $"Dočasná kontraindikace '{cislo}' u pacienta nebyla nenalezena.")));

                    xmlOutput = xRoot.Root.ToString();
                    ret = 0;
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                using (ExceptionWriter err = new ExceptionWriter(ex))
                {
                    xmlOutput = err.ToXmlAsString();
                    ret = err.ErrorCode;
                }
            }

            Logger.ResultAndTrace(new LoggerParams("xmlOutput", xmlOutput), new LoggerParams("return", ret.ToString()));
            return ret;
        }

        #endregion SmazKontraindikaciDocasnou

        #region NacistKontraindikaceDocasnePacient

        /// <summary>
        /// Stream wrapper for NacistKontraindikaceDocasnePacientaStr. Its name lacks the final
        /// letter of the string method it calls, so a search for one name does not find the other.
        /// </summary>
        public int NacistKontraindikaceDocasnePacientXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            string xmlRet;
            int ret = NacistKontraindikaceDocasnePacientaStr(StreamConventor.ToString(xmlUser), StreamConventor.ToString(xmlData), out xmlRet);

            StreamConventor.StringToIStream(xmlOutput, xmlRet);

            return ret;
        }

        /// <summary>
        /// Loads a patient's temporary contraindications, mirroring
        /// NacistKontraindikacePacientaStr: pacientId goes through AppendToUrl, and a 4040
        /// not-found reply becomes code 0 with an empty result.
        /// </summary>
        public int NacistKontraindikaceDocasnePacientaStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            Logger.MethodAndTrace(new LoggerParams("xmlUser", xmlUser), new LoggerParams("xmlData", xmlData));

            int ret = 0;

            try
            {
                string uri;
                using (ReaderXml reader = new ReaderXml(xmlData))
                {
                    uri = $"NacistKontraindikaceDocasnePacienta";
                    UrlBuilder.AppendToUrl(ref uri, reader, "pacientId", true);
                }

                uri = MainComStarter.AppendUriOnPracovnik(uri, xmlUser);

                ret = SendToServices.SendToService("api/v1/vakcinace", uri,
                    RequestMethod.GET, ResponseType.JSON, xmlUser, null,
                    out xmlOutput, null, true);

                // The same pair of code and text is required as for permanent contraindications,
                // so both methods must change together if the service's not-found reply changes.
                if (ret == 4040 && xmlOutput.Contains("Požadovaný záznam nebyl nalezen."))
                {
                    ret = 0;
                    // The empty-result shape matches the permanent variant, so callers can parse
                    // both the same way.
                    xmlOutput = @"<result><item/></result>";
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                using (ExceptionWriter err = new ExceptionWriter(ex))
                {
                    xmlOutput = err.ToXmlAsString();
                    ret = err.ErrorCode;
                }
            }

            Logger.ResultAndTrace(new LoggerParams("xmlOutput", xmlOutput), new LoggerParams("return", ret.ToString()));
            return ret;
        }

        #endregion NacistKontraindikaceDocasnePacient
    }
}
