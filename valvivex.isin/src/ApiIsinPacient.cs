/*
 * Exposes patient lookups and updates against the api/v1/pacienti service as pairs of entry
 * points: an Xml variant that takes COM IStream arguments and a Str variant that works on plain
 * strings. Each Xml variant reads its streams into strings, delegates to the matching Str variant,
 * writes the resulting text into the output stream and returns the same integer code. Each Str
 * variant logs its inputs, reads fields from xmlData, builds a relative path or JSON body, and
 * calls SendToServices.SendToService. If anything inside its try block throws, the output is
 * replaced by ExceptionWriter's XML and error code before the result is logged. Five of the
 * lookups pass the reply through UpdatePacientResponse, which rebuilds it as a
 * PacientByJmenoPrijmeni document and can turn not-found or input-error replies into a result with
 * code 0. The class holds no fields, so calls share no state and may come in any order.
 */
using valvivex.isin.Integrator;
using valvivex.isin.logger;
using valvivex.Tools;
using valvivex.isin.Converter.XmlToJson;
using Newtonsoft.Json.Linq;
using System;
using System.Xml;
using System.Runtime.InteropServices;

namespace valvivex.isin
{
    /// <summary>
    /// The type carries a fixed Guid but is marked not visible to COM.
    /// </summary>
    [Guid("379A0791-C411-4359-9920-198020E6028A")]
    [ComVisible(false)]
    public class ApiIsinPacient: IDisposable
    {
        /// <summary>
        /// There is nothing to release: the class has no fields, and each reader, writer and
        /// wrapper its methods create is disposed inside the method that created it.
        /// </summary>
        public void Dispose()
        {
        }

        #region VyhledatPacientaDleIdTyp

        #region VyhledatPacientaDleIdXmlStr

        /// <summary>
        /// This COM-facing wrapper reads both input streams into strings with StreamConventor and
        /// delegates to VyhledatPacientaDleIdStr. It then writes the produced text into xmlOutput
        /// and returns the Str method's code unchanged.
        /// </summary>
        public int VyhledatPacientaDleIdXml(System.Runtime.InteropServices.ComTypes.IStream xmlUser, System.Runtime.InteropServices.ComTypes.IStream xmlData, System.Runtime.InteropServices.ComTypes.IStream xmlOutput)
        {
            //first method do call, write log for method and send all parameteres
            string xmloutputstr;
            // Whenever the Str method returns normally, C# guarantees its out string has been
            // assigned, so the value is ready to be written back.
            int diag = VyhledatPacientaDleIdStr(StreamConventor.ToString(xmlUser), StreamConventor.ToString(xmlData), out xmloutputstr);
            // This runs for every returned code, so error text reaches the caller through the same
            // stream as a normal reply.
            StreamConventor.StringToIStream(xmlOutput, xmloutputstr);
            return diag;
        }

        /// <summary>
        /// Looks up one patient by the id element of xmlData with GET VyhledatPacientaDleId/{id},
        /// then normalizes the reply with UpdatePacientResponse. The id is passed along so that a
        /// not-found substitute still carries it. The result is 0 or the service's code,
        /// UpdatePacientResponse's rewritten code, or ExceptionWriter's code when the try block
        /// throws.
        /// </summary>
        public int VyhledatPacientaDleIdStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            // The raw inputs are logged before any parsing, so the trace holds them even if
            // reading xmlData then fails.
            Logger.MethodAndTrace(
                new LoggerParams("xmlUser", xmlUser),
                new LoggerParams("xmlData", xmlData)
            );

            string guid;
            int diag = 0;

            // Parsing runs outside the try block. Malformed xmlData therefore throws to the caller
            // instead of becoming an ExceptionWriter reply, and the result log below is skipped.
            using (ReaderXml rx = new ReaderXml(xmlData)) {
                // The value goes into the path as read. For an id of abc the path is
                // VyhledatPacientaDleId/abc before it is passed with xmlUser to
                // AppendUriOnPracovnik.
                guid = rx.XmlValue("id");
            }

            try
            {
                //zostavenie url
                string url = MainComStarter.AppendUriOnPracovnik("VyhledatPacientaDleId/" + guid, xmlUser);
                // The first argument is the base shared by every call in this class and the second
                // is the path built above. The sixth argument is null here, whereas
                // AktualizujCisloPojistenceStr passes xmlData in that position.
                diag = SendToServices.SendToService("api/v1/pacienti", url, RequestMethod.GET, ResponseType.JSON, xmlUser, null, out xmlOutput);
                // This must follow SendToService, because it reads and may replace both xmlOutput
                // and diag. Anything it throws, such as LoadXml failing on non-XML text, is caught
                // below just like a failed request.
                UpdatePacientResponse(ref xmlOutput, guid, ref diag);

            }
            catch (Exception ex)
            {
                // The exception is logged first. ExceptionWriter then turns it into the XML text
                // and numeric code that replace whatever SendToService or UpdatePacientResponse
                // had produced.
                Logger.Exception(ex);
                using (ExceptionWriter ew = new ExceptionWriter(ex)) {
                    xmlOutput = ew.ToXmlAsString();
                    diag = ew.ErrorCode;
                } 
            }

            // The final output and code are logged once, after either path, so the trace matches
            // exactly what the caller receives.
            Logger.ResultAndTrace(
                new LoggerParams("xmlOutput", xmlOutput),
                new LoggerParams("return", diag.ToString())
            );

            return diag;
        }

        /// <summary>
        /// Normalizes a single-patient reply in two stages. When res is 0 and there is output, the
        /// reply is parsed into a PacientByJmenoPrijmeni document and serialized again; a vysledek
        /// of ChybaVstupnichDat there raises res to 400. When res is then 4040 or 400 and the
        /// output is recognized as not-found or input-error, it is replaced by a
        /// PacientNebylNalezen document and res becomes 0. Both values are passed by ref so the
        /// caller sees the rewritten pair.
        /// </summary>
        private void UpdatePacientResponse(ref string xmlOutput, string id , ref int res)
        {

            // Any nonzero code, and null or empty output, skip the rebuild and go straight to the
            // second stage.
            if (res == 0 && !string.IsNullOrEmpty(xmlOutput))
            {
                // PacientByJmenoPrijmeni supplies the output shape. Only item.pacient and
                // item.Vysledek are set from the reply here.
                using (PacientByJmenoPrijmeni pp = new PacientByJmenoPrijmeni())
                {
                    XmlDocument xmldoc = new XmlDocument();
                    // The same text is loaded a second time as a DOM so vysledek can be read by
                    // path. A non-XML reply throws here and ends in the caller's catch block.
                    xmldoc.LoadXml(xmlOutput);
                    // The patient data comes from PacientByID's own parse of the reply text, not
                    // from xmldoc.
                    pp.item.pacient = PacientByID.Load(xmlOutput).pacient;

                    // The path is relative to the document element, so it matches item/vysledek
                    // directly under the root, whatever the root is named.
                    var vysledekNode = xmldoc.DocumentElement.SelectSingleNode("item/vysledek");
                    // Without a vysledek element, Vysledek keeps the value the new instance
                    // started with.
                    if (vysledekNode != null)
                        pp.item.Vysledek = xmldoc.DocumentElement.SelectSingleNode("item/vysledek")?.InnerText;

                    // The output is replaced by the serialized wrapper before the checks below, so
                    // they inspect the rebuilt text rather than the service reply.
                    xmlOutput = pp.SaveToString();

                    // An input-data error that arrived with code 0 becomes 400, which sends it
                    // through the second stage below.
                    if (pp.item.Vysledek.Equals("ChybaVstupnichDat"))
                    {
                        res = 400;
                    }

                    // When the serialized text begins with an XML declaration, its first 146
                    // characters are dropped and the literal <result> is prepended. For a
                    // 400-character string, the output is <result> followed by that string's last
                    // 254 characters.
                    if (xmlOutput.StartsWith("<?"))
                        xmlOutput = "<result>" + xmlOutput.Substring(146, xmlOutput.Length - 146);
                }
            }

            // The second stage is reached from a service code of 4040 or 400, or from the 400 set
            // just above.
            if (res == 4040 || res == 400)
            {
                // Empty output leaves res untouched, so the caller gets the code as it arrived.
                if (!string.IsNullOrEmpty(xmlOutput))
                {
                    XmlDocument xmldoc = new XmlDocument();
                    xmldoc.LoadXml(xmlOutput);

                    // There are two triggers: the text at originalErrors/errors/message equals the
                    // literal not-found message, or result/item/vysledek reads ChybaVstupnichDat.
                    // The second path starts at the document, so it only matches when the root
                    // element is named result, as in the rebuilt output above; ?? false treats a
                    // missing node as no match.
                    if (xmldoc.DocumentElement.SelectSingleNode("originalErrors/errors/message")?.InnerText == "Požadovaný záznam nebyl nalezen."
                        || (xmldoc.SelectSingleNode("result/item/vysledek")?.InnerText.Equals("ChybaVstupnichDat") ?? false))
                    {
                        // Any specific vysledek value is kept for the substitute, but
                        // ChybaVstupnichDat and a missing node both become PacientNebylNalezen.
                        // For example, a rebuilt reply whose vysledek is ChybaVstupnichDat comes
                        // in with res 400 and leaves with vysledek PacientNebylNalezen and res 0.
                        XmlNode res_node = xmldoc.DocumentElement.SelectSingleNode("item/vysledek");
                        // PacientNebylNalezen returns 0, so a matched reply reaches the caller as
                        // a successful call whose vysledek carries the outcome.
                        res = PacientNebylNalezen(ref xmlOutput, id , res_node != null && res_node.InnerText != "ChybaVstupnichDat" ? res_node.InnerText : "PacientNebylNalezen");
                    }
                    // If neither trigger matched, output and code stay as they were. The DOM is
                    // cleared either way, and xmlOutput no longer depends on it.
                    xmldoc.RemoveAll();
                }
            }
        }

        /// <summary>
        /// Builds the substitute reply for a missing patient: a new PacientByJmenoPrijmeni whose
        /// vysledek is VysledekMessage and whose patient id is set only for a non-empty id. It is
        /// serialized with the same prefix rewrite as UpdatePacientResponse. The id lookup passes
        /// its id through; the other four callers pass null, so their substitute has no id.
        /// </summary>
        private int PacientNebylNalezen(ref string xmlOutput, string id, string VysledekMessage = "PacientNebylNalezen" )
        {
            using (PacientByJmenoPrijmeni pp = new PacientByJmenoPrijmeni())
            {
                pp.item.Vysledek = VysledekMessage;
                // A null or empty id leaves pacient.Id as the new instance has it.
                if (!string.IsNullOrEmpty(id))
                {
                    pp.item.pacient.Id = id;
                }
                xmlOutput = pp.SaveToString();

                // This is the same rewrite as in UpdatePacientResponse, so both paths shape their
                // output the same way.
                if (xmlOutput.StartsWith("<?"))
                    xmlOutput = "<result>" + xmlOutput.Substring(146, xmlOutput.Length - 146);

                // The code is fixed at 0; the not-found outcome travels in vysledek, not in the
                // return value.
                return 0;
            }
        }
        #endregion

        #endregion


        //*******************************************************

        #region VyhledatDleJmenoPrijmeniRc 

        public int VyhledatDleJmenoPrijmeniRcXml(System.Runtime.InteropServices.ComTypes.IStream xmlUser, System.Runtime.InteropServices.ComTypes.IStream xmlData, System.Runtime.InteropServices.ComTypes.IStream xmlOutput)
        {
            //first method do call, write log for method and send all parameteres
            string xmloutputstr;
            // This is the same stream-to-string wrapper as the id lookup, and the code comes
            // straight from VyhledatDleJmenoPrijmeniRcStr.
            int diag = VyhledatDleJmenoPrijmeniRcStr(StreamConventor.ToString(xmlUser), StreamConventor.ToString(xmlData), out xmloutputstr);
            StreamConventor.StringToIStream(xmlOutput, xmloutputstr);
            return diag;
        }

        /// <summary>
        /// Searches by jmeno, prijmeni and rodneCislo as three path segments, then applies
        /// UpdatePacientResponse with a null id. A not-found substitute from this method therefore
        /// carries no patient id.
        /// </summary>
        public int VyhledatDleJmenoPrijmeniRcStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            Logger.MethodAndTrace(
                new LoggerParams("xmlUser", xmlUser),
                new LoggerParams("xmlData", xmlData)
            );

            int diag = 0;
            string jmeno, prijmeni, rodneCislo;

            // Each XmlValue call reads one named field. Reading happens outside the try block, so
            // bad xmlData throws to the caller.
            using (ReaderXml rx = new ReaderXml(xmlData))
            {
                jmeno = rx.XmlValue("jmeno");
                prijmeni = rx.XmlValue("prijmeni");
                rodneCislo = rx.XmlValue("rodneCislo");
            }
            try
            {
                // Fields are joined in the order jmeno, prijmeni, rodneCislo. With the values J, P
                // and R the path is VyhledatDleJmenoPrijmeniRc/J/P/R before AppendUriOnPracovnik
                // receives it with xmlUser.
                string url = MainComStarter.AppendUriOnPracovnik("VyhledatDleJmenoPrijmeniRc/" + jmeno + "/" + prijmeni + "/" + rodneCislo, xmlUser);
                diag = SendToServices.SendToService("api/v1/pacienti", url, RequestMethod.GET, ResponseType.JSON, xmlUser, null, out xmlOutput);
                // This gets the same normalization as the id lookup, so a matched not-found or
                // input-error reply comes back with code 0.
                UpdatePacientResponse(ref xmlOutput, null, ref diag);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                using (ExceptionWriter ew = new ExceptionWriter(ex))
                {
                    xmlOutput = ew.ToXmlAsString();
                    diag = ew.ErrorCode;
                }
            }

            Logger.ResultAndTrace(
                new LoggerParams("xmlOutput", xmlOutput),
                new LoggerParams("return", diag.ToString())
            );

            return diag;
        }

        #endregion

        #region VyhledatDleJmenoPrijmeniDatumNarozeni

        public int VyhledatDleJmenoPrijmeniDatumNarozeniXml(System.Runtime.InteropServices.ComTypes.IStream xmlUser, System.Runtime.InteropServices.ComTypes.IStream xmlData, System.Runtime.InteropServices.ComTypes.IStream xmlOutput)
        {
            //first method do call, write log for method and send all parameteres
            string xmloutputstr;
            // This wrapper only converts streams; every decision is made in
            // VyhledatDleJmenoPrijmeniDatumNarozeniStr.
            int diag = VyhledatDleJmenoPrijmeniDatumNarozeniStr(StreamConventor.ToString(xmlUser), StreamConventor.ToString(xmlData), out xmloutputstr);
            StreamConventor.StringToIStream(xmlOutput, xmloutputstr);
            return diag;
        }

        /// <summary>
        /// Searches by jmeno, prijmeni and datumNarozeni. Unlike the rodneCislo lookup, the reply
        /// is not passed through UpdatePacientResponse, so xmlOutput and diag are returned exactly
        /// as SendToService gave them, a 4040 code included.
        /// </summary>
        public int VyhledatDleJmenoPrijmeniDatumNarozeniStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            Logger.MethodAndTrace(
                new LoggerParams("xmlUser", xmlUser),
                new LoggerParams("xmlData", xmlData)
            );

            int diag = 0;
            string jmeno, prijmeni, datumNarozeni;

            // datumNarozeni is copied into the path as the text read, with no date parsing or
            // reformatting here.
            using (ReaderXml rx = new ReaderXml(xmlData))
            {
                jmeno = rx.XmlValue("jmeno");
                prijmeni = rx.XmlValue("prijmeni");
                datumNarozeni = rx.XmlValue("datumNarozeni");
            }
            try
            {
                // For J, P and a date D the path is VyhledatDleJmenoPrijmeniDatumNarozeni/J/P/D.
                string url = MainComStarter.AppendUriOnPracovnik("VyhledatDleJmenoPrijmeniDatumNarozeni/" + jmeno + "/" + prijmeni + "/" + datumNarozeni, xmlUser);
                diag = SendToServices.SendToService("api/v1/pacienti", url, RequestMethod.GET, ResponseType.JSON, xmlUser, null, out xmlOutput);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                using (ExceptionWriter ew = new ExceptionWriter(ex))
                {
                    xmlOutput = ew.ToXmlAsString();
                    diag = ew.ErrorCode;
                }
            }

            Logger.ResultAndTrace(
                new LoggerParams("xmlOutput", xmlOutput),
                new LoggerParams("return", diag.ToString())
            );

            return diag;
        }
        #endregion
        #region VyhledatDleJmenoPrijmeniMistoNarozeniTextXml

        public int VyhledatDleJmenoPrijmeniMistoNarozeniTextXml(System.Runtime.InteropServices.ComTypes.IStream xmlUser, System.Runtime.InteropServices.ComTypes.IStream xmlData, System.Runtime.InteropServices.ComTypes.IStream xmlOutput)
        {
            //first method do call, write log for method and send all parameteres
            string xmloutputstr;
            // This wrapper converts streams and passes the Str method's code through unchanged.
            int diag = VyhledatDleJmenoPrijmeniMistoNarozeniTextStr(StreamConventor.ToString(xmlUser), StreamConventor.ToString(xmlData), out xmloutputstr);
            StreamConventor.StringToIStream(xmlOutput, xmloutputstr);
            return diag;
        }

        /// <summary>
        /// Searches by name, birth date, zemeObcanstviKod and mistoNarozeniText, which become five
        /// path segments after the method name. The reply is returned without any normalization.
        /// </summary>
        public int VyhledatDleJmenoPrijmeniMistoNarozeniTextStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            Logger.MethodAndTrace(
                new LoggerParams("xmlUser", xmlUser),
                new LoggerParams("xmlData", xmlData)
            );

            int diag = 0;
            string jmeno, prijmeni, datumNarozeni, zemeObcanstviKod, mistoNarozeniText;

            // All five fields are read before the try block, so a reading failure is not converted
            // by ExceptionWriter.
            using (ReaderXml rx = new ReaderXml(xmlData))
            {
                jmeno = rx.XmlValue("jmeno");
                prijmeni = rx.XmlValue("prijmeni");
                datumNarozeni = rx.XmlValue("datumNarozeni");
                zemeObcanstviKod = rx.XmlValue("zemeObcanstviKod");
                mistoNarozeniText = rx.XmlValue("mistoNarozeniText");
            }
            try
            {
                // The segment order is fixed:
                // jmeno/prijmeni/datumNarozeni/zemeObcanstviKod/mistoNarozeniText. Swapping reads
                // above does not change it, but editing this line does.
                string data = "VyhledatDleJmenoPrijmeniMistoNarozeniText/" + jmeno + "/" + prijmeni + "/" + datumNarozeni + "/" + zemeObcanstviKod + "/" + mistoNarozeniText;
                string url = MainComStarter.AppendUriOnPracovnik(data, xmlUser);
                // This is a GET with no body, like the other lookups; the path alone carries the
                // search values.
                diag = SendToServices.SendToService("api/v1/pacienti", url, RequestMethod.GET, ResponseType.JSON, xmlUser, null, out xmlOutput);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                using (ExceptionWriter ew = new ExceptionWriter(ex))
                {
                    xmlOutput = ew.ToXmlAsString();
                    diag = ew.ErrorCode;
                }
            }

            Logger.ResultAndTrace(
                new LoggerParams("xmlOutput", xmlOutput),
                new LoggerParams("return", diag.ToString())
            );

            return diag;
        }
        #endregion        
        #region VyhledatDleJmenoPrijmeniObecNarozeniRuianIdXml

        public int VyhledatDleJmenoPrijmeniObecNarozeniRuianIdXml(System.Runtime.InteropServices.ComTypes.IStream xmlUser, System.Runtime.InteropServices.ComTypes.IStream xmlData, System.Runtime.InteropServices.ComTypes.IStream xmlOutput)
        {
            //first method do call, write log for method and send all parameteres
            string xmloutputstr;
            // This wrapper converts streams and returns the code of
            // VyhledatDleJmenoPrijmeniObecNarozeniRuianIdStr.
            int diag = VyhledatDleJmenoPrijmeniObecNarozeniRuianIdStr(StreamConventor.ToString(xmlUser), StreamConventor.ToString(xmlData), out xmloutputstr);
            StreamConventor.StringToIStream(xmlOutput, xmloutputstr);
            return diag;
        }

        /// <summary>
        /// Searches by jmeno, prijmeni, datumNarozeni and obecNarozeniRuianId as four segments,
        /// returning the service reply unchanged.
        /// </summary>
        public int VyhledatDleJmenoPrijmeniObecNarozeniRuianIdStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            Logger.MethodAndTrace(
                new LoggerParams("xmlUser", xmlUser),
                new LoggerParams("xmlData", xmlData)
            );

            int diag = 0;
            string jmeno, prijmeni, datumNarozeni, obecNarozeniRuianId;

            using (ReaderXml rx = new ReaderXml(xmlData))
            {
                jmeno = rx.XmlValue("jmeno");
                prijmeni = rx.XmlValue("prijmeni");
                datumNarozeni = rx.XmlValue("datumNarozeni");
                obecNarozeniRuianId = rx.XmlValue("obecNarozeniRuianId");
            }
            try
            {
                // For J, P, D and an obecNarozeniRuianId O the path is
                // VyhledatDleJmenoPrijmeniObecNarozeniRuianId/J/P/D/O.
                string data = "VyhledatDleJmenoPrijmeniObecNarozeniRuianId/" + jmeno + "/" + prijmeni + "/" + datumNarozeni + "/" + obecNarozeniRuianId;

                string url = MainComStarter.AppendUriOnPracovnik(data, xmlUser);
                diag = SendToServices.SendToService("api/v1/pacienti", url, RequestMethod.GET, ResponseType.JSON, xmlUser, null, out xmlOutput);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                using (ExceptionWriter ew = new ExceptionWriter(ex))
                {
                    xmlOutput = ew.ToXmlAsString();
                    diag = ew.ErrorCode;
                }
            }

            Logger.ResultAndTrace(
                new LoggerParams("xmlOutput", xmlOutput),
                new LoggerParams("return", diag.ToString())
            );

            return diag;
        }
        #endregion
        #region VyhledatDleJmenoPrijmeniObvodNarozeniRuianIdXml

        public int VyhledatDleJmenoPrijmeniObvodNarozeniRuianIdXml(System.Runtime.InteropServices.ComTypes.IStream xmlUser, System.Runtime.InteropServices.ComTypes.IStream xmlData, System.Runtime.InteropServices.ComTypes.IStream xmlOutput)
        {
            //first method do call, write log for method and send all parameteres
            string xmloutputstr;
            // This wrapper converts streams and returns the code of
            // VyhledatDleJmenoPrijmeniObvodNarozeniRuianIdStr.
            int diag = VyhledatDleJmenoPrijmeniObvodNarozeniRuianIdStr(StreamConventor.ToString(xmlUser), StreamConventor.ToString(xmlData), out xmloutputstr);
            StreamConventor.StringToIStream(xmlOutput, xmloutputstr);
            return diag;
        }

        /// <summary>
        /// This method follows the same pattern as the obecNarozeniRuianId search, but the last
        /// segment is obvodNarozeniRuianId, read from its own element.
        /// </summary>
        public int VyhledatDleJmenoPrijmeniObvodNarozeniRuianIdStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            Logger.MethodAndTrace(
                new LoggerParams("xmlUser", xmlUser),
                new LoggerParams("xmlData", xmlData)
            );

            int diag = 0;
            string jmeno, prijmeni, datumNarozeni, obvodNarozeniRuianId;

            using (ReaderXml rx = new ReaderXml(xmlData))
            {
                jmeno = rx.XmlValue("jmeno");
                prijmeni = rx.XmlValue("prijmeni");
                datumNarozeni = rx.XmlValue("datumNarozeni");
                obvodNarozeniRuianId = rx.XmlValue("obvodNarozeniRuianId");
            }
            try
            {
                // The path differs from the obec variant only in its method name and last value.
                string data = "VyhledatDleJmenoPrijmeniObvodNarozeniRuianId/" + jmeno + "/" + prijmeni + "/" + datumNarozeni + "/" + obvodNarozeniRuianId;

                string url = MainComStarter.AppendUriOnPracovnik(data, xmlUser);
                diag = SendToServices.SendToService("api/v1/pacienti", url, RequestMethod.GET, ResponseType.JSON, xmlUser, null, out xmlOutput);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                using (ExceptionWriter ew = new ExceptionWriter(ex))
                {
                    xmlOutput = ew.ToXmlAsString();
                    diag = ew.ErrorCode;
                }
            }

            Logger.ResultAndTrace(
                new LoggerParams("xmlOutput", xmlOutput),
                new LoggerParams("return", diag.ToString())
            );

            return diag;
        }
        #endregion        

        #region AktualizujKontaktniUdajePacienaXml
        public int AktualizujKontaktniUdajePacienaXml(System.Runtime.InteropServices.ComTypes.IStream xmlUser, System.Runtime.InteropServices.ComTypes.IStream xmlData, System.Runtime.InteropServices.ComTypes.IStream xmlOutput)
        {
            //first method do call, write log for method and send all parameteres
            string xmloutputstr;
            // The Xml entry point and the Str method it calls have different spellings; the Xml
            // name is what outside callers use.
            int diag = AktualizujKontaktniUdajePacientaStr(StreamConventor.ToString(xmlUser), StreamConventor.ToString(xmlData), out xmloutputstr);
            StreamConventor.StringToIStream(xmlOutput, xmloutputstr);
            return diag;
        }

        /// <summary>
        /// Updates contact details with a POST. PacientData.PacientXmlToJson turns xmlData into a
        /// JObject, which is passed as SendToService's final argument. The literal path does not go
        /// through AppendUriOnPracovnik, unlike the GET calls.
        /// </summary>
        public int AktualizujKontaktniUdajePacientaStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            Logger.MethodAndTrace(
                new LoggerParams("xmlUser", xmlUser),
                new LoggerParams("xmlData", xmlData)
            );

            int diag = 0;
            try
            {
                // The out parameter of PacientXmlToJson replaces this initial JObject. Conversion
                // runs inside the try block, so a conversion failure becomes an ExceptionWriter
                // reply.
                JObject json = new JObject();
                PacientData.PacientXmlToJson(xmlData, out json);
                
                // The sixth argument stays null; the data travels only in the JSON argument.
                diag = SendToServices.SendToService("api/v1/pacienti", "AktualizujKontaktniUdajePacienta", RequestMethod.POST, ResponseType.JSON, xmlUser, null, out xmlOutput, json);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                using (ExceptionWriter ew = new ExceptionWriter(ex))
                {
                    xmlOutput = ew.ToXmlAsString();
                    diag = ew.ErrorCode;
                }
            }

            Logger.ResultAndTrace(
                new LoggerParams("xmlOutput", xmlOutput),
                new LoggerParams("return", diag.ToString())
            );

            return diag;
        }
        #endregion

        #region VytvorPacientaCizinceXml
        public int VytvorPacientaCizinceXml(System.Runtime.InteropServices.ComTypes.IStream xmlUser, System.Runtime.InteropServices.ComTypes.IStream xmlData, System.Runtime.InteropServices.ComTypes.IStream xmlOutput)
        {
            //first method do call, write log for method and send all parameteres
            string xmloutputstr;
            // This wrapper converts streams and returns the code of VytvorPacientaCizinceStr.
            int diag = VytvorPacientaCizinceStr(StreamConventor.ToString(xmlUser), StreamConventor.ToString(xmlData), out xmloutputstr);
            StreamConventor.StringToIStream(xmlOutput, xmloutputstr);
            return diag;
        }

        /// <summary>
        /// Creates a foreign patient with a POST. The body is built from xmlData by
        /// PacientData.CizinecXmlToJson, and the reply is returned as the service gave it.
        /// </summary>
        public int VytvorPacientaCizinceStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            Logger.MethodAndTrace(
                new LoggerParams("xmlUser", xmlUser),
                new LoggerParams("xmlData", xmlData)
            );

            int diag = 0;
            try
            {
                JObject json = new JObject();
                // This uses the foreigner converter rather than PacientXmlToJson, so the JSON
                // layout follows CizinecXmlToJson.
                PacientData.CizinecXmlToJson(xmlData, out json);

                // As with the contact update, the path is a literal with no AppendUriOnPracovnik
                // step.
                diag = SendToServices.SendToService("api/v1/pacienti", "VytvorPacientaCizince", RequestMethod.POST, ResponseType.JSON, xmlUser, null, out xmlOutput, json);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                using (ExceptionWriter ew = new ExceptionWriter(ex))
                {
                    xmlOutput = ew.ToXmlAsString();
                    diag = ew.ErrorCode;
                }
            }

            Logger.ResultAndTrace(
                new LoggerParams("xmlOutput", xmlOutput),
                new LoggerParams("return", diag.ToString())
            );

            return diag;
        }
        #endregion

        #region VyhledatCizinceDleCislaPojistenceXml

        public int VyhledatCizinceDleCislaPojistenceXml(System.Runtime.InteropServices.ComTypes.IStream xmlUser, System.Runtime.InteropServices.ComTypes.IStream xmlData, System.Runtime.InteropServices.ComTypes.IStream xmlOutput)
        {
            //first method do call, write log for method and send all parameteres
            string xmloutputstr;
            // This wrapper converts streams and returns the code of
            // VyhledatCizinceDleCislaPojistenceStr.
            int diag = VyhledatCizinceDleCislaPojistenceStr(StreamConventor.ToString(xmlUser), StreamConventor.ToString(xmlData), out xmloutputstr);
            StreamConventor.StringToIStream(xmlOutput, xmloutputstr);
            return diag;
        }

        /// <summary>
        /// Looks up a foreigner by cisloPojistence and normalizes the reply with
        /// UpdatePacientResponse, passing a null id.
        /// </summary>
        public int VyhledatCizinceDleCislaPojistenceStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            Logger.MethodAndTrace(
                new LoggerParams("xmlUser", xmlUser),
                new LoggerParams("xmlData", xmlData)
            );

            string cisloPojistence;
            int diag = 0;

            using (ReaderXml rx = new ReaderXml(xmlData))
            {
                // Only cisloPojistence is read; other elements in xmlData are ignored.
                cisloPojistence = rx.XmlValue("cisloPojistence");
            }

            try
            {
                // For a number N the path is VyhledatCizinceDleCislaPojistence/N.
                string url = MainComStarter.AppendUriOnPracovnik("VyhledatCizinceDleCislaPojistence/" + cisloPojistence, xmlUser);
                diag = SendToServices.SendToService("api/v1/pacienti", url, RequestMethod.GET, ResponseType.JSON, xmlUser, null, out xmlOutput);
                // A matched not-found reply is replaced by a PacientNebylNalezen document without
                // an id, and the code becomes 0.
                UpdatePacientResponse(ref xmlOutput, null, ref diag);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                using (ExceptionWriter ew = new ExceptionWriter(ex))
                {
                    xmlOutput = ew.ToXmlAsString();
                    diag = ew.ErrorCode;
                }
            }

            Logger.ResultAndTrace(
                new LoggerParams("xmlOutput", xmlOutput),
                new LoggerParams("return", diag.ToString())
            );

            return diag;
        }
        #endregion

        #region VyhledatCizinceDleCislaObcanskehoPrukazuXml

        public int VyhledatCizinceDleCislaObcanskehoPrukazuXml(System.Runtime.InteropServices.ComTypes.IStream xmlUser, System.Runtime.InteropServices.ComTypes.IStream xmlData, System.Runtime.InteropServices.ComTypes.IStream xmlOutput)
        {
            //first method do call, write log for method and send all parameteres
            string xmloutputstr;
            // This wrapper converts streams and returns the code of
            // VyhledatCizinceDleCislaObcanskehoPrukazuStr.
            int diag = VyhledatCizinceDleCislaObcanskehoPrukazuStr(StreamConventor.ToString(xmlUser), StreamConventor.ToString(xmlData), out xmloutputstr);
            StreamConventor.StringToIStream(xmlOutput, xmloutputstr);
            return diag;
        }

        /// <summary>
        /// Looks up a foreigner by the cisloOP element and then applies the same reply
        /// normalization as the other foreigner lookups.
        /// </summary>
        public int VyhledatCizinceDleCislaObcanskehoPrukazuStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            Logger.MethodAndTrace(
                new LoggerParams("xmlUser", xmlUser),
                new LoggerParams("xmlData", xmlData)
            );

            string cisloOP;
            int diag = 0;

            using (ReaderXml rx = new ReaderXml(xmlData))
            {
                // The element is read as cisloOP; the path segment takes its text unchanged.
                cisloOP = rx.XmlValue("cisloOP");
            }
            try
            {
                // For a value C the path is VyhledatCizinceDleCislaObcanskehoPrukazu/C.
                string url = MainComStarter.AppendUriOnPracovnik("VyhledatCizinceDleCislaObcanskehoPrukazu/" + cisloOP, xmlUser);
                diag = SendToServices.SendToService("api/v1/pacienti", url, RequestMethod.GET, ResponseType.JSON, xmlUser, null, out xmlOutput);
                // The id is null here too, so a substitute reply carries only its vysledek.
                UpdatePacientResponse(ref xmlOutput, null, ref diag);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                using (ExceptionWriter ew = new ExceptionWriter(ex))
                {
                    xmlOutput = ew.ToXmlAsString();
                    diag = ew.ErrorCode;
                }
            }

            Logger.ResultAndTrace(
                new LoggerParams("xmlOutput", xmlOutput),
                new LoggerParams("return", diag.ToString())
            );

            return diag;
        }
        #endregion

        #region VyhledatCizinceDleCislaPasuXml

        public int VyhledatCizinceDleCislaPasuXml(System.Runtime.InteropServices.ComTypes.IStream xmlUser, System.Runtime.InteropServices.ComTypes.IStream xmlData, System.Runtime.InteropServices.ComTypes.IStream xmlOutput)
        {
            //first method do call, write log for method and send all parameteres
            string xmloutputstr;
            // This wrapper converts streams and returns the code of
            // VyhledatCizinceDleCislaPasuStr.
            int diag = VyhledatCizinceDleCislaPasuStr(StreamConventor.ToString(xmlUser), StreamConventor.ToString(xmlData), out xmloutputstr);
            StreamConventor.StringToIStream(xmlOutput, xmloutputstr);
            return diag;
        }

        /// <summary>
        /// Looks up a foreigner by cisloPasu, using the same flow and UpdatePacientResponse step as
        /// the other two foreigner lookups.
        /// </summary>
        public int VyhledatCizinceDleCislaPasuStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            Logger.MethodAndTrace(
                new LoggerParams("xmlUser", xmlUser),
                new LoggerParams("xmlData", xmlData)
            );

            string cisloPasu;
            int diag = 0;

            using (ReaderXml rx = new ReaderXml(xmlData))
            {
                // Only cisloPasu is taken from xmlData.
                cisloPasu = rx.XmlValue("cisloPasu");
            }
            try
            {
                // For a passport number X the path is VyhledatCizinceDleCislaPasu/X.
                string url = MainComStarter.AppendUriOnPracovnik("VyhledatCizinceDleCislaPasu/" + cisloPasu, xmlUser);
                diag = SendToServices.SendToService("api/v1/pacienti", url, RequestMethod.GET, ResponseType.JSON, xmlUser, null, out xmlOutput);
                // Normalization follows the request, so its rewritten code is the one returned.
                UpdatePacientResponse(ref xmlOutput, null, ref diag);

            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                using (ExceptionWriter ew = new ExceptionWriter(ex))
                {
                    xmlOutput = ew.ToXmlAsString();
                    diag = ew.ErrorCode;
                }
            }

            Logger.ResultAndTrace(
                new LoggerParams("xmlOutput", xmlOutput),
                new LoggerParams("return", diag.ToString())
            );

            return diag;
        }
        #endregion
        #region VyhledatMePacientyXml

        // tag podobné jako u parametrů - automatické zjišagtní tagů z xml
        public int VyhledatMePacientyXml(System.Runtime.InteropServices.ComTypes.IStream xmlUser, System.Runtime.InteropServices.ComTypes.IStream xmlData, System.Runtime.InteropServices.ComTypes.IStream xmlOutput)
        {
            //first method do call, write log for method and send all parameteres
            string xmloutputstr;
            // This wrapper converts streams and returns the code of VyhledatMePacientyStr.
            int diag = VyhledatMePacientyStr(StreamConventor.ToString(xmlUser), StreamConventor.ToString(xmlData), out xmloutputstr);
            StreamConventor.StringToIStream(xmlOutput, xmloutputstr);
            return diag;

        }

        /// <summary>
        /// Builds its query from whatever child nodes xmlData contains, not from fixed element
        /// names. Each non-comment node is appended as a name and text pair, and the reply is
        /// returned unchanged.
        /// </summary>
        public int VyhledatMePacientyStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            Logger.MethodAndTrace(new LoggerParams("xmlUser", xmlUser), new LoggerParams("xmlData", xmlData));

            int diag = 0;
            // The path starts as the bare method name, and UrlBuilder.AppendParam extends it in
            // place through ref.
            string data = "VyhledatMePacienty";
            using (ReaderXml rx = new ReaderXml(xmlData))
            {
                XmlElement element = null;

                // The nodes come from rx.SelectNodes with an empty path, and they are appended in
                // document order.
                foreach (object node in rx.SelectNodes(""))
                {
                    // Comments inside xmlData are skipped, so commenting out an element drops it
                    // from the query.
                    if (!(node is XmlComment))
                    {
                        // Every other node is cast to XmlElement; the cast runs outside the try
                        // block, so a failure propagates to the caller.
                        element = (XmlElement)node;
                        // For example, elements jmeno with text X and prijmeni with text Y lead to
                        // two AppendParam calls, (jmeno, X) then (prijmeni, Y).
                        UrlBuilder.AppendParam(ref data, element.Name, element.InnerText);
                    }
                }
            }

            try
            {
                // AppendUriOnPracovnik runs after all parameters have been appended, so it
                // receives the complete path.
                data = MainComStarter.AppendUriOnPracovnik(data, xmlUser);
                diag = SendToServices.SendToService("api/v1/pacienti", data, RequestMethod.GET, ResponseType.JSON, xmlUser, null, out xmlOutput);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                using (ExceptionWriter ew = new ExceptionWriter(ex))
                {
                    xmlOutput = ew.ToXmlAsString();
                    diag = ew.ErrorCode;
                }
            }

            Logger.ResultAndTrace(new LoggerParams("xmlOutput", xmlOutput), new LoggerParams("return", diag.ToString()));

            return diag;
        }
        #endregion        
        #region OsobaNesplnujePodminkyTestovaniXml

        public int OsobaNesplnujePodminkyTestovaniXml(System.Runtime.InteropServices.ComTypes.IStream xmlUser, System.Runtime.InteropServices.ComTypes.IStream xmlData, System.Runtime.InteropServices.ComTypes.IStream xmlOutput)
        {
            //first method do call, write log for method and send all parameteres
            string xmloutputstr;
            // This wrapper converts streams and returns the code of
            // OsobaNesplnujePodminkyTestovaniStr.
            int diag = OsobaNesplnujePodminkyTestovaniStr(StreamConventor.ToString(xmlUser), StreamConventor.ToString(xmlData), out xmloutputstr);
            StreamConventor.StringToIStream(xmlOutput, xmloutputstr);
            return diag;
        }

        /// <summary>
        /// Sends pacientId as a path segment of a GET to OsobaNesplnujePodminkyTestovani and
        /// returns the reply unchanged.
        /// </summary>
        public int OsobaNesplnujePodminkyTestovaniStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            Logger.MethodAndTrace(new LoggerParams("xmlUser", xmlUser), new LoggerParams("xmlData", xmlData));

            int diag = 0;
            // The empty initial value is always overwritten by XmlValue before use.
            string pacientId = "";

            using (ReaderXml rx = new ReaderXml(xmlData))
            {
                pacientId = rx.XmlValue("pacientId");
            }

            // The path is built outside the try block; only the AppendUriOnPracovnik step and the
            // request run inside it.
            string data = "OsobaNesplnujePodminkyTestovani/" + pacientId;
            try
            {
                data = MainComStarter.AppendUriOnPracovnik(data, xmlUser);
                // There is no UpdatePacientResponse step here, so any nonzero code reaches the
                // caller unchanged.
                diag = SendToServices.SendToService("api/v1/pacienti", data, RequestMethod.GET, ResponseType.JSON, xmlUser, null, out xmlOutput);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                using (ExceptionWriter ew = new ExceptionWriter(ex))
                {
                    xmlOutput = ew.ToXmlAsString();
                    diag = ew.ErrorCode;
                }
            }

            Logger.ResultAndTrace(new LoggerParams("xmlOutput", xmlOutput), new LoggerParams("return", diag.ToString()));

            return diag;
        }
        #endregion

        #region VyhledatSeznamDleJmenoPrijmeniRc 

        public int VyhledatSeznamDleJmenoPrijmeniRcXml(System.Runtime.InteropServices.ComTypes.IStream xmlUser, System.Runtime.InteropServices.ComTypes.IStream xmlData, System.Runtime.InteropServices.ComTypes.IStream xmlOutput)
        {
            //first method do call, write log for method and send all parameteres
            string xmloutputstr;
            // This wrapper converts streams and returns the code of
            // VyhledatSeznamDleJmenoPrijmeniRcStr.
            int diag = VyhledatSeznamDleJmenoPrijmeniRcStr(StreamConventor.ToString(xmlUser), StreamConventor.ToString(xmlData), out xmloutputstr);
            StreamConventor.StringToIStream(xmlOutput, xmloutputstr);
            return diag;
        }

        /// <summary>
        /// Returns a list for name and birth number. The reply is returned unchanged.
        /// </summary>
        public int VyhledatSeznamDleJmenoPrijmeniRcStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            // The inputs match VyhledatDleJmenoPrijmeniRcStr, but the list reply skips
            // UpdatePacientResponse.
            Logger.MethodAndTrace(
                new LoggerParams("xmlUser", xmlUser),
                new LoggerParams("xmlData", xmlData)
            );

            int diag = 0;
            string jmeno, prijmeni, rodneCislo;

            using (ReaderXml rx = new ReaderXml(xmlData))
            {
                jmeno = rx.XmlValue("jmeno");
                prijmeni = rx.XmlValue("prijmeni");
                rodneCislo = rx.XmlValue("rodneCislo");
            }
            try
            {
                // For J, P and R the path is VyhledatSeznamDleJmenoPrijmeniRc/J/P/R.
                string url = MainComStarter.AppendUriOnPracovnik("VyhledatSeznamDleJmenoPrijmeniRc/" + jmeno + "/" + prijmeni + "/" + rodneCislo, xmlUser);
                diag = SendToServices.SendToService("api/v1/pacienti", url, RequestMethod.GET, ResponseType.JSON, xmlUser, null, out xmlOutput);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                using (ExceptionWriter ew = new ExceptionWriter(ex))
                {
                    xmlOutput = ew.ToXmlAsString();
                    diag = ew.ErrorCode;
                }
            }

            Logger.ResultAndTrace(
                new LoggerParams("xmlOutput", xmlOutput),
                new LoggerParams("return", diag.ToString())
            );

            return diag;
        }

        #endregion

        #region VyhledatSeznamDleJmenoPrijmeniDatumNarozeni

        public int VyhledatSeznamDleJmenoPrijmeniDatumNarozeniXml(System.Runtime.InteropServices.ComTypes.IStream xmlUser, System.Runtime.InteropServices.ComTypes.IStream xmlData, System.Runtime.InteropServices.ComTypes.IStream xmlOutput)
        {
            //first method do call, write log for method and send all parameteres
            string xmloutputstr;
            // This wrapper converts streams and returns the code of
            // VyhledatSeznamDleJmenoPrijmeniDatumNarozeniStr.
            int diag = VyhledatSeznamDleJmenoPrijmeniDatumNarozeniStr(StreamConventor.ToString(xmlUser), StreamConventor.ToString(xmlData), out xmloutputstr);
            StreamConventor.StringToIStream(xmlOutput, xmloutputstr);
            return diag;
        }

        /// <summary>
        /// The list variant of the birth-date search; the same three fields go into the path and
        /// the reply is passed through as received.
        /// </summary>
        public int VyhledatSeznamDleJmenoPrijmeniDatumNarozeniStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            Logger.MethodAndTrace(
                new LoggerParams("xmlUser", xmlUser),
                new LoggerParams("xmlData", xmlData)
            );

            int diag = 0;
            string jmeno, prijmeni, datumNarozeni;

            using (ReaderXml rx = new ReaderXml(xmlData))
            {
                jmeno = rx.XmlValue("jmeno");
                prijmeni = rx.XmlValue("prijmeni");
                datumNarozeni = rx.XmlValue("datumNarozeni");
            }
            try
            {
                // For J, P and D the path is VyhledatSeznamDleJmenoPrijmeniDatumNarozeni/J/P/D.
                string url = MainComStarter.AppendUriOnPracovnik("VyhledatSeznamDleJmenoPrijmeniDatumNarozeni/" + jmeno + "/" + prijmeni + "/" + datumNarozeni, xmlUser);
                diag = SendToServices.SendToService("api/v1/pacienti", url, RequestMethod.GET, ResponseType.JSON, xmlUser, null, out xmlOutput);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                using (ExceptionWriter ew = new ExceptionWriter(ex))
                {
                    xmlOutput = ew.ToXmlAsString();
                    diag = ew.ErrorCode;
                }
            }

            Logger.ResultAndTrace(
                new LoggerParams("xmlOutput", xmlOutput),
                new LoggerParams("return", diag.ToString())
            );

            return diag;
        }
        #endregion 
        
        #region AktualizujCisloPojistenceXml
        public int AktualizujCisloPojistenceXml(System.Runtime.InteropServices.ComTypes.IStream xmlUser, System.Runtime.InteropServices.ComTypes.IStream xmlData, System.Runtime.InteropServices.ComTypes.IStream xmlOutput)
        {
            //first method do call, write log for method and send all parameteres
            string xmloutputstr;
            // This wrapper converts streams and returns the code of AktualizujCisloPojistenceStr.
            int diag = AktualizujCisloPojistenceStr(StreamConventor.ToString(xmlUser), StreamConventor.ToString(xmlData), out xmloutputstr);
            StreamConventor.StringToIStream(xmlOutput, xmloutputstr);
            return diag;
        }

        /// <summary>
        /// Updates the insurance number with a POST. Unlike the other POST methods, it sends
        /// xmlData as it arrived instead of converting it to JSON, and it does go through
        /// AppendUriOnPracovnik.
        /// </summary>
        public int AktualizujCisloPojistenceStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            Logger.MethodAndTrace(
                new LoggerParams("xmlUser", xmlUser),
                new LoggerParams("xmlData", xmlData)
            );

            int diag = 0;
            try
            {
                // xmlData is not read here, so malformed input is not detected before the request.
                string url = MainComStarter.AppendUriOnPracovnik("AktualizujCisloPojistence", xmlUser);
                // xmlData takes the sixth-argument position that the GET calls leave null, and no
                // JObject is passed.
                diag = SendToServices.SendToService("api/v1/pacienti", url, RequestMethod.POST, ResponseType.JSON, xmlUser, xmlData, out xmlOutput);

            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                using (ExceptionWriter ew = new ExceptionWriter(ex))
                {
                    xmlOutput = ew.ToXmlAsString();
                    diag = ew.ErrorCode;
                }
            }

            Logger.ResultAndTrace(
                new LoggerParams("xmlOutput", xmlOutput),
                new LoggerParams("return", diag.ToString())
            );

            return diag;
        }
        #endregion    
        
        #region VyhledatDleNiaBsiXml

        /// <summary>
        /// Internal, so only code in this assembly can call it. Otherwise it is the same stream
        /// wrapper as the public ones.
        /// </summary>
        internal int VyhledatDleNiaBsiXml(System.Runtime.InteropServices.ComTypes.IStream xmlUser, System.Runtime.InteropServices.ComTypes.IStream xmlData, System.Runtime.InteropServices.ComTypes.IStream xmlOutput)
        {
            //first method do call, write log for method and send all parameteres
            string xmloutputstr;
            int diag = VyhledatDleNiaBsiStr(StreamConventor.ToString(xmlUser), StreamConventor.ToString(xmlData), out xmloutputstr);
            StreamConventor.StringToIStream(xmlOutput, xmloutputstr);
            return diag;
        }

        /// <summary>
        /// Looks up a patient by the bsi element with GET VyhledatDleNiaBsi/{bsi} and returns the
        /// reply without normalization.
        /// </summary>
        internal int VyhledatDleNiaBsiStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            Logger.MethodAndTrace(
                new LoggerParams("xmlUser", xmlUser),
                new LoggerParams("xmlData", xmlData)
            );

            int diag = 0;
            string bsi;

            using (ReaderXml rx = new ReaderXml(xmlData))
            {
                // Only bsi is read; it is placed into the path as its raw text.
                bsi = rx.XmlValue("bsi");
            }

            try
            {
                // For a value B the path is VyhledatDleNiaBsi/B before it goes to
                // AppendUriOnPracovnik with xmlUser.
                string url = MainComStarter.AppendUriOnPracovnik("VyhledatDleNiaBsi/" + bsi, xmlUser);
                diag = SendToServices.SendToService("api/v1/pacienti", url, RequestMethod.GET, ResponseType.JSON, xmlUser, null, out xmlOutput);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                using (ExceptionWriter ew = new ExceptionWriter(ex))
                {
                    xmlOutput = ew.ToXmlAsString();
                    diag = ew.ErrorCode;
                }
            }

            Logger.ResultAndTrace(
                new LoggerParams("xmlOutput", xmlOutput),
                new LoggerParams("return", diag.ToString())
            );

            return diag;
        }

        #endregion
    }
}
