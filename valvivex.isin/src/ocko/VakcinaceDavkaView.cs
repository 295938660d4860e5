/*
 * Holds one vaccination dose as flat properties, filled from the service response and written back
 * as XML for the caller. LoadFromString picks either the first item element or the whole document.
 * LoadFromXml reads every field by element path and uses Result.IsEmpty to track whether anything
 * was found. SaveToXml writes the fields under a chosen root when the HTTP code is 0; otherwise it
 * passes on the raw response or an error message. Clear resets the dose properties and the shared
 * Result, and Dispose only calls Clear.
 */
using valvivex.isin.logger;
using valvivex.isin.Tools;
using valvivex.isin.Tools.XmlAdaptor;
using System;

namespace valvivex.isin.ocko
{
    /// <summary>
    /// Result object for single-dose calls. Send sets Result.HttpResultCode and Result.HttpResult
    /// before it calls LoadFromString.
    /// </summary>
    class VakcinaceDavkaView : IOckoObjects, IDisposable
    {
        public int? Ident { get; private set; }
        public string CisloDavky { get; private set; }
        public string CisloPacienta { get; private set; }
        public string Email { get; private set; }
        public string Telefon { get; private set; }
        public string OckovaciLatkaKod { get; private set; }
        public string OckovaciLatkaSUKLKod { get; private set; }
        public string OckovaciLatkaNazev { get; private set; }
        public DateTime? DatumVakcinace { get; private set; }
        public string TypVakcinace { get; private set; }
        public string TypVakcinaceKod { get; private set; }
        public int? PoradiPodaneDavky { get; private set; }
        public string Sarze { get; private set; }
        public string AplikacniCestaSUKLKod { get; private set; }
        public string AplikacniCestaKod { get; private set; }
        public string AplikacniCestaNazev { get; private set; }
        public string MistoAplikaceKod { get; private set; }
        public string MistoAplikaceNazev { get; private set; }
        public string NazevNemoci { get; private set; }
        public string ZdravotniPojistovnaKod { get; private set; }
        public DateTime? Expirace { get; private set; }
        public string Poznamka { get; private set; }
        public string Pcz { get; private set; }
        public string Icp { get; private set; }
        public string WarningMessage { get; private set; }
        /// <summary>
        /// Created together with the object, so LoadFromXml and SaveToXml can set and read its
        /// fields directly.
        /// </summary>
        public VakcinaceSubjekt Subjekt { get; private set; } = new VakcinaceSubjekt();

        public string ID { get; set; }
        /// <summary>
        /// Shared status used by the service layer: HTTP code, raw response, error messages and the
        /// IsEmpty flag.
        /// </summary>
        public OckoCommonProperty Result { get; set; } = new OckoCommonProperty();

        public VakcinaceDavkaView()
        {
            Logger.Method();
        }

        public void Dispose()
        {
            Clear();
            Logger.Result();
        }

        /// <summary>
        /// The root argument shapes the output only in the success branch and the error-message
        /// branch. The other two branches return a different document.
        /// </summary>
        public Xml SaveToXml(string root = "result")
        {
            Logger.Method();

            Xml xml = null;

            try
            {

                xml = new Xml("<" + root + " />");

                // Code 0 means Send loaded the fields. Every field is written on this path, and
                // dates keep only their date part in yyyy-MM-dd form, dropping any time.
                if (Result.HttpResultCode == 0)
                {
                    xml.CreateOrEditSingleValue("id", Ident);
                    xml.CreateOrEditSingleValue("cisloDavky", CisloDavky);
                    xml.CreateOrEditSingleValue("cisloPacienta", CisloPacienta);
                    xml.CreateOrEditSingleValue("email", Email);
                    xml.CreateOrEditSingleValue("telefon", Telefon);
                    xml.CreateOrEditSingleValue("ockovaciLatkaKod", OckovaciLatkaKod);
                    xml.CreateOrEditSingleValue("ockovaciLatkaSUKLKod", OckovaciLatkaSUKLKod);
                    xml.CreateOrEditSingleValue("ockovaciLatkaNazev", OckovaciLatkaNazev);
                    xml.CreateOrEditSingleValue("datumVakcinace", DatumVakcinace?.ToString("yyyy-MM-dd"));
                    xml.CreateOrEditSingleValue("typVakcinace", TypVakcinace);
                    xml.CreateOrEditSingleValue("typVakcinaceKod", TypVakcinaceKod);
                    xml.CreateOrEditSingleValue("poradiPodaneDavky", PoradiPodaneDavky);
                    xml.CreateOrEditSingleValue("sarze", Sarze);
                    xml.CreateOrEditSingleValue("aplikacniCestaSUKLKod", AplikacniCestaSUKLKod);
                    xml.CreateOrEditSingleValue("aplikacniCestaKod", AplikacniCestaKod);
                    xml.CreateOrEditSingleValue("aplikacniCestaNazev", AplikacniCestaNazev);
                    xml.CreateOrEditSingleValue("mistoAplikaceKod", MistoAplikaceKod);
                    xml.CreateOrEditSingleValue("mistoAplikaceNazev", MistoAplikaceNazev);
                    xml.CreateOrEditSingleValue("nazevNemoci", NazevNemoci);
                    xml.CreateOrEditSingleValue("zdravotniPojistovnaKod", ZdravotniPojistovnaKod);
                    xml.CreateOrEditSingleValue("expirace", Expirace?.ToString("yyyy-MM-dd"));
                    xml.CreateOrEditSingleValue("poznamka", Poznamka);
                    xml.CreateOrEditSingleValue("pcz", Pcz);
                    xml.CreateOrEditSingleValue("icp", Icp);
                    // The Subjekt values are written flat as subjektIco, nazevPracoviste and
                    // jmenoAPrijmeniUzivatele, although LoadFromXml reads them from under a
                    // subjekt element.
                    xml.CreateOrEditSingleValue("subjektIco", Subjekt.SubjectIco);
                    xml.CreateOrEditSingleValue("nazevPracoviste", Subjekt.NazevPracoviste);
                    xml.CreateOrEditSingleValue("jmenoAPrijmeniUzivatele", Subjekt.JmenoAPrijmeniUzivatele);
                    xml.CreateOrEditSingleValue("warningMessage", WarningMessage);
                }
                else if (Helper.IsNotNullOrEmpty(Result.HttpResult))
                {
                    // On a failed call that returned a body, that body is parsed and returned as
                    // it is, replacing the root built above.
                    xml = new Xml(Result.HttpResult);
                }
                else
                {
                    // When the code is not 0 and there is no body, only Result.ErrorMessage is
                    // written, under vysledek.
                    xml.CreateOrEditSingleValue("vysledek", Result.ErrorMessage);
                }
            }
            catch (Exception ex)
            {
                // A serialization error turns the returned document into ExceptionWriter's XML and
                // keeps the message in Result.LastErrorMessage.
                Logger.Exception(ex, false);
                using (var ew = new ExceptionWriter(ex))
                {
                    xml = new Xml(ew.ToXmlAsString());
                    Result.LastErrorMessage = ex.Message;
                }
            }
            Logger.Result();
            return xml;
        }

        /// <summary>
        /// Reads each property by element path relative to xml, passing null as the fallback for
        /// every lookup. It returns false on the first exception and true otherwise.
        /// </summary>
        public bool LoadFromXml(Xml xml)
        {
            // Each helper ANDs Result.IsEmpty with whether its value was null. IsEmpty therefore
            // stays true only if it started true and every lookup came back null; a single found
            // value makes it false.
            string SelectValue(string key)
            {
                var value = xml.SelectSingleValue(key, null);
                Result.IsEmpty &= value == null;
                return value;
            }

            DateTime? SelectDate(string key)
            {
                var value = xml.SelectSingleDate(key, null);
                Result.IsEmpty &= value == null;
                return value;
            }

            int? SelectInt(string key)
            {
                var value = xml.SelectSingleInt(key, null);
                Result.IsEmpty &= value == null;
                return value;
            }

            Logger.Method();

            try
            {
                // Nothing is cleared first. If a lookup throws, the properties set before it hold
                // the new values and those after it keep their previous ones.
                Ident = SelectInt("id");
                CisloDavky = SelectValue("cisloDavky");
                CisloPacienta = SelectValue("cisloPacienta");
                Email = SelectValue("email");
                Telefon = SelectValue("telefon");
                OckovaciLatkaKod = SelectValue("ockovaciLatkaKod");
                OckovaciLatkaSUKLKod = SelectValue("ockovaciLatkaSUKLKod");
                OckovaciLatkaNazev = SelectValue("ockovaciLatkaNazev");
                DatumVakcinace = SelectDate("datumVakcinace");
                TypVakcinace = SelectValue("typVakcinace");
                TypVakcinaceKod = SelectValue("typVakcinaceKod");
                PoradiPodaneDavky = SelectInt("poradiPodaneDavky");
                Sarze = SelectValue("sarze");
                AplikacniCestaSUKLKod = SelectValue("aplikacniCestaSUKLKod");
                AplikacniCestaKod = SelectValue("aplikacniCestaKod");
                AplikacniCestaNazev = SelectValue("aplikacniCestaNazev");
                MistoAplikaceKod = SelectValue("mistoAplikaceKod");
                MistoAplikaceNazev = SelectValue("mistoAplikaceNazev");
                // Read from nemociNazev, while SaveToXml writes the same value as nazevNemoci.
                NazevNemoci = SelectValue("nemociNazev");
                ZdravotniPojistovnaKod = SelectValue("zdravotniPojistovnaKod");
                Expirace = SelectDate("expirace");
                Poznamka = SelectValue("poznamka");
                Pcz = SelectValue("pcz");
                Icp = SelectValue("icp");
                WarningMessage = SelectValue("warningMessage");

                // The Subjekt fields come from under the nested subjekt element.
                Subjekt.SubjectIco = SelectInt("subjekt/subjektIco");
                Subjekt.NazevPracoviste = SelectValue("subjekt/nazevPracoviste");
                Subjekt.JmenoAPrijmeniUzivatele = SelectValue("subjekt/jmenoAPrijmeniUzivatele");
            }
            catch (Exception ex)
            {
                Result.LastErrorMessage = ex.Message;
                Logger.Exception(ex, false);
                return false;
            }

            Logger.Result();
            return true;
        }

        /// <summary>
        /// Uses the first item child of the document element when there is one, so
        /// "&lt;r&gt;&lt;item&gt;&lt;id&gt;5&lt;/id&gt;&lt;/item&gt;&lt;/r&gt;" sets Ident to 5;
        /// otherwise it uses the document element itself. Parse errors are not caught here, and
        /// inside Send they reach its catch.
        /// </summary>
        public bool LoadFromString(string xml)
        {
            Xml xmlObject = new Xml(xml);
            if (xmlObject.DocumentElement.SelectSingleNode("item") != null)
            {
                return LoadFromXml(new Xml(xmlObject.DocumentElement.SelectSingleNode("item").OuterXml));
            }
            else
            {
                return LoadFromXml(new Xml(xmlObject.DocumentElement.OuterXml));
            }
        }

        /// <summary>
        /// Resets the dose properties to null or to an empty nullable, then clears Result.
        /// </summary>
        public void Clear()
        {
            Logger.Method();

            Ident = default;
            CisloDavky = default;
            CisloPacienta = default;
            Email = default;
            Telefon = default;
            OckovaciLatkaKod = default;
            OckovaciLatkaSUKLKod = default;
            OckovaciLatkaNazev = default;
            DatumVakcinace = default;
            TypVakcinace = default;
            PoradiPodaneDavky = default;
            Sarze = default;
            AplikacniCestaSUKLKod = default;
            AplikacniCestaNazev = default;
            MistoAplikaceKod = default;
            MistoAplikaceNazev = default;
            NazevNemoci = default;
            ZdravotniPojistovnaKod = default;
            Expirace = default;
            Poznamka = default;
            Pcz = default;
            Icp = default;
            WarningMessage = default;
            AplikacniCestaKod = default;
            TypVakcinaceKod = default;
            Result.Clear();
        }
    }
}
