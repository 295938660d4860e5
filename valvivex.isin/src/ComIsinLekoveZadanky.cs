/*
 * Exposes COM entry points that forward requests to the "api/v1/lekovezadanky" service root
 * through SendToServices. Each operation has two forms: the Xml form reads the user and data
 * IStreams into strings, calls the matching Str form, and writes that method's output string into
 * the output stream. The Str forms read an id from the data XML, and for AplikovatLek also a date.
 * They turn it into a relative path with MainComStarter.AppendUriOnPracovnik and the user XML, and
 * return the service's code and output. Failures while building the URI or sending are logged and
 * turned by ExceptionWriter into error XML plus an error code, and the class holds no state
 * between calls.
 */
using valvivex.isin.logger;
using valvivex.Tools;
using Newtonsoft.Json.Linq;
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace valvivex.isin
{
    /// <summary>
    /// COM clients create this class by its fixed GUID, so changing the GUID breaks existing
    /// registrations.
    /// </summary>
    [ComVisible(true)]
    [Guid("528E8075-430F-451B-9858-5E6989A5D946")]
    public class ComIsinLekoveZadanky : IDisposable
    {
        /// <summary>
        /// The class holds no fields or resources, so there is nothing to release.
        /// </summary>
        public void Dispose()
        {
        }

        #region zkontroluj pacienta
        /// <summary>
        /// zkontroluje jestli je pacient ve smlouvě
        /// Parametry xmlUser a xmlData mohou obsahovat záporný kód v prvku serverid.
        /// </summary>
        [ComVisible(true)]
        public int ZkontrolovatPacientaXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            string sxmlOutput;
            // Both input streams are read into strings before the call, and the output stream is
            // written only after the Str call returns, so it receives either the service response
            // or the error XML.
            int ret = ZkontrolovatPacientaStr(StreamConventor.ToString(xmlUser), StreamConventor.ToString(xmlData), out sxmlOutput);
            xmlOutput.StringToIStream(sxmlOutput);
            return ret;
        }

        [ComVisible(true)]
        public int ZkontrolovatPacientaStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            // Uses Logger.Method and Logger.Result, while the other operations in this class use
            // the trace variants of both.
            Logger.Method(new LoggerParams("xmlUser", xmlUser),
                          new LoggerParams("xmlData", xmlData));
            string idPacienta;
            int ret = 0;
            // The data XML is parsed before the try block, so malformed xmlData throws to the
            // caller instead of becoming error XML; the reader is disposed before the request is
            // sent.
            using (ReaderXml rdr = new ReaderXml(xmlData))
            {
                idPacienta = rdr.XmlValue("id");
            }
            try
            {
                // The id goes into the path as read, so id P gives "ZkontrolovatPacienta/P"; that
                // path and xmlUser go to AppendUriOnPracovnik, whose result is the URI actually
                // sent.
                string uri = MainComStarter.AppendUriOnPracovnik($"ZkontrolovatPacienta/{idPacienta}", xmlUser);
                // This is a GET with no body; the user XML is handed to SendToService with the
                // request and the JSON response text comes back in xmlOutput.
                ret = SendToServices.SendToService("api/v1/lekovezadanky", uri, RequestMethod.GET, ResponseType.JSON, xmlUser, null, out xmlOutput);

            }
            catch (Exception ex)
            {
                // Both the output and the return value are replaced by ExceptionWriter's results,
                // so the caller gets a code and an XML description rather than an exception; every
                // handler in this class passes false here.
                Logger.Exception(ex, false);
                using (ExceptionWriter wrt = new ExceptionWriter(ex))
                {
                    xmlOutput = wrt.ToXmlAsString();
                    ret = wrt.ErrorCode;
                }
            }
            Logger.Result(new LoggerParams("xmlOutput", xmlOutput),
                          new LoggerParams("return", ret.ToString()));
            return ret;
        }

        #endregion

        #region vytvoř žádanku
        /// <summary>
        /// vytvoří novou žádanku.
        /// </summary>
        [ComVisible(true)]
        public int VytvorZadankuXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            string sxmlOutput;
            int ret = VytvorZadankuStr(StreamConventor.ToString(xmlUser), StreamConventor.ToString(xmlData), out sxmlOutput);
            xmlOutput.StringToIStream(sxmlOutput);
            return ret;
        }

        [ComVisible(true)]
        public int VytvorZadankuStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            Logger.MethodAndTrace(new LoggerParams("xmlUser", xmlUser),
                                  new LoggerParams("xmlData", xmlData));
            int ret = 0;

            try
            {
                
                // No id is read: the fixed method name "VytvorZadanku" is posted with the whole
                // data XML as the request body, so any exception from SendToService ends up as
                // error XML.
                ret = SendToServices.SendToService("api/v1/lekovezadanky", "VytvorZadanku", RequestMethod.POST, ResponseType.JSON, xmlUser, xmlData, out xmlOutput);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex, false);
                using (ExceptionWriter wrt = new ExceptionWriter(ex))
                {
                    xmlOutput = wrt.ToXmlAsString();
                    ret = wrt.ErrorCode;
                }
            }
            Logger.ResultAndTrace(new LoggerParams("xmlOutput", xmlOutput),
                                  new LoggerParams("return", ret.ToString()));    
            return ret;
        }
        #endregion

        #region načte založené žádanky pacienta
        /// <summary>
        /// vyhledá založené žádanky pro pacienta s daným idpacienta.
        /// Vrácené xmlOutput obsahuje seznam založených žádanek.
        /// </summary>
        [ComVisible(true)]
        public int NactiZadankyPacientaXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            string sxmlOutput;
            int ret = NactiZadankyPacientaStr(StreamConventor.ToString(xmlUser), StreamConventor.ToString(xmlData), out sxmlOutput);
            xmlOutput.StringToIStream(sxmlOutput);
            return ret;
        }

        [ComVisible(true)]
        public int NactiZadankyPacientaStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            Logger.MethodAndTrace(new LoggerParams("xmlUser", xmlUser),
                                  new LoggerParams("xmlData", xmlData));
            string idPacienta;
            int ret = 0;
            using (ReaderXml rdr = new ReaderXml(xmlData))
            {
                idPacienta = rdr.XmlValue("id");
            }
            try
            {
                // Reads the same "id" element as ZkontrolovatPacientaStr but targets the
                // "NactiZadankyPacienta" path.
                string uri = MainComStarter.AppendUriOnPracovnik($"NactiZadankyPacienta/{idPacienta}", xmlUser);
                ret = SendToServices.SendToService("api/v1/lekovezadanky", uri, RequestMethod.GET, ResponseType.JSON, xmlUser, null, out xmlOutput);

            }
            catch (Exception ex)
            {
                Logger.Exception(ex, false);
                using (ExceptionWriter wrt = new ExceptionWriter(ex))
                {
                    xmlOutput = wrt.ToXmlAsString();
                    ret = wrt.ErrorCode;
                }
            }
            Logger.ResultAndTrace(new LoggerParams("xmlOutput", xmlOutput),
                                  new LoggerParams("return", ret.ToString()));
            return ret;
        }
        #endregion

        #region nacte konkretni zadanku
        /// <summary>
        /// načte konkrétní žádanku. V xmlOutput lze dále načíst např. stav žádanky, seznam léčiv a dalších detailů žádosti
        /// </summary>
        [ComVisible(true)]
        public int NactiZadankuDleIdXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            string sxmlOutput;
            int ret = NactiZadankuDleIdStr(StreamConventor.ToString(xmlUser), StreamConventor.ToString(xmlData), out sxmlOutput);
            xmlOutput.StringToIStream(sxmlOutput);
            return ret;
        }

        [ComVisible(true)]
        public int NactiZadankuDleIdStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            Logger.MethodAndTrace(new LoggerParams("xmlUser", xmlUser),
                                  new LoggerParams("xmlData", xmlData));
            string idZadanky;
            int ret = 0;
            using (ReaderXml rdr = new ReaderXml(xmlData))
            {
                // Here the "id" element holds the request id, not a patient id; the same element
                // name carries both meanings across these operations.
                idZadanky = rdr.XmlValue("id");
            }
            try
            {
                // Example: request id R gives "NactiZadankuDleId/R" before AppendUriOnPracovnik is
                // applied.
                string uri = MainComStarter.AppendUriOnPracovnik($"NactiZadankuDleId/{idZadanky}", xmlUser);
                ret = SendToServices.SendToService("api/v1/lekovezadanky", uri, RequestMethod.GET, ResponseType.JSON, xmlUser, null, out xmlOutput);

            }
            catch (Exception ex)
            {
                Logger.Exception(ex, false);
                using (ExceptionWriter wrt = new ExceptionWriter(ex))
                {
                    xmlOutput = wrt.ToXmlAsString();
                    ret = wrt.ErrorCode;
                }
            }
            Logger.ResultAndTrace(new LoggerParams("xmlOutput", xmlOutput),
                                  new LoggerParams("return", ret.ToString()));
            return ret;
        }

        #endregion

        #region aplikovat lék
        //  <data>
        //     <id> 2e8fd77a-c98e-445b-54a7-08d4ede0c08d </id>
        //     <datum> Date </datum>
        //  </data>

        [ComVisible(true)]
        public int AplikovatLekXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            string sxmlOutput;
            int ret = AplikovatLekStr(StreamConventor.ToString(xmlUser), StreamConventor.ToString(xmlData), out sxmlOutput);
            xmlOutput.StringToIStream(sxmlOutput);
            return ret;
        }

        [ComVisible(true)]
        public int AplikovatLekStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            Logger.MethodAndTrace(new LoggerParams("xmlUser", xmlUser),
                                  new LoggerParams("xmlData", xmlData));
            string idZadanky;
            string datumAplikace;
            int ret = 0;
            using (ReaderXml rdr = new ReaderXml(xmlData))
            {
                idZadanky = rdr.XmlValue("id");
                // The date text is taken exactly as written in the data XML, with no parsing or
                // reformatting.
                datumAplikace = rdr.XmlValue("datum");
            }
            try
            {
                // Example: id R and datum D give "AplikovatLek/R/D", so both values travel only in
                // the path.
                string uri = MainComStarter.AppendUriOnPracovnik($"AplikovatLek/{idZadanky}/{datumAplikace}", xmlUser);
                // This is a POST without a body, because all parameters are already in the path.
                ret = SendToServices.SendToService("api/v1/lekovezadanky", uri, RequestMethod.POST, ResponseType.JSON, xmlUser, null, out xmlOutput);

            }
            catch (Exception ex)
            {
                Logger.Exception(ex, false);
                using (ExceptionWriter wrt = new ExceptionWriter(ex))
                {
                    xmlOutput = wrt.ToXmlAsString();
                    ret = wrt.ErrorCode;
                }
            }
            Logger.ResultAndTrace(new LoggerParams("xmlOutput", xmlOutput),
                                  new LoggerParams("return", ret.ToString()));
            return ret;
        }
        #endregion

        #region zrušit žádanku
        //  <data>
        //     <id> e0afaa24-0309-4ec1-e061-08d55ec0ed72 </id>
        //  </data>


        [ComVisible(true)]
        public int ZrusitZadankuXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            string sxmlOutput;
            int ret = ZrusitZadankuStr(StreamConventor.ToString(xmlUser), StreamConventor.ToString(xmlData), out sxmlOutput);
            xmlOutput.StringToIStream(sxmlOutput);
            return ret;
        }

        [ComVisible(true)]
        public int ZrusitZadankuStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            Logger.MethodAndTrace(new LoggerParams("xmlUser", xmlUser),
                                  new LoggerParams("xmlData", xmlData));
            string idZadanky;
            int ret = 0;
            using (ReaderXml rdr = new ReaderXml(xmlData))
            {
                idZadanky = rdr.XmlValue("id");
            }
            try
            {
                // Cancelling is also a POST whose only parameter is the request id in the path.
                string uri = MainComStarter.AppendUriOnPracovnik($"ZrusitZadanku/{idZadanky}", xmlUser);
                ret = SendToServices.SendToService("api/v1/lekovezadanky",
                                                   uri,
                                                   RequestMethod.POST,
                                                   ResponseType.JSON,
                                                   xmlUser,
                                                   null,
                                                   out xmlOutput);

            }
            catch (Exception ex)
            {
                Logger.Exception(ex, false);
                using (ExceptionWriter wrt = new ExceptionWriter(ex))
                {
                    xmlOutput = wrt.ToXmlAsString();
                    ret = wrt.ErrorCode;
                }
            }
            Logger.ResultAndTrace(new LoggerParams("xmlOutput", xmlOutput),
                                  new LoggerParams("return", ret.ToString()));
            return ret;
        }

        #endregion
    }
}
