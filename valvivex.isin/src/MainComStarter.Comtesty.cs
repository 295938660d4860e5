/*
 * Exposes the COVID test request operations to COM through ComCovidTesty, each as an Xml/Str pair.
 * The Xml method turns the user and data IStreams into strings, calls the Str method and writes
 * its output string back into xmlOutput. Each Str method logs its inputs and builds a path
 * relative to api/v1/covidtesty from values in xmlData. It then appends the worker's query
 * parameters with MainComStarter.AppendUriOnPracovnik and sends the request through
 * SendToServices.SendToService. ZapsatZadanku posts a JObject converted from xmlData, the two PDF
 * downloads ask for ResponseType.PDF, and every operation other than ZapsatZadanku is a GET.
 * Exceptions inside each try block become ExceptionWriter error XML plus its error code, and the
 * return value is the status code on both paths.
 */
using valvivex.isin.logger;
using valvivex.isin.Tools.Request;
using valvivex.Tools;
using Newtonsoft.Json.Linq;
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Xml;
using mod=valvivex.isin.MainComStarter;
namespace valvivex.isin
{
    // COVID TESTY
    [ComVisible(true)]
    [Guid("436655FD-422C-48F7-8A7A-2B85DA9C24F2")]
    public class ComCovidTesty : IDisposable
    {
        public ComCovidTesty() { }

        /// <summary>
        /// Dispose does nothing here. MainComStarter.Dispose calls it along with the other
        /// wrappers.
        /// </summary>
        public void Dispose()
        { }

        [ComVisible(true)]
        public int ZapsatZadankuXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            string write;
            // Both streams are read fully into strings before the call, and the output stream is
            // written even when the result is an error code.
            var result = ZapsatZadankuStr(StreamConventor.ToString(xmlUser), StreamConventor.ToString(xmlData), out write);
            StreamConventor.StringToIStream(xmlOutput, write);
            return result;
        }
        [ComVisible(true)]
        public int ZapsatZadankuStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            // Both inputs are logged in full before anything is parsed.
            Logger.MethodAndTrace(new LoggerParams("xmlUser", xmlUser), new LoggerParams("xmlData", xmlData));
            var response = 0;

            try
            {
                // The worker parameters are appended after the operation name. A user XML with
                // neither pracovnikNrzpCislo nor pracovnikRodneCislo throws ArgumentException
                // inside AppendUriOnPracovnik, and the catch below turns it into error XML.
                var uri = "ZapsatZadanku";
                uri = mod.AppendUriOnPracovnik(uri, xmlUser);
                // CovidZadanka.XmlToJson converts xmlData to a JObject that is passed to
                // SendToService as the POST payload. A failure during conversion is caught by the
                // same handler.
                CovidZadanka.XmlToJson(xmlData, out JObject json);
                response = SendToServices.SendToService("api/v1/covidtesty", uri, RequestMethod.POST, ResponseType.JSON, xmlUser, null, out xmlOutput, json);
            }
            catch (Exception e)
            {
                Logger.Exception(e, false);
                using (var errWrite = new ExceptionWriter(e))
                {
                    xmlOutput = errWrite.ToXmlAsString();
                    response = errWrite.ErrorCode;
                }
            }

            Logger.ResultAndTrace(new LoggerParams("xmlOutput", xmlOutput), new LoggerParams("return", response.ToString()));
            // The initial 0 is always overwritten, either by SendToService's result or by
            // ExceptionWriter.ErrorCode.
            return response;
        }

        [ComVisible(true)]
        public int OveritZadankuXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            string write;
            var result = OveritZadankuStr(StreamConventor.ToString(xmlUser), StreamConventor.ToString(xmlData), out write);
            StreamConventor.StringToIStream(xmlOutput, write);
            return result;
        }
        [ComVisible(true)]
        public int OveritZadankuStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            Logger.MethodAndTrace(new LoggerParams("xmlUser", xmlUser), new LoggerParams("xmlData", xmlData));

            var response = 0;
            string uri = "OveritZadanku";
            // This read of xmlData happens before the try, so a failure here is thrown to the
            // caller instead of being returned as error XML. The same holds for the id reads in
            // the methods below.
            using (ReaderXml reader = new ReaderXml(xmlData))
            {
                // Every non-comment node returned by reader.SelectNodes("") becomes a query
                // parameter named after the element, with its inner text as the value, ahead of
                // the worker parameters.
                foreach (XmlNode node in reader.SelectNodes(""))
                {
                    if (!(node is XmlComment))
                    {
                        var xmlEl = (XmlElement)node;
                        // noStringEmpty: false is passed for each element, matching most of the
                        // worker parameters in AppendUriOnPracovnik.
                        UrlBuilder.AppendParam(ref uri, xmlEl.Name, xmlEl.InnerText, noStringEmpty: false);
                    }
                }
            }
            try
            {
                uri = mod.AppendUriOnPracovnik(uri, xmlUser);
                // The URI now carries the xmlData parameters first and the worker parameters after
                // them. For example, an element <cislo>5</cislo> adds a parameter cislo with value
                // 5 before pracovnikNrzpCislo or pracovnikRodneCislo.
                response = SendToServices.SendToService("api/v1/covidtesty", uri, RequestMethod.GET, ResponseType.JSON, xmlUser, null, out xmlOutput);
            }
            catch (Exception e)
            {
                Logger.Exception(e, false);
                using (var errWrite = new ExceptionWriter(e))
                {
                    xmlOutput = errWrite.ToXmlAsString();
                    response = errWrite.ErrorCode;
                }
            }
            Logger.ResultAndTrace(new LoggerParams("xmlOutput", xmlOutput), new LoggerParams("return", response.ToString()));
            return response;
        }

        [ComVisible(true)]
        public int NacistDetailyPacientaXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            string write;
            var result = NacistDetailyPacientaStr(StreamConventor.ToString(xmlUser), StreamConventor.ToString(xmlData), out write);
            StreamConventor.StringToIStream(xmlOutput, write);
            return result;
        }
        [ComVisible(true)]
        public int NacistDetailyPacientaStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            Logger.MethodAndTrace(new LoggerParams("xmlUser", xmlUser), new LoggerParams("xmlData", xmlData));
            var response = 0;
            string id = "";
            
            using (ReaderXml reader = new ReaderXml(xmlData))
            {
                id = reader.XmlValue("id");
            }
            // The id from xmlData becomes a path segment exactly as read. For example, id 123
            // gives NacistDetailyPacienta/123, and an empty id gives NacistDetailyPacienta/ with a
            // trailing slash.
            string uri = "NacistDetailyPacienta/" + id;
            
            
            try
            {
                uri = mod.AppendUriOnPracovnik(uri, xmlUser);
                response = SendToServices.SendToService("api/v1/covidtesty", uri, RequestMethod.GET, ResponseType.JSON, xmlUser, null, out xmlOutput);
            }
            catch (Exception e)
            {
                Logger.Exception(e, false);
                using (var errWrite = new ExceptionWriter(e))
                {
                    xmlOutput = errWrite.ToXmlAsString();
                    response = errWrite.ErrorCode;
                }
            }

            Logger.ResultAndTrace(new LoggerParams("xmlOutput", xmlOutput), new LoggerParams("return", response.ToString()));
            return response;
        }

        [ComVisible(true)]
        public int VyhledatZadankuXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            string write;
            var result = VyhledatZadankuStr(StreamConventor.ToString(xmlUser), StreamConventor.ToString(xmlData), out write);
            StreamConventor.StringToIStream(xmlOutput, write);
            return result;
        }
        [ComVisible(true)]
        public int VyhledatZadankuStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            Logger.MethodAndTrace(new LoggerParams("xmlUser", xmlUser), new LoggerParams("xmlData", xmlData));
            var response = 0;
            string id = "";

            using (ReaderXml reader = new ReaderXml(xmlData))
            {
                id = reader.XmlValue("id");
            }
            // This has the same shape as NacistDetailyPacienta: the id is the only path segment,
            // and the worker parameters follow as query parameters.
            string uri = "VyhledatZadanku/" + id;


            try
            {
                uri = mod.AppendUriOnPracovnik(uri, xmlUser);
                response = SendToServices.SendToService("api/v1/covidtesty", uri, RequestMethod.GET, ResponseType.JSON, xmlUser, null, out xmlOutput);
            }
            catch (Exception e)
            {
                Logger.Exception(e, false);
                using (var errWrite = new ExceptionWriter(e))
                {
                    xmlOutput = errWrite.ToXmlAsString();
                    response = errWrite.ErrorCode;
                }
            }

            Logger.ResultAndTrace(new LoggerParams("xmlOutput", xmlOutput), new LoggerParams("return", response.ToString()));
            return response;
        }

        [ComVisible(true)]
        public int NacistSeznamCertifikatuTestuXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            string write;
            var result = NacistSeznamCertifikatuTestuStr(StreamConventor.ToString(xmlUser), StreamConventor.ToString(xmlData), out write);
            StreamConventor.StringToIStream(xmlOutput, write);
            return result;
        }
        [ComVisible(true)]
        public int NacistSeznamCertifikatuTestuStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            Logger.MethodAndTrace(new LoggerParams("xmlUser", xmlUser), new LoggerParams("xmlData", xmlData));
            var response = 0;
            string id = "";

            using (ReaderXml reader = new ReaderXml(xmlData))
            {
                id = reader.XmlValue("id");
            }
            // The id read from xmlData is appended as the single path segment, for example
            // NacistSeznamCertifikatuTestu/123.
            string uri = "NacistSeznamCertifikatuTestu/" + id;


            try
            {
                uri = mod.AppendUriOnPracovnik(uri, xmlUser);
                response = SendToServices.SendToService("api/v1/covidtesty", uri, RequestMethod.GET, ResponseType.JSON, xmlUser, null, out xmlOutput);
            }
            catch (Exception e)
            {
                Logger.Exception(e, false);
                using (var errWrite = new ExceptionWriter(e))
                {
                    xmlOutput = errWrite.ToXmlAsString();
                    response = errWrite.ErrorCode;
                }
            }

            Logger.ResultAndTrace(new LoggerParams("xmlOutput", xmlOutput), new LoggerParams("return", response.ToString()));
            return response;
        }

        [ComVisible(true)]
        public int StahnoutPdfCertifikatDleCislaTestuXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            string write;
            var result = StahnoutPdfCertifikatDleCislaTestuStr(StreamConventor.ToString(xmlUser), StreamConventor.ToString(xmlData), out write);
            StreamConventor.StringToIStream(xmlOutput, write);
            return result;
        }
        [ComVisible(true)]
        public int StahnoutPdfCertifikatDleCislaTestuStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            Logger.MethodAndTrace(new LoggerParams("xmlUser", xmlUser), new LoggerParams("xmlData", xmlData));
            var response = 0;
            string id = "";
            string ct = "";
            using (ReaderXml reader = new ReaderXml(xmlData))
            {
                id = reader.XmlValue("pacientId");
                ct = reader.XmlValue("cisloTestu");
            }
            // There are two segments in fixed order, pacientId then cisloTestu. For example,
            // pacientId 7 and cisloTestu 42 give StahnoutPdfCertifikatDleCislaTestu/7/42.
            string uri = "StahnoutPdfCertifikatDleCislaTestu/" + id + "/"+ ct;


            try
            {
                uri = mod.AppendUriOnPracovnik(uri, xmlUser);
                // Requests ResponseType.PDF instead of JSON, and whatever SendToService produces
                // for it is returned through the xmlOutput string.
                response = SendToServices.SendToService("api/v1/covidtesty", uri, RequestMethod.GET, ResponseType.PDF, xmlUser, null, out xmlOutput);
            }
            catch (Exception e)
            {
                Logger.Exception(e, false);
                using (var errWrite = new ExceptionWriter(e))
                {
                    xmlOutput = errWrite.ToXmlAsString();
                    response = errWrite.ErrorCode;
                }
            }

            Logger.ResultAndTrace(new LoggerParams("xmlOutput", xmlOutput), new LoggerParams("return", response.ToString()));
            return response;
        }

        [ComVisible(true)]
        public int StahnoutPdfCertifikatDleCislaZadankyXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            string write;
            var result = StahnoutPdfCertifikatDleCislaZadankyStr(StreamConventor.ToString(xmlUser), StreamConventor.ToString(xmlData), out write);
            StreamConventor.StringToIStream(xmlOutput, write);
            return result;
        }
        [ComVisible(true)]
        public int StahnoutPdfCertifikatDleCislaZadankyStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            Logger.MethodAndTrace(new LoggerParams("xmlUser", xmlUser), new LoggerParams("xmlData", xmlData));
            var response = 0;
            string cz = "";
            using (ReaderXml reader = new ReaderXml(xmlData))
            {
                cz = reader.XmlValue("cisloZadanky");
            }
            // Only cisloZadanky is taken from xmlData, giving for example
            // StahnoutPdfCertifikatDleCislaZadanky/ABC1 before the worker parameters.
            string uri = "StahnoutPdfCertifikatDleCislaZadanky/" + cz;


            try
            {
                uri = mod.AppendUriOnPracovnik(uri, xmlUser);
                // Uses the same PDF response type as the download by test number.
                response = SendToServices.SendToService("api/v1/covidtesty", uri, RequestMethod.GET, ResponseType.PDF, xmlUser, null, out xmlOutput);
            }
            catch (Exception e)
            {
                Logger.Exception(e, false);
                using (var errWrite = new ExceptionWriter(e))
                {
                    xmlOutput = errWrite.ToXmlAsString();
                    response = errWrite.ErrorCode;
                }
            }

            Logger.ResultAndTrace(new LoggerParams("xmlOutput", xmlOutput), new LoggerParams("return", response.ToString()));
            return response;
        }

    }
}
