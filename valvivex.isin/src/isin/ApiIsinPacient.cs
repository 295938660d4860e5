/*
 * Wraps the patient operations of the service route "api/v1/pacienti" so that each one can be
 * called with COM IStream objects or with strings. Each Xml method passes its two input streams
 * through StreamConventor.ToString to the matching Str method. It then writes that method's output
 * text into the third stream with StreamConventor.StringToIStream. Each Str method logs its inputs
 * and builds a route, which for most operations is passed with xmlUser through
 * ComMainStarter.AppendUriOnPracovnik; it then calls SendToServices.SendToService and turns any
 * exception into error XML and an error code through ExceptionWriter. Five single-patient lookups
 * also pass the service output through UpdatePacientResponse, which reshapes it and can turn a
 * not-found or input-error reply into a PacientNebylNalezen result with return code 0.
 */
using valvivex.isin.logger;
using valvivex.Tools;
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Xml;

namespace valvivex.isin.isin
{
    /// <summary>
    /// ComVisible(false) keeps this class out of COM type export, even though every Xml method
    /// takes the ComTypes IStream interface; callers must still hand in objects that implement that
    /// interface.
    /// </summary>
    [ComVisible(false)]
    [Guid("379A0791-C411-4359-9920-198020E6028A")]
    public class ApiIsinPacient : IDisposable
    {
        #region IDisposable Support

        /// <summary>
        /// The class declares no fields, so this Dispose has nothing to release, and a using block
        /// around an instance frees nothing either.
        /// </summary>
        public void Dispose()
        {

        }
        #endregion

        /// <summary>
        /// Vyhledá pacienta podle Id pacienta
        /// Služba je pouze pro odbornou pracovníky. Umožní vyhledat pacienta p5odle jeho hlavního id z Registru osob.
        /// ID ze systému evidence pacientů nemusí být celosvětově jednoznačné například při fúzích pracovišť, doporučuje se používat toto Id jen pro odborné účely.
        /// </summary>
        /// <param name="xmlUser"></param>
        /// <param name="xmlData"></param>
        /// <param name="xmlOutput"></param>
        /// <returns></returns>
        public int VyhledatPacientaDleIdXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            string xml;
            // Same wrapper shape as every Xml method here: both input streams are read as text,
            // the Str method does all the work and sets the return code, and its output text,
            // including error XML from a failed call, goes into xmlOutput.
            int intReturnValue = VyhledatPacientaDleIdStr(StreamConventor.ToString(xmlUser), StreamConventor.ToString(xmlData), out xml);
            StreamConventor.StringToIStream(xmlOutput, xml);
            return intReturnValue;
        }

        /// <summary>
        /// Gets its result from a GET on the id route; that reply then passes through
        /// UpdatePacientResponse, so a missing patient comes back as a PacientNebylNalezen result
        /// carrying the requested id instead of an error.
        /// </summary>
        public int VyhledatPacientaDleIdStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            // Both input strings are logged on entry, so the user XML ends up in the trace along
            // with the query data.
            Logger.MethodAndTrace(new LoggerParams("xmlUser", xmlUser), new LoggerParams("xmlData", xmlData));

            string id;
            // Stays 0 unless the service call, UpdatePacientResponse or the catch block sets
            // another code.
            int returnValue = 0;
            // This read sits outside the try block, so an exception thrown while reading xmlData
            // leaves the method instead of becoming error XML.
            using (ReaderXml readerXml = new ReaderXml(xmlData))
            {
                // A missing id element yields the default "", so the route becomes
                // "VyhledatPacientaDleId/" with an empty last segment.
                id = readerXml.XmlValue("id", "");
            }
            try
            {
                // The id is concatenated without escaping; for id 12345 the route passed on is
                // "VyhledatPacientaDleId/12345", and AppendUriOnPracovnik then extends it using
                // xmlUser.
                string Uri = ComMainStarter.AppendUriOnPracovnik("VyhledatPacientaDleId/" + id, xmlUser);
                // GET with no body and no JSON object; the return code is the method's result so
                // far, and the reply text arrives through the out parameter.
                returnValue = SendToServices.SendToService("api/v1/pacienti", Uri, RequestMethod.GET, ResponseType.JSON, xmlUser, null, out xmlOutput, null, true);

                // Passing the id lets a not-found reply be rebuilt with the patient Id filled in;
                // the method may change both the output text and the return code.
                UpdatePacientResponse(ref xmlOutput, id, ref returnValue);
            }
            catch (Exception e)
            {
                // Any failure inside the try, including XmlException from parsing the reply or an
                // out-of-range Substring in UpdatePacientResponse, ends up here.
                Logger.Exception(e, false);
                // ExceptionWriter supplies both the error XML and the code, so the caller gets a
                // consistent pair even on failure.
                using (ExceptionWriter exceptionWriter = new ExceptionWriter(e))
                {
                    xmlOutput = exceptionWriter.ToXmlAsString();
                    returnValue = exceptionWriter.ErrorCode;
                }
            }
            // Runs on both the success path and the error path, because xmlOutput is assigned in
            // each of them.
            Logger.ResultAndTrace(new LoggerParams("xmlOutput", xmlOutput), new LoggerParams("return", returnValue.ToString()));
            return returnValue;
        }

        /// <summary>
        /// Upravuje platné hodnoty
        /// </summary>
        /// <param name="xmlOutput"></param>
        private void UpdatePacientResponse(ref string xmlOutput, string id, ref int res)
        {
            // Two stages. The first runs only for return code 0 with non-empty output and rebuilds
            // the reply as a PacientByJmenoPrijmeni document. The second runs for codes 4040 or
            // 400 and may replace the output with a not-found result.
            if (res == 0 && !string.IsNullOrEmpty(xmlOutput))
            {
                using (PacientByJmenoPrijmeni pacient = new PacientByJmenoPrijmeni())
                {

                    // LoadXml throws on text that is not well-formed XML; the exception propagates
                    // to the calling Str method's catch block.
                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml(xmlOutput);

                    // The same text is parsed a second time by PacientByID.Load, and only its
                    // pacient part is moved into the new wrapper object.
                    pacient.item.pacient = PacientByID.Load(xmlOutput).pacient;

                    // The vysledek text is copied only when item/vysledek exists under the root
                    // element; otherwise Vysledek keeps whatever the new object starts with.
                    if ((doc.DocumentElement.SelectSingleNode("item/vysledek")) != null)
                    {
                        pacient.item.Vysledek = doc.DocumentElement.SelectSingleNode("item/vysledek")?.InnerText; ;
                    }

                    // Serializes the rebuilt object; the steps below inspect and trim this new
                    // text, not the service reply.
                    xmlOutput = pacient.SaveToString();

                    // An input-data error from the service is turned into code 400, so the second
                    // stage below handles it in the same call.
                    if (pacient.item.Vysledek.Equals("ChybaVstupnichDat"))
                    {
                        res = 400;
                    }
                    // When the serialized text starts with "<?", its first 146 characters are
                    // replaced with "<result>"; a 200-character string becomes "<result>" plus its
                    // last 54 characters. Text shorter than 146 characters makes Substring throw,
                    // and the caller's catch handles it.
                    if (xmlOutput.StartsWith("<?")) //v případě chyby při načítání jsou vráceny jen části validního XML dokumentu.
                    {
                        xmlOutput = "<result>" + xmlOutput.Substring(146, xmlOutput.Length - 146);
                    }
                }
            }

            // Code 4040 comes from the service; code 400 can also come from the first stage, so an
            // input-data error found there is processed here.
            if (res == 4040 || res == 400)
            {

                // An empty reply is left as it is, with its 4040 or 400 code unchanged.
                if (!string.IsNullOrEmpty(xmlOutput))
                {
                    XmlDocument doc = new XmlDocument();
                    // Parses either the raw error reply (4040) or the text rebuilt in the first
                    // stage.
                    doc.LoadXml(xmlOutput);

                    // The first test is relative to the root element and matches the exact message
                    // text. The second is an absolute path, so it matches only when the root is
                    // named result, as it is after the "<result>" rewrite above.
                    if (doc.DocumentElement.SelectSingleNode("originalErrors/errors/message")?.InnerText == "Požadovaný záznam nebyl nalezen." || (doc.SelectSingleNode("result/item/vysledek")?.InnerText.Equals("ChybaVstupnichDat") ?? false))
                    {
                        // A vysledek other than ChybaVstupnichDat is kept as the result message;
                        // an input-data error or a missing vysledek falls back to the default
                        // message. So a 400 that came from the first stage ends up as
                        // PacientNebylNalezen with code 0.
                        if ((doc.DocumentElement.SelectSingleNode("item/vysledek")) != null && (doc.DocumentElement.SelectSingleNode("item/vysledek")?.InnerText != "ChybaVstupnichDat"))
                        {
                            // Sets the code to 0, so the caller sees success with a result
                            // document that carries the service's own vysledek text.
                            res = PacientNebylNalezen(ref xmlOutput, id, doc.DocumentElement.SelectSingleNode("item/vysledek")?.InnerText);
                        }
                        else
                        {
                            // Sets the code to 0 and uses the default message; for the lookups
                            // that pass a null id, the patient Id is left unset.
                            res = PacientNebylNalezen(ref xmlOutput, id);
                        }
                    }
                    // Clears only this local document; xmlOutput has already been replaced or is
                    // left unchanged.
                    doc.RemoveAll();
                }
            }
        }

        /// <summary>
        /// Builds a fresh result holding only the message and, when known, the patient Id,
        /// overwriting whatever xmlOutput held. It returns 0 in every case, which callers store as
        /// the new return code.
        /// </summary>
        private int PacientNebylNalezen(ref string xmlOutput, string id, string VysledekMessage = "PacientNebylNalezen")
        {
            using (PacientByJmenoPrijmeni pacient = new PacientByJmenoPrijmeni())
            {
                // The message is written before serializing, so the output carries either the
                // default "PacientNebylNalezen" or the text the caller passed.
                pacient.item.Vysledek = VysledekMessage;
                // A null or empty id, as the lookups by name or document number pass, leaves the
                // Id as the new object sets it.
                if (!string.IsNullOrEmpty(id))
                {
                    pacient.item.pacient.Id = id;
                }
                // The new serialized object fully replaces the previous reply or error text.
                xmlOutput = pacient.SaveToString();

                // Same prefix handling as in UpdatePacientResponse: the first 146 characters give
                // way to "<result>", and text shorter than that throws to the caller's catch.
                if (xmlOutput.StartsWith("<?"))  //v případě chyby při načítání jsou vráceny jen části validního XML dokumentu.
                {
                    xmlOutput = "<result>" + xmlOutput.Substring(146, xmlOutput.Length - 146);
                }
            }

            // A not-found outcome is reported as success; the output text tells the caller what
            // happened.
            return 0;
        }

        /// <summary>
        /// Vyhledá pacienta podle trojice Jméno, příjmení, Rč
        /// * Purpose
        /// This operation is used to find patient according to Jméno, příjmení, Rč.
        /// </summary>
        /// <param name="xmlUser"></param>
        /// <param name="xmlData"></param>
        /// <param name="xmlOutput"></param>
        /// <returns></returns>

        public int VyhledatDleJmenoPrijmeniRcXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            // Stream wrapper for the lookup by first name, surname and birth number; the return
            // code is taken from the Str method unchanged.
            string xml;
            int intReturnValue = VyhledatDleJmenoPrijmeniRcStr(StreamConventor.ToString(xmlUser), StreamConventor.ToString(xmlData), out xml);
            StreamConventor.StringToIStream(xmlOutput, xml);
            return intReturnValue;
        }

        /// <summary>
        /// Three path segments from xmlData form the route; the reply is then normalized by
        /// UpdatePacientResponse like the lookup by id.
        /// </summary>
        public int VyhledatDleJmenoPrijmeniRcStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            Logger.MethodAndTrace(new LoggerParams("xmlUser", xmlUser), new LoggerParams("xmlData", xmlData));

            int returnValue = 0;

            string jmeno, prijmeni, rodneCislo;

            using (ReaderXml readerXml = new ReaderXml(xmlData))
            {
                jmeno = readerXml.XmlValue("jmeno", "");
                prijmeni = readerXml.XmlValue("prijmeni", "");
                // Missing elements become "", which leaves empty segments such as
                // "VyhledatDleJmenoPrijmeniRc/Jan//" when only the first name is given.
                rodneCislo = readerXml.XmlValue("rodneCislo", "");
            }
            try
            {
                // Values go into the path as read, with no escaping here, in the order first name,
                // surname, birth number.
                string Uri = ComMainStarter.AppendUriOnPracovnik("VyhledatDleJmenoPrijmeniRc/" + jmeno + "/" + prijmeni + "/" + rodneCislo, xmlUser);
                returnValue = SendToServices.SendToService("api/v1/pacienti", Uri, RequestMethod.GET, ResponseType.JSON, xmlUser, null, out xmlOutput, null, true);
                // No id is known for this lookup, so a not-found result carries no patient Id.
                UpdatePacientResponse(ref xmlOutput, null, ref returnValue);
            }
            catch (Exception e)
            {
                Logger.Exception(e, false);
                using (ExceptionWriter exceptionWriter = new ExceptionWriter(e))
                {
                    xmlOutput = exceptionWriter.ToXmlAsString();
                    returnValue = exceptionWriter.ErrorCode;
                }
            }
            Logger.ResultAndTrace(new LoggerParams("xmlOutput", xmlOutput), new LoggerParams("return", returnValue.ToString()));
            return returnValue;
        }

        /// <summary>
        /// Vyhledá pacienta podle trojice Jméno, příjmení, datum narození
        /// </summary>
        /// <param name="xmlUser"></param>
        /// <param name="xmlData"></param>
        /// <param name="xmlOutput"></param>
        /// <returns></returns>
        public int VyhledatDleJmenoPrijmeniDatumNarozeniXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            // Stream wrapper for the lookup by first name, surname and birth date.
            string xml;
            int intReturnValue = VyhledatDleJmenoPrijmeniDatumNarozeniStr(StreamConventor.ToString(xmlUser), StreamConventor.ToString(xmlData), out xml);
            StreamConventor.StringToIStream(xmlOutput, xml);
            return intReturnValue;
        }

        /// <summary>
        /// Unlike the birth-number lookup, the reply is not passed through UpdatePacientResponse,
        /// so a 4040 reply and its error XML reach the caller as the service sent them.
        /// </summary>
        public int VyhledatDleJmenoPrijmeniDatumNarozeniStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            Logger.MethodAndTrace(new LoggerParams("xmlUser", xmlUser), new LoggerParams("xmlData", xmlData));

            int returnValue = 0;

            string jmeno, prijmeni, datumNarozeni;

            using (ReaderXml readerXml = new ReaderXml(xmlData))
            {
                jmeno = readerXml.XmlValue("jmeno", "");
                prijmeni = readerXml.XmlValue("prijmeni", "");
                // A missing date gives "", which becomes an empty last segment of the route.
                datumNarozeni = readerXml.XmlValue("datumNarozeni", "");
            }
            try
            {
                // Segment order is first name, surname, birth date; for example Jan, Novak,
                // 1980-01-01 gives "VyhledatDleJmenoPrijmeniDatumNarozeni/Jan/Novak/1980-01-01"
                // before AppendUriOnPracovnik.
                string Uri = ComMainStarter.AppendUriOnPracovnik("VyhledatDleJmenoPrijmeniDatumNarozeni/" + jmeno + "/" + prijmeni + "/" + datumNarozeni, xmlUser);
                returnValue = SendToServices.SendToService("api/v1/pacienti", Uri, RequestMethod.GET, ResponseType.JSON, xmlUser, null, out xmlOutput, null, true);
            }
            catch (Exception e)
            {
                Logger.Exception(e, false);
                using (ExceptionWriter exceptionWriter = new ExceptionWriter(e))
                {
                    xmlOutput = exceptionWriter.ToXmlAsString();
                    returnValue = exceptionWriter.ErrorCode;
                }
            }
            Logger.ResultAndTrace(new LoggerParams("xmlOutput", xmlOutput), new LoggerParams("return", returnValue.ToString()));
            return returnValue;
        }

        /// <summary>
        /// Vyhledá pacienta podle trojice Jméno, příjmení, místo narození RUIAN IDs. Místo narození může mít podobu obec nebo obvod
        /// </summary>
        /// <param name="xmlUser"></param>
        /// <param name="xmlData"></param>
        /// <param name="xmlOutput"></param>
        /// <returns></returns>
        public int VyhledatDleJmenoPrijmeniMistoNarozeniTextXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            // Stream wrapper for the lookup by name, birth date, citizenship code and birthplace
            // text.
            string xml;
            int intReturnValue = VyhledatDleJmenoPrijmeniMistoNarozeniTextStr(StreamConventor.ToString(xmlUser), StreamConventor.ToString(xmlData), out xml);
            StreamConventor.StringToIStream(xmlOutput, xml);
            return intReturnValue;
        }

        /// <summary>
        /// Reads five fields and sends them as path segments; the reply is returned without
        /// UpdatePacientResponse.
        /// </summary>
        public int VyhledatDleJmenoPrijmeniMistoNarozeniTextStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            Logger.MethodAndTrace(new LoggerParams("xmlUser", xmlUser), new LoggerParams("xmlData", xmlData));

            int returnValue = 0;

            string jmeno, prijmeni, datumNarozeni, zemeObcanstviKod, mistoNarozeniText;

            using (ReaderXml readerXml = new ReaderXml(xmlData))
            {
                jmeno = readerXml.XmlValue("jmeno", "");
                prijmeni = readerXml.XmlValue("prijmeni", "");
                datumNarozeni = readerXml.XmlValue("datumNarozeni", "");
                zemeObcanstviKod = readerXml.XmlValue("zemeObcanstviKod", "");
                mistoNarozeniText = readerXml.XmlValue("mistoNarozeniText", "");
            }
            try
            {
                // Segment order matters to the route: first name, surname, birth date, citizenship
                // country code, birthplace text. Free birthplace text is concatenated unescaped.
                string Uri = "VyhledatDleJmenoPrijmeniMistoNarozeniText/" + jmeno + "/" + prijmeni + "/" + datumNarozeni + "/" + zemeObcanstviKod + "/" + mistoNarozeniText;
                // The route is built first and extended with the xmlUser data in a separate step;
                // the result is the same as the inline form used by other lookups.
                Uri = ComMainStarter.AppendUriOnPracovnik(Uri, xmlUser);

                returnValue = SendToServices.SendToService("api/v1/pacienti", Uri, RequestMethod.GET, ResponseType.JSON, xmlUser, null, out xmlOutput, null, true);
            }
            catch (Exception e)
            {
                Logger.Exception(e, false);
                using (ExceptionWriter exceptionWriter = new ExceptionWriter(e))
                {
                    xmlOutput = exceptionWriter.ToXmlAsString();
                    returnValue = exceptionWriter.ErrorCode;
                }
            }
            Logger.ResultAndTrace(new LoggerParams("xmlOutput", xmlOutput), new LoggerParams("return", returnValue.ToString()));
            return returnValue;
        }

        /// <summary>
        /// Stream wrapper for the lookup by name, birth date and a municipality id.
        /// </summary>
        public int VyhledatDleJmenoPrijmeniObecNarozeniRuianIdXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            string xml;
            int intReturnValue = VyhledatDleJmenoPrijmeniObecNarozeniRuianIdStr(StreamConventor.ToString(xmlUser), StreamConventor.ToString(xmlData), out xml);
            StreamConventor.StringToIStream(xmlOutput, xml);
            return intReturnValue;
        }

        /// <summary>
        /// Sends four path segments and returns the service reply and code unchanged, apart from
        /// the exception handling.
        /// </summary>
        public int VyhledatDleJmenoPrijmeniObecNarozeniRuianIdStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            Logger.MethodAndTrace(new LoggerParams("xmlUser", xmlUser), new LoggerParams("xmlData", xmlData));

            int returnValue = 0;

            string jmeno, prijmeni, datumNarozeni, obecNarozeniRuianId;

            using (ReaderXml readerXml = new ReaderXml(xmlData))
            {
                jmeno = readerXml.XmlValue("jmeno", "");
                prijmeni = readerXml.XmlValue("prijmeni", "");
                datumNarozeni = readerXml.XmlValue("datumNarozeni", "");
                obecNarozeniRuianId = readerXml.XmlValue("obecNarozeniRuianId", "");
            }
            try
            {
                // Segment order: first name, surname, birth date, obecNarozeniRuianId; any of them
                // may be empty if the element is missing.
                string Uri = "VyhledatDleJmenoPrijmeniObecNarozeniRuianId/" + jmeno + "/" + prijmeni + "/" + datumNarozeni + "/" + obecNarozeniRuianId;
                Uri = ComMainStarter.AppendUriOnPracovnik(Uri, xmlUser);

                returnValue = SendToServices.SendToService("api/v1/pacienti", Uri, RequestMethod.GET, ResponseType.JSON, xmlUser, null, out xmlOutput, null, true);
            }
            catch (Exception e)
            {
                Logger.Exception(e, false);
                using (ExceptionWriter exceptionWriter = new ExceptionWriter(e))
                {
                    xmlOutput = exceptionWriter.ToXmlAsString();
                    returnValue = exceptionWriter.ErrorCode;
                }
            }
            Logger.ResultAndTrace(new LoggerParams("xmlOutput", xmlOutput), new LoggerParams("return", returnValue.ToString()));
            return returnValue;
        }

        /// <summary>
        /// Stream wrapper for the lookup by name, birth date and a district id.
        /// </summary>
        public int VyhledatDleJmenoPrijmeniObvodNarozeniRuianIdXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            string xml;
            int intReturnValue = VyhledatDleJmenoPrijmeniObvodNarozeniRuianIdStr(StreamConventor.ToString(xmlUser), StreamConventor.ToString(xmlData), out xml);
            StreamConventor.StringToIStream(xmlOutput, xml);
            return intReturnValue;
        }

        /// <summary>
        /// Same flow as the municipality variant, but the route name and the fourth field are
        /// obvodNarozeniRuianId.
        /// </summary>
        public int VyhledatDleJmenoPrijmeniObvodNarozeniRuianIdStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            Logger.MethodAndTrace(new LoggerParams("xmlUser", xmlUser), new LoggerParams("xmlData", xmlData));

            int returnValue = 0;

            string jmeno, prijmeni, datumNarozeni, obvodNarozeniRuianId;

            using (ReaderXml readerXml = new ReaderXml(xmlData))
            {
                jmeno = readerXml.XmlValue("jmeno", "");
                prijmeni = readerXml.XmlValue("prijmeni", "");
                datumNarozeni = readerXml.XmlValue("datumNarozeni", "");
                obvodNarozeniRuianId = readerXml.XmlValue("obvodNarozeniRuianId", "");
            }
            try
            {
                // Segment order: first name, surname, birth date, obvodNarozeniRuianId.
                string Uri = "VyhledatDleJmenoPrijmeniObvodNarozeniRuianId/" + jmeno + "/" + prijmeni + "/" + datumNarozeni + "/" + obvodNarozeniRuianId;
                Uri = ComMainStarter.AppendUriOnPracovnik(Uri, xmlUser);

                returnValue = SendToServices.SendToService("api/v1/pacienti", Uri, RequestMethod.GET, ResponseType.JSON, xmlUser, null, out xmlOutput, null, true);
            }
            catch (Exception e)
            {
                Logger.Exception(e, false);
                using (ExceptionWriter exceptionWriter = new ExceptionWriter(e))
                {
                    xmlOutput = exceptionWriter.ToXmlAsString();
                    returnValue = exceptionWriter.ErrorCode;
                }
            }
            Logger.ResultAndTrace(new LoggerParams("xmlOutput", xmlOutput), new LoggerParams("return", returnValue.ToString()));
            return returnValue;
        }

        /// <summary>
        /// Metoda zajišťuje proces pro aktualizaci kontaktních údajů u pacienta.
        /// Pokud u pacienta nebylo manuálně editováno telefonní číslo nebo email, metoda tato data dle aktuálního stavu na kartičce pojištence zaktualizuje, jinak ponechá editované hodnoty.
        /// </summary>
        /// <param name="xmlUser"></param>
        /// <param name="xmlData"></param>
        /// <param name="xmlOutput"></param>
        public int AktualizujKontaktniUdajePacienaXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            string xml;
            // The stream method name differs in spelling from the Str method it calls; callers
            // must use the names exactly as declared.
            int intReturnValue = AktualizujKontaktniUdajePacientaStr(StreamConventor.ToString(xmlUser), StreamConventor.ToString(xmlData), out xml);
            StreamConventor.StringToIStream(xmlOutput, xml);
            return intReturnValue;
        }

        /// <summary>
        /// Sends the patient data as a JSON object in a POST; the route is the bare operation name
        /// and does not pass through AppendUriOnPracovnik.
        /// </summary>
        public int AktualizujKontaktniUdajePacientaStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            Logger.MethodAndTrace(new LoggerParams("xmlUser", xmlUser), new LoggerParams("xmlData", xmlData));

            int returnValue = 0;

            try
            {
                // The out argument below replaces this instance, so the empty object made here is
                // never sent.
                Newtonsoft.Json.Linq.JObject ParamOut = new Newtonsoft.Json.Linq.JObject();

                // Conversion happens inside the try block, so a failure while converting xmlData
                // becomes error XML and an error code.
                PacientData.PacientXmlToJson(xmlData, out ParamOut);

                // POST with no string body; the converted JSON object is passed in the argument
                // slot that the GET lookups leave null.
                returnValue = SendToServices.SendToService("api/v1/pacienti", "AktualizujKontaktniUdajePacienta", RequestMethod.POST, ResponseType.JSON, xmlUser, null, out xmlOutput, ParamOut, true);
            }
            catch (Exception e)
            {
                Logger.Exception(e, false);

                using (ExceptionWriter exceptionWriter = new ExceptionWriter(e))
                {
                    xmlOutput = exceptionWriter.ToXmlAsString();
                    returnValue = exceptionWriter.ErrorCode;
                }
            }
            Logger.ResultAndTrace(new LoggerParams("xmlOutput", xmlOutput), new LoggerParams("return", returnValue.ToString()));
            return returnValue;
        }

        /// <summary>
        /// Vytvoření pacienta cizince
        /// </summary>
        /// <param name="xmlUser"></param>
        /// <param name="xmlData"></param>
        /// <param name="xmlOutput"></param>
        public int VytvorPacientaCizinceXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            string xml;
            // Stream wrapper for creating a foreign patient record.
            int intReturnValue = VytvorPacientaCizinceStr(StreamConventor.ToString(xmlUser), StreamConventor.ToString(xmlData), out xml);
            StreamConventor.StringToIStream(xmlOutput, xml);
            return intReturnValue;
        }

        /// <summary>
        /// Same POST flow as the contact update, but xmlData is converted by
        /// PacientData.CizinecXmlToJson and sent to the VytvorPacientaCizince route.
        /// </summary>
        public int VytvorPacientaCizinceStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            Logger.MethodAndTrace(new LoggerParams("xmlUser", xmlUser), new LoggerParams("xmlData", xmlData));

            int returnValue = 0;

            try
            {
                // Replaced by the out argument of the converter; only the converted object is
                // sent.
                Newtonsoft.Json.Linq.JObject ParamOut = new Newtonsoft.Json.Linq.JObject();

                PacientData.CizinecXmlToJson(xmlData, out ParamOut);

                // The route is not extended by AppendUriOnPracovnik here either, so only the JSON
                // object and xmlUser carry the request data.
                returnValue = SendToServices.SendToService("api/v1/pacienti", "VytvorPacientaCizince", RequestMethod.POST, ResponseType.JSON, xmlUser, null, out xmlOutput, ParamOut, true);
            }
            catch (Exception e)
            {
                Logger.Exception(e, false);

                using (ExceptionWriter exceptionWriter = new ExceptionWriter(e))
                {
                    xmlOutput = exceptionWriter.ToXmlAsString();
                    returnValue = exceptionWriter.ErrorCode;
                }
            }
            Logger.ResultAndTrace(new LoggerParams("xmlOutput", xmlOutput), new LoggerParams("return", returnValue.ToString()));
            return returnValue;
        }

        /// <summary>
        /// Služba vyhledá pacienta cizince podle jeho čísla pojištěnce
        /// </summary>
        /// <param name="xmlUser"></param>
        /// <param name="xmlData"></param>
        /// <param name="xmlOutput"></param>
        public int VyhledatCizinceDleCislaPojistenceXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            string xml;
            // Stream wrapper for the foreigner lookup by insurance number.
            int intReturnValue = VyhledatCizinceDleCislaPojistenceStr(StreamConventor.ToString(xmlUser), StreamConventor.ToString(xmlData), out xml);
            StreamConventor.StringToIStream(xmlOutput, xml);
            return intReturnValue;
        }

        /// <summary>
        /// A single-segment lookup whose reply is normalized by UpdatePacientResponse, with no id
        /// passed.
        /// </summary>
        public int VyhledatCizinceDleCislaPojistenceStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            Logger.MethodAndTrace(new LoggerParams("xmlUser", xmlUser), new LoggerParams("xmlData", xmlData));


            string cisloPojistence;
            int returnValue = 0;
            using (ReaderXml readerXml = new ReaderXml(xmlData))
            {
                // A missing element gives "", so the route ends with
                // "VyhledatCizinceDleCislaPojistence/".
                cisloPojistence = readerXml.XmlValue("cisloPojistence", "");
            }
            try
            {
                string Uri = ComMainStarter.AppendUriOnPracovnik("VyhledatCizinceDleCislaPojistence/" + cisloPojistence, xmlUser);
                returnValue = SendToServices.SendToService("api/v1/pacienti", Uri, RequestMethod.GET, ResponseType.JSON, xmlUser, null, out xmlOutput, null, true);
                // A not-found or input-error reply becomes a PacientNebylNalezen result with code
                // 0 and no patient Id.
                UpdatePacientResponse(ref xmlOutput, null, ref returnValue);
            }
            catch (Exception e)
            {
                Logger.Exception(e, false);
                using (ExceptionWriter exceptionWriter = new ExceptionWriter(e))
                {
                    xmlOutput = exceptionWriter.ToXmlAsString();
                    returnValue = exceptionWriter.ErrorCode;
                }
            }
            Logger.ResultAndTrace(new LoggerParams("xmlOutput", xmlOutput), new LoggerParams("return", returnValue.ToString()));
            return returnValue;
        }

        /// <summary>
        /// Služba vyhledá pacienta cizince podle jeho čísla občanského průkazu.
        /// </summary>
        /// <param name="xmlUser"></param>
        /// <param name="xmlData"></param>
        /// <param name="xmlOutput"></param>
        public int VyhledatCizinceDleCislaObcanskehoPrukazuXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            string xml;
            // Stream wrapper for the foreigner lookup by identity card number.
            int intReturnValue = VyhledatCizinceDleCislaObcanskehoPrukazuStr(StreamConventor.ToString(xmlUser), StreamConventor.ToString(xmlData), out xml);
            StreamConventor.StringToIStream(xmlOutput, xml);
            return intReturnValue;
        }

        /// <summary>
        /// Same flow as the insurance-number lookup, keyed on the cisloOP element.
        /// </summary>
        public int VyhledatCizinceDleCislaObcanskehoPrukazuStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            Logger.MethodAndTrace(new LoggerParams("xmlUser", xmlUser), new LoggerParams("xmlData", xmlData));


            string cisloOP;
            int returnValue = 0;
            using (ReaderXml readerXml = new ReaderXml(xmlData))
            {
                cisloOP = readerXml.XmlValue("cisloOP", "");
            }
            try
            {
                // The card number is appended as read, unescaped, as the single path segment.
                string Uri = ComMainStarter.AppendUriOnPracovnik("VyhledatCizinceDleCislaObcanskehoPrukazu/" + cisloOP, xmlUser);
                returnValue = SendToServices.SendToService("api/v1/pacienti", Uri, RequestMethod.GET, ResponseType.JSON, xmlUser, null, out xmlOutput, null, true);
                // Normalized like the other single-patient lookups; a null id leaves the Id out of
                // a not-found result.
                UpdatePacientResponse(ref xmlOutput, null, ref returnValue);
            }
            catch (Exception e)
            {
                Logger.Exception(e, false);
                using (ExceptionWriter exceptionWriter = new ExceptionWriter(e))
                {
                    xmlOutput = exceptionWriter.ToXmlAsString();
                    returnValue = exceptionWriter.ErrorCode;
                }
            }
            Logger.ResultAndTrace(new LoggerParams("xmlOutput", xmlOutput), new LoggerParams("return", returnValue.ToString()));
            return returnValue;
        }


        /// <summary>
        /// Služba vyhledá pacienta cizince podle jeho čísla pasu.
        /// </summary>
        /// <param name="xmlUser"></param>
        /// <param name="xmlData"></param>
        /// <param name="xmlOutput"></param>
        public int VyhledatCizinceDleCislaPasuXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            string xml;
            // Stream wrapper for the foreigner lookup by passport number.
            int intReturnValue = VyhledatCizinceDleCislaPasuStr(StreamConventor.ToString(xmlUser), StreamConventor.ToString(xmlData), out xml);
            StreamConventor.StringToIStream(xmlOutput, xml);
            return intReturnValue;
        }

        /// <summary>
        /// Same flow as the other document-number lookups, keyed on the cisloPasu element.
        /// </summary>
        public int VyhledatCizinceDleCislaPasuStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            Logger.MethodAndTrace(new LoggerParams("xmlUser", xmlUser), new LoggerParams("xmlData", xmlData));


            string cisloPasu;
            int returnValue = 0;
            using (ReaderXml readerXml = new ReaderXml(xmlData))
            {
                cisloPasu = readerXml.XmlValue("cisloPasu", "");
            }
            try
            {
                // The route is built in two steps here, which gives the same result as the inline
                // form.
                string Uri = "VyhledatCizinceDleCislaPasu/" + cisloPasu;
                Uri = ComMainStarter.AppendUriOnPracovnik(Uri, xmlUser);

                returnValue = SendToServices.SendToService("api/v1/pacienti", Uri, RequestMethod.GET, ResponseType.JSON, xmlUser, null, out xmlOutput, null, true);
                UpdatePacientResponse(ref xmlOutput, null, ref returnValue);
            }
            catch (Exception e)
            {
                Logger.Exception(e, false);
                using (ExceptionWriter exceptionWriter = new ExceptionWriter(e))
                {
                    xmlOutput = exceptionWriter.ToXmlAsString();
                    returnValue = exceptionWriter.ErrorCode;
                }
            }
            Logger.ResultAndTrace(new LoggerParams("xmlOutput", xmlOutput), new LoggerParams("return", returnValue.ToString()));
            return returnValue;
        }

        #region VyhledatMePacienty

        /// <summary>
        /// Služba vyhledá pacienty, kteří v souladu s podmínkami rozhodnutí č. MZDR 15757/2020-3/MIN/KAN (pacienti z rizikových skupin 1 a 2, pacienti nad 65 let věku)
        /// </summary>
        /// <param name="xmlUser"></param>
        /// <param name="xmlData"></param>
        /// <param name="xmlOutput"></param>
        public int VyhledatMePacientyXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            string xml;
            // Stream wrapper for the list search whose query parameters come from xmlData.
            int intReturnValue = VyhledatMePacientyStr(StreamConventor.ToString(xmlUser), StreamConventor.ToString(xmlData), out xml);
            StreamConventor.StringToIStream(xmlOutput, xml);
            return intReturnValue;
        }

        /// <summary>
        /// Turns every non-comment child that ReaderXml returns into a query parameter, in document
        /// order, instead of reading fixed fields; the reply is returned unchanged.
        /// </summary>
        public int VyhledatMePacientyStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            Logger.MethodAndTrace(new LoggerParams("xmlUser", xmlUser), new LoggerParams("xmlData", xmlData));

            int returnValue = 0;

            // The operation name is the start of the route, and the parameters are appended to it.
            string strUri = "VyhledatMePacienty";
            using (ReaderXml readerXml = new ReaderXml(xmlData))
            {
                XmlElement parNode = null;
                // The node walk happens before the try block, so an exception here leaves the
                // method instead of becoming error XML.
                foreach (XmlNode node in readerXml.SelectNodes(""))
                {
                    // Comments are skipped; every other node is cast to XmlElement, so a node of
                    // another kind throws InvalidCastException.
                    if (node is XmlComment)
                        continue;
                    parNode = (XmlElement)node;

                    // The element name becomes the parameter name and its inner text the value;
                    // for example <vek>65</vek> adds a parameter vek with value 65.
                    UrlBuilder.AppendParam(ref strUri, parNode.Name, parNode.InnerText, false);
                }
            }

            try
            {
                // The xmlUser data is added after all the xmlData parameters.
                strUri = ComMainStarter.AppendUriOnPracovnik(strUri, xmlUser);
                // The list of found patients is returned unchanged, one item per patient.
                returnValue = SendToServices.SendToService("api/v1/pacienti", strUri, RequestMethod.GET, ResponseType.JSON, xmlUser, null, out xmlOutput, null, true);
            }
            catch (Exception e)
            {
                Logger.Exception(e, false);
                using (ExceptionWriter exceptionWriter = new ExceptionWriter(e))
                {
                    xmlOutput = exceptionWriter.ToXmlAsString();
                    returnValue = exceptionWriter.ErrorCode;
                }
            }
            Logger.ResultAndTrace(new LoggerParams("xmlOutput", xmlOutput), new LoggerParams("return", returnValue.ToString()));
            return returnValue;
        }
        #endregion

        #region OsobaNesplnujePodminkyTestovani

        /// <summary>
        /// Služba kontroluje, zda osoba nesplňuje podmínky pro testování dle rozhodnutí MZDR 15757/2020-3/MIN/KAN z důvodu existence potvrzení o prodělání nemoci COVID-19 v posledních 90 dnech.
        /// </summary>
        /// <param name="xmlUser"></param>
        /// <param name="xmlData"></param>
        /// <param name="xmlOutput"></param>
        public int OsobaNesplnujePodminkyTestovaniXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            string xml;
            // Stream wrapper for the check on whether a person fails the testing conditions.
            int intReturnValue = OsobaNesplnujePodminkyTestovaniStr(StreamConventor.ToString(xmlUser), StreamConventor.ToString(xmlData), out xml);
            StreamConventor.StringToIStream(xmlOutput, xml);
            return intReturnValue;
        }

        /// <summary>
        /// Sends the patient id as a single path segment and returns the service reply without any
        /// reshaping.
        /// </summary>
        public int OsobaNesplnujePodminkyTestovaniStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            Logger.MethodAndTrace(new LoggerParams("xmlUser", xmlUser), new LoggerParams("xmlData", xmlData));

            int returnValue = 0;

            // The initial "" is overwritten by the read below; a missing pacientId element also
            // yields "".
            string pacientId = "";

            using (ReaderXml readerXml = new ReaderXml(xmlData))
            {
                pacientId = readerXml.XmlValue("pacientId", "");
            }

            // Built outside the try block, but it is only a concatenation; for pacientId 42 it
            // becomes "OsobaNesplnujePodminkyTestovani/42".
            string strUri = "OsobaNesplnujePodminkyTestovani/" + pacientId;

            try
            {
                strUri = ComMainStarter.AppendUriOnPracovnik(strUri, xmlUser);
                returnValue = SendToServices.SendToService("api/v1/pacienti", strUri, RequestMethod.GET, ResponseType.JSON, xmlUser, null, out xmlOutput, null, true);
            }
            catch (Exception e)
            {
                Logger.Exception(e, false);
                using (ExceptionWriter exceptionWriter = new ExceptionWriter(e))
                {
                    xmlOutput = exceptionWriter.ToXmlAsString();
                    returnValue = exceptionWriter.ErrorCode;
                }
            }
            Logger.ResultAndTrace(new LoggerParams("xmlOutput", xmlOutput), new LoggerParams("return", returnValue.ToString()));
            return returnValue;
        }
        #endregion

        /// <summary>
        /// Vyhledá pacienta podle trojice Jméno, příjmení, Rč
        /// Purpose
        /// This operation is used to find patient according to Jméno, příjmení, Rč.
        /// </summary>
        /// <param name="xmlUser"></param>
        /// <param name="xmlData"></param>
        /// <param name="xmlOutput"></param>
        /// <returns></returns>
        public int VyhledatSeznamDleJmenoPrijmeniRcXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            string xml;
            // Stream wrapper for the list lookup by first name, surname and birth number.
            int intReturnValue = VyhledatSeznamDleJmenoPrijmeniRcStr(StreamConventor.ToString(xmlUser), StreamConventor.ToString(xmlData), out xml);
            StreamConventor.StringToIStream(xmlOutput, xml);
            return intReturnValue;
        }

        /// <summary>
        /// Reads the same three fields as the single-patient birth-number lookup.
        /// </summary>
        public int VyhledatSeznamDleJmenoPrijmeniRcStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            Logger.MethodAndTrace(new LoggerParams("xmlUser", xmlUser), new LoggerParams("xmlData", xmlData));

            int returnValue = 0;

            string jmeno, prijmeni, rodneCislo;

            using (ReaderXml readerXml = new ReaderXml(xmlData))
            {
                jmeno = readerXml.XmlValue("jmeno", "");
                prijmeni = readerXml.XmlValue("prijmeni", "");
                rodneCislo = readerXml.XmlValue("rodneCislo", "");
            }
            try
            {
                // Same segments as the single-patient birth number search, but on the list route;
                // the output is returned unchanged, as the list search by birth date does.
                string Uri = ComMainStarter.AppendUriOnPracovnik("VyhledatSeznamDleJmenoPrijmeniRc/" + jmeno + "/" + prijmeni + "/" + rodneCislo, xmlUser);
                returnValue = SendToServices.SendToService("api/v1/pacienti", Uri, RequestMethod.GET, ResponseType.JSON, xmlUser, null, out xmlOutput, null, true);
            }
            catch (Exception e)
            {
                Logger.Exception(e, false);
                using (ExceptionWriter exceptionWriter = new ExceptionWriter(e))
                {
                    xmlOutput = exceptionWriter.ToXmlAsString();
                    returnValue = exceptionWriter.ErrorCode;
                }
            }
            Logger.ResultAndTrace(new LoggerParams("xmlOutput", xmlOutput), new LoggerParams("return", returnValue.ToString()));
            return returnValue;
        }

        /// <summary>
        /// Vyhledá pacienta podle trojice Jméno, příjmení, datum narození
        /// </summary>
        /// <param name="xmlUser"></param>
        /// <param name="xmlData"></param>
        /// <param name="xmlOutput"></param>
        /// <returns></returns>
        public int VyhledatSeznamDleJmenoPrijmeniDatumNarozeniXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            string xml;
            // Stream wrapper for the list lookup by first name, surname and birth date.
            int intReturnValue = VyhledatSeznamDleJmenoPrijmeniDatumNarozeniStr(StreamConventor.ToString(xmlUser), StreamConventor.ToString(xmlData), out xml);
            StreamConventor.StringToIStream(xmlOutput, xml);
            return intReturnValue;
        }

        /// <summary>
        /// Same fields and segment order as the single-patient birth-date lookup, sent to the list
        /// route; the output is returned as received.
        /// </summary>
        public int VyhledatSeznamDleJmenoPrijmeniDatumNarozeniStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            Logger.MethodAndTrace(new LoggerParams("xmlUser", xmlUser), new LoggerParams("xmlData", xmlData));

            int returnValue = 0;

            string jmeno, prijmeni, datumNarozeni;

            using (ReaderXml readerXml = new ReaderXml(xmlData))
            {
                jmeno = readerXml.XmlValue("jmeno", "");
                prijmeni = readerXml.XmlValue("prijmeni", "");
                datumNarozeni = readerXml.XmlValue("datumNarozeni", "");
            }
            try
            {
                // Empty fields give empty segments; for example a missing surname gives
                // "VyhledatSeznamDleJmenoPrijmeniDatumNarozeni/Jan//1980-01-01".
                string Uri = ComMainStarter.AppendUriOnPracovnik("VyhledatSeznamDleJmenoPrijmeniDatumNarozeni/" + jmeno + "/" + prijmeni + "/" + datumNarozeni, xmlUser);
                returnValue = SendToServices.SendToService("api/v1/pacienti", Uri, RequestMethod.GET, ResponseType.JSON, xmlUser, null, out xmlOutput, null, true);
            }
            catch (Exception e)
            {
                Logger.Exception(e, false);
                using (ExceptionWriter exceptionWriter = new ExceptionWriter(e))
                {
                    xmlOutput = exceptionWriter.ToXmlAsString();
                    returnValue = exceptionWriter.ErrorCode;
                }
            }
            Logger.ResultAndTrace(new LoggerParams("xmlOutput", xmlOutput), new LoggerParams("return", returnValue.ToString()));
            return returnValue;
        }

        /// <summary>
        /// Služba pro aktualizaci čísla pojištěnce.
        /// </summary>
        /// <param name="xmlUser"></param>
        /// <param name="xmlData"></param>
        /// <param name="xmlOutput"></param>
        /// <returns></returns>
        public int AktualizujCisloPojistenceXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            string xml;
            // Stream wrapper for the insurance number update.
            int intReturnValue = AktualizujCisloPojistenceStr(StreamConventor.ToString(xmlUser), StreamConventor.ToString(xmlData), out xml);
            StreamConventor.StringToIStream(xmlOutput, xml);
            return intReturnValue;
        }

        /// <summary>
        /// Reads no fields; the whole xmlData string goes to SendToService in the argument slot the
        /// other calls leave null, and the JSON object slot stays null.
        /// </summary>
        public int AktualizujCisloPojistenceStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            Logger.MethodAndTrace(new LoggerParams("xmlUser", xmlUser), new LoggerParams("xmlData", xmlData));

            int returnValue = 0;
            try
            {
                // The route is just the operation name plus whatever AppendUriOnPracovnik adds
                // from xmlUser.
                string Uri = ComMainStarter.AppendUriOnPracovnik("AktualizujCisloPojistence", xmlUser);

                // A POST like the contact update, but with the raw XML string instead of a
                // converted JSON object.
                returnValue = SendToServices.SendToService("api/v1/pacienti", Uri, RequestMethod.POST, ResponseType.JSON, xmlUser, xmlData, out xmlOutput, null, true);
            }
            catch (Exception e)
            {
                Logger.Exception(e, false);
                using (ExceptionWriter exceptionWriter = new ExceptionWriter(e))
                {
                    xmlOutput = exceptionWriter.ToXmlAsString();
                    returnValue = exceptionWriter.ErrorCode;
                }
            }
            Logger.ResultAndTrace(new LoggerParams("xmlOutput", xmlOutput), new LoggerParams("return", returnValue.ToString()));
            return returnValue;
        }

        /// <summary>
        /// Služba vyhledá pacienta podle jeho NIA BSI.
        /// </summary>
        /// <param name="xmlUser"></param>
        /// <param name="xmlData"></param>
        /// <param name="xmlOutput"></param>
        /// <returns></returns>
        internal int VyhledatDleNiaBsiXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            string xml;
            // Internal, as is the Str method, so this lookup can be called only from within the
            // same assembly.
            int intReturnValue = VyhledatDleNiaBsiStr(StreamConventor.ToString(xmlUser), StreamConventor.ToString(xmlData), out xml);
            StreamConventor.StringToIStream(xmlOutput, xml);
            return intReturnValue;
        }

        /// <summary>
        /// A single-segment lookup by the bsi element; unlike the document-number lookups, its
        /// reply is not passed through UpdatePacientResponse.
        /// </summary>
        internal int VyhledatDleNiaBsiStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            Logger.MethodAndTrace(new LoggerParams("xmlUser", xmlUser), new LoggerParams("xmlData", xmlData));


            string bsi;
            int returnValue = 0;
            using (ReaderXml readerXml = new ReaderXml(xmlData))
            {
                // A missing bsi element gives "", so the route ends with "VyhledatDleNiaBsi/".
                bsi = readerXml.XmlValue("bsi", "");
            }
            try
            {
                // The bsi value is concatenated as read, without escaping, before the xmlUser data
                // is added.
                string Uri = ComMainStarter.AppendUriOnPracovnik("VyhledatDleNiaBsi/" + bsi, xmlUser);
                returnValue = SendToServices.SendToService("api/v1/pacienti", Uri, RequestMethod.GET, ResponseType.JSON, xmlUser, null, out xmlOutput, null, true);
            }
            catch (Exception e)
            {
                Logger.Exception(e, false);
                using (ExceptionWriter exceptionWriter = new ExceptionWriter(e))
                {
                    xmlOutput = exceptionWriter.ToXmlAsString();
                    returnValue = exceptionWriter.ErrorCode;
                }
            }
            Logger.ResultAndTrace(new LoggerParams("xmlOutput", xmlOutput), new LoggerParams("return", returnValue.ToString()));
            return returnValue;
        }

    }
}
