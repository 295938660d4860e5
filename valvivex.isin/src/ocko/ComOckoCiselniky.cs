using valvivex.isin.logger;
using LoggerParams = valvivex.isin.logger.LoggerParams;
using valvivex.isin.Tools;
using valvivex.isin.Tools.XmlAdaptor;
using Newtonsoft.Json.Linq;
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace valvivex.isin.ocko
{
    /// <summary>
    /// Množina metod pro načítání veřejných ové nebo enexové služby s číselníky.
    /// </summary>
    [Guid("BDA1C1F7-F1B0-485F-A9B2-1AB117506F45")]
    [ComVisible(true)]
    public class ComOckoCiselniky : IDisposable
    {
        /// <summary>
        /// Je to <see cref="Dispose"/>?
        /// </summary>
        public bool Disposing { get; private set; }

        /// <summary>
        /// Výstup metod.
        /// </summary>
        public Xml XmlOutput { get; private set; }

        /// <summary>
        /// Exposed to COM as a property. It holds a back-reference to this instance and is disposed
        /// together with it.
        /// </summary>
        [ComVisible(true)]
        public ComOckoCiselnikyOptions Version { get; private set; }

        public ComOckoCiselniky()
        {
            // Created once per instance and released only in Dispose.
            Version = new ComOckoCiselnikyOptions(this);
        }

        public void Dispose()
        {
            // Repeated Dispose returns here, so Version is not touched again after it has been set
            // to null.
            if (Disposing)
                return;
            Disposing = true;
            Version.Dispose();
            Version = null;
            XmlOutput = null;
        }

        /// <summary>
        /// Číselník aplikačních cest.
        /// </summary>
        /// <param name="xmlUser">Uživatel a servery.</param>
        /// <param name="xmlOutput">Výstupní stream.</param>
        /// <returns><see cref="ReturnStatus"/></returns>
        [ComVisible(true)]
        public int AplikacniCestaXml(IStream xmlUser, IStream xmlOutput)
        {
            // Each code list is one path segment under api/v2/ciselniky. The Xml and Str variants
            // differ only in how the output is delivered.
            return GetCiselnik("AplikacniCesta", new Xml(xmlUser), xmlOutput);
        }

        /// <summary>
        /// Číselník aplikačních cest.
        /// </summary>
        /// <param name="xmlUser">Uživatel a servery.</param>
        /// <param name="xmlOutput">Výstupní stream.</param>
        /// <returns><see cref="ReturnStatus"/></returns>
        [ComVisible(true)]
        public int AplikacniCestaStr(string xmlUser, out string xmlOutput)
        {
            return GetCiselnik("AplikacniCesta", new Xml(xmlUser), out xmlOutput);
        }

        /// <summary>
        /// Číselník místa očkování.
        /// </summary>
        /// <param name="xmlUser">Uživatel a servery.</param>
        /// <param name="xmlOutput">Výstupní stream.</param>
        /// <returns><see cref="ReturnStatus"/></returns>
        [ComVisible(true)]
        public int MistoAplikaceXml(IStream xmlUser, IStream xmlOutput)
        {
            return GetCiselnik("MistoAplikace", new Xml(xmlUser), xmlOutput);
        }

        /// <summary>
        /// Číselník místa očkování.
        /// </summary>
        /// <param name="xmlUser">Uživatel a servery.</param>
        /// <param name="xmlOutput">Výstupní stream.</param>
        /// <returns><see cref="ReturnStatus"/></returns>
        [ComVisible(true)]
        public int MistoAplikaceStr(string xmlUser, out string xmlOutput)
        {
            return GetCiselnik("MistoAplikace", new Xml(xmlUser), out xmlOutput);
        }

        /// <summary>
        /// Číselník typu vakcinace.
        /// </summary>
        /// <param name="xmlUser">Uživatel a servery.</param>
        /// <param name="xmlOutput">Výstupní stream.</param>
        /// <returns><see cref="ReturnStatus"/></returns>
        [ComVisible(true)]
        public int TypVakcinaceXml(IStream xmlUser, IStream xmlOutput)
        {
            return GetCiselnik("TypVakcinace", new Xml(xmlUser), xmlOutput);
        }

        /// <summary>
        /// Číselník typu vakcinace.
        /// </summary>
        /// <param name="xmlUser">Uživatel a servery.</param>
        /// <param name="xmlOutput">Výstupní stream.</param>
        /// <returns><see cref="ReturnStatus"/></returns>
        [ComVisible(true)]
        public int TypVakcinaceStr(string xmlUser, out string xmlOutput)
        {
            return GetCiselnik("TypVakcinace", new Xml(xmlUser), out xmlOutput);
        }

        /// <summary>
        /// Číselník očkovácích látek.
        /// </summary>
        /// <param name="xmlUser">Uživatel a servery.</param>
        /// <param name="xmlOutput">Výstupní stream.</param>
        /// <returns><see cref="ReturnStatus"/></returns>
        [ComVisible(true)]
        public int OckovaciLatkaXml(IStream xmlUser, IStream xmlOutput)
        {
            return GetCiselnik("OckovaciLatka", new Xml(xmlUser), xmlOutput);
        }

        /// <summary>
        /// Číselník očkovácích látek.
        /// </summary>
        /// <param name="xmlUser">Uživatel a servery.</param>
        /// <param name="xmlOutput">Výstupní stream.</param>
        /// <returns><see cref="ReturnStatus"/></returns>
        [ComVisible(true)]
        public int OckovaciLatkaStr(string xmlUser, out string xmlOutput)
        {
            return GetCiselnik("OckovaciLatka", new Xml(xmlUser), out xmlOutput);
        }

        /// <summary>
        /// Číselník státu.
        /// </summary>
        /// <param name="xmlUser">Uživatel a servery.</param>
        /// <param name="xmlOutput">Výstupní stream.</param>
        /// <returns><see cref="ReturnStatus"/></returns>
        [ComVisible(true)]
        public int StatXml(IStream xmlUser, IStream xmlOutput)
        {
            return GetCiselnik("Stat", new Xml(xmlUser), xmlOutput);
        }

        /// <summary>
        /// Číselník státu.
        /// </summary>
        /// <param name="xmlUser">Uživatel a servery.</param>
        /// <param name="xmlOutput">Výstupní stream.</param>
        /// <returns><see cref="ReturnStatus"/></returns>
        [ComVisible(true)]
        public int StatStr(string xmlUser, out string xmlOutput)
        {
            return GetCiselnik("Stat", new Xml(xmlUser), out xmlOutput);
        }

        /// <summary>
        /// Číselník zdravotní pojišťovny.
        /// </summary>
        /// <param name="xmlUser">Uživatel a servery.</param>
        /// <param name="xmlOutput">Výstupní stream.</param>
        /// <returns><see cref="ReturnStatus"/></returns>
        [ComVisible(true)]
        public int ZdravotniPojistovnaXml(IStream xmlUser, IStream xmlOutput)
        {
            return GetCiselnik("ZdravotniPojistovna", new Xml(xmlUser), xmlOutput);
        }

        /// <summary>
        /// Číselník zdravotní pojišťovny.
        /// </summary>
        /// <param name="xmlUser">Uživatel a servery.</param>
        /// <param name="xmlOutput">Výstupní stream.</param>
        /// <returns><see cref="ReturnStatus"/></returns>
        [ComVisible(true)]
        public int ZdravotniPojistovnaStr(string xmlUser, out string xmlOutput)
        {
            return GetCiselnik("ZdravotniPojistovna", new Xml(xmlUser), out xmlOutput);
        }

        /// <summary>
        /// Číselník místí izolace.
        /// </summary>
        /// <param name="xmlUser">Uživatel a servery.</param>
        /// <param name="xmlOutput">Výstupní stream.</param>
        /// <returns><see cref="ReturnStatus"/></returns>
        [ComVisible(true)]
        public int MistoIzolaceXml(IStream xmlUser, IStream xmlOutput)
        {
            return GetCiselnik("MistoIzolace", new Xml(xmlUser), xmlOutput);
        }

        /// <summary>
        /// Číselník místí izolace.
        /// </summary>
        /// <param name="xmlUser">Uživatel a servery.</param>
        /// <param name="xmlOutput">Výstupní stream.</param>
        /// <returns><see cref="ReturnStatus"/></returns>
        [ComVisible(true)]
        public int MistoIzolaceStr(string xmlUser, out string xmlOutput)
        {
            return GetCiselnik("MistoIzolace", new Xml(xmlUser), out xmlOutput);
        }

        /// <summary>
        /// Číselník klasifikace zaměstnání.
        /// </summary>
        /// <param name="xmlUser">Uživatel a servery.</param>
        /// <param name="xmlOutput">Výstupní stream.</param>
        /// <returns><see cref="ReturnStatus"/></returns>
        [ComVisible(true)]
        public int KlasifikaceZamestnaniXml(IStream xmlUser, IStream xmlOutput)
        {
            return GetCiselnik("KlasifikaceZamestnani", new Xml(xmlUser), xmlOutput);
        }

        /// <summary>
        /// Číselník klasifikace zaměstnání.
        /// </summary>
        /// <param name="xmlUser">Uživatel a servery.</param>
        /// <param name="xmlOutput">Výstupní stream.</param>
        /// <returns><see cref="ReturnStatus"/></returns>
        [ComVisible(true)]
        public int KlasifikaceZamestnaniStr(string xmlUser, out string xmlOutput)
        {
            return GetCiselnik("KlasifikaceZamestnani", new Xml(xmlUser), out xmlOutput);
        }

        /// <summary>
        /// Číselník diagnózy při hlášení infekčního onemocnění.
        /// </summary>
        /// <param name="xmlUser">Uživatel a servery.</param>
        /// <param name="xmlOutput">Výstupní stream.</param>
        /// <returns><see cref="ReturnStatus"/></returns>
        [ComVisible(true)]
        public int DiagnozaHlaseniInfekcnihoOnemocneniXml(IStream xmlUser, IStream xmlOutput)
        {
            return GetCiselnik("DiagnozaHlaseniInfekcnihoOnemocneni", new Xml(xmlUser), xmlOutput);
        }

        /// <summary>
        /// Číselník diagnózy při hlášení infekčního onemocnění.
        /// </summary>
        /// <param name="xmlUser">Uživatel a servery.</param>
        /// <param name="xmlOutput">Výstupní stream.</param>
        /// <returns><see cref="ReturnStatus"/></returns>
        [ComVisible(true)]
        public int DiagnozaHlaseniInfekcnihoOnemocneniStr(string xmlUser, out string xmlOutput)
        {
            return GetCiselnik("DiagnozaHlaseniInfekcnihoOnemocneni", new Xml(xmlUser), out xmlOutput);
        }

        /// <summary>
        /// Číselník diagnózy pro hlášení SARI.
        /// </summary>
        /// <param name="xmlUser">Uživatel a servery.</param>
        /// <param name="xmlOutput">Výstupní stream.</param>
        /// <returns><see cref="ReturnStatus"/></returns>
        [ComVisible(true)]
        public int DiagnozaSARIHlaseniXml(IStream xmlUser, IStream xmlOutput)
        {
            return GetCiselnik("DiagnozaSARIHlaseni", new Xml(xmlUser), xmlOutput);
        }

        /// <summary>
        /// Číselník diagnózy pro hlášení SARI.
        /// </summary>
        /// <param name="xmlUser">Uživatel a servery.</param>
        /// <param name="xmlOutput">Výstupní stream.</param>
        /// <returns><see cref="ReturnStatus"/></returns>
        [ComVisible(true)]
        public int DiagnozaSARIHlaseniStr(string xmlUser, out string xmlOutput)
        {
            return GetCiselnik("DiagnozaSARIHlaseni", new Xml(xmlUser), out xmlOutput);
        }


        /// <summary>
        /// Číselník neimunitního kolektivu.
        /// </summary>
        /// <param name="xmlUser">Uživatel a servery.</param>
        /// <param name="xmlOutput">Výstupní stream.</param>
        /// <returns><see cref="ReturnStatus"/></returns>
        [ComVisible(true)]
        public int KolektivSARIStr(string xmlUser, out string xmlOutput)
        {
            // The source filter is part of the fixed service path, so this variant always asks for
            // the SARI collective list.
            return GetCiselnik("Kolektiv?zdroj=SARI", new Xml(xmlUser), out xmlOutput);
        }


        /// <summary>
        /// Číselník příznaku skupinové infekce.
        /// </summary>
        /// <param name="xmlUser">Uživatel a servery.</param>
        /// <param name="xmlOutput">Výstupní stream.</param>
        /// <returns><see cref="ReturnStatus"/></returns>
        [ComVisible(false)]
        public int SouvislostSARIStr(string xmlUser, out string xmlOutput)
        {
            // Same fixed SARI filter as KolektivSARIStr, applied to the connection code list.
            return GetCiselnik("Souvislost?zdroj=SARI", new Xml(xmlUser), out xmlOutput);
        }

        /// <summary>
        /// Číselník měst s PSČ s napovídáním.
        /// </summary>
        /// <param name="xmlUser">Uživatel a servery.</param>
        /// <param name="xmlData">Data pro odsazení výpisu - "maxPocetZaznamu" (1-1000) a počet "vynechPocetZaznamu (text)".</param>
        /// <param name="xmlOutput">Výstupní stream.</param>
        /// <returns><see cref="ReturnStatus"/></returns>
        [ComVisible(true)]
        public int MestoPscXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            // Unlike GetCiselnik, this method catches every exception regardless of the show-error
            // option. Failures always come back as status and error XML.
            Logger.MethodAndTrace();
            int status = 0;
            try
            {
                string method = "MestoPsc";
                {
                    using ReaderXml reader = new ReaderXml(xmlData);
                    // A missing element yields "", which falls into the default below.
                    string pm = reader.XmlValue("maxPocetZaznamu", "");
                    // Limits the page size to 1..1000 and uses 1000 for anything else. For
                    // example, "" gives 1000, "0" gives 1000, "5000" gives 1000, a non-number
                    // gives 1000 (it parses as 0) and "250" stays 250.
                    if (Helper.IsNullOrEmpty(pm)
                        || (Helper.ToInt(pm, 0) is int pmi && (pmi < 1))
                        || (Helper.ToInt(pm, 1000) is var pmu && pmu > 1000))
                        pm = "1000";
                    // Query parameters are appended in this order. Skip count and search text are
                    // passed through as read, including empty values.
                    method = UrlHelper.AddQuery(method, "maxPocetZaznamu", pm);
                    method = UrlHelper.AddQuery(method, "vynechPocetZaznamu", reader.XmlValue("vynechPocetZaznamu", ""));
                    method = UrlHelper.AddQuery(method, "textKVyhledani", reader.XmlValue("textKVyhledani", ""));
                }
                // LoadCiselniky stores its result in XmlOutput, which is then copied to the
                // caller's stream.
                status = LoadCiselniky(method, new Xml(xmlUser), RequestMethod.GET);
                XmlOutput.ToIStream(xmlOutput);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                using (var writer = new ExceptionWriter(ex))
                {
                    status = writer.ErrorCode;
                    writer.ToXml()?.ToIStream(xmlOutput);
                }
            }
            Logger.ResultAndTrace();
            return status;
        }

        /// <summary>
        /// Číselník měst s PSČ s napovídáním.
        /// </summary>
        /// <param name="xmlUser">Uživatel a servery.</param>
        /// <param name="xmlData">Data pro odsazení výpisu - "maxPocetZaznamu" (1-1000) a počet "vynechPocetZaznamu (text)".</param>
        /// <param name="xmlOutput">Výstupní stream.</param>
        /// <returns><see cref="ReturnStatus"/></returns>
        [ComVisible(true)]
        public int MestoPscStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            // Text twin of MestoPscXml with the same page-size rules. Every exception becomes
            // status and error text.
            Logger.MethodAndTrace();
            int status = 0;
            try
            {
                string method = "MestoPsc";
                {
                    using ReaderXml reader = new ReaderXml(xmlData);
                    string pm = reader.XmlValue("maxPocetZaznamu", "");
                    if (Helper.IsNullOrEmpty(pm)
                        || (Helper.ToInt(pm, 0) is int pmi && (pmi < 1))
                        || (Helper.ToInt(pm, 1000) is var pmu && pmu > 1000))
                        pm = "1000";
                    method = UrlHelper.AddQuery(method, "maxPocetZaznamu", pm);
                    method = UrlHelper.AddQuery(method, "vynechPocetZaznamu", reader.XmlValue("vynechPocetZaznamu", ""));
                    method = UrlHelper.AddQuery(method, "textKVyhledani", reader.XmlValue("textKVyhledani", ""));
                }
                status = LoadCiselniky(method, new Xml(xmlUser), RequestMethod.GET);
                xmlOutput = XmlOutput.ToString();
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                using (var writer = new ExceptionWriter(ex))
                {
                    status = writer.ErrorCode;
                    xmlOutput = writer.ToXmlAsString();
                }
            }
            Logger.ResultAndTrace();
            return status;
        }

        /// <summary>
        /// Číselník neimunitního kolektivu.
        /// </summary>
        /// <param name="xmlUser">Uživatel a servery.</param>
        /// <param name="xmlData">Data pro filtrování dotazu (např. zdroj, keyValue) - prázdné jsou z uživatelského nastavení.</param>
        /// <param name="xmlOutput">Výstupní stream.</param>
        /// <returns><see cref="ReturnStatus"/></returns>
        [ComVisible(true)]
        public int KolektivXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            Logger.MethodAndTrace();
            int status = 0;
            try
            {
                string method = "Kolektiv";
                {
                    using ReaderXml reader = new ReaderXml(xmlData);
                    // If the element is absent, the default source code is used instead of leaving
                    // the filter out.
                    method = UrlHelper.AddQuery(method, "zdroj", reader.XmlValue("zdroj", null) ?? "PLPLDD");
                }
                // The result lands in the shared XmlOutput property, so a later call on the same
                // instance replaces it.
                status = LoadCiselniky(method, new Xml(xmlUser), RequestMethod.GET);
                XmlOutput.ToIStream(xmlOutput);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                using (var writer = new ExceptionWriter(ex))
                {
                    status = writer.ErrorCode;
                    writer.ToXml()?.ToIStream(xmlOutput);
                }
            }
            Logger.ResultAndTrace();
            return status;
        }

        /// <summary>
        /// Číselník neimunitního kolektivu.
        /// </summary>
        /// <param name="xmlUser">Uživatel a servery.</param>
        /// <param name="xmlData">Data pro filtrování dotazu (např. zdroj, keyValue) - prázdné jsou z uživatelského nastavení.</param>
        /// <param name="xmlOutput">Výstupní stream.</param>
        /// <returns><see cref="ReturnStatus"/></returns>
        [ComVisible(true)]
        public int KolektivStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            Logger.MethodAndTrace();
            int status = 0;
            try
            {
                string method = "Kolektiv";
                {
                    using ReaderXml reader = new ReaderXml(xmlData);
                    // Same source default as KolektivXml.
                    method = UrlHelper.AddQuery(method, "zdroj", reader.XmlValue("zdroj", null) ?? "PLPLDD");
                }
                status = LoadCiselniky(method, new Xml(xmlUser), RequestMethod.GET);
                xmlOutput = XmlOutput.ToString();
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                using (var writer = new ExceptionWriter(ex))
                {
                    status = writer.ErrorCode;
                    xmlOutput = writer.ToXmlAsString();
                }
            }
            Logger.ResultAndTrace();
            return status;
        }

        /// <summary>
        /// Číselník příznaku skupinové infekce.
        /// </summary>
        /// <param name="xmlUser">Uživatel a servery.</param>
        /// <param name="xmlData">Data pro filtrování dotazu (např. zdroj, keyValue) - prázdné jsou z uživatelského nastavení.</param>
        /// <param name="xmlOutput">Výstupní stream.</param>
        /// <returns><see cref="ReturnStatus"/></returns>
        [ComVisible(true)]
        public int SouvislostXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            Logger.MethodAndTrace();
            int status = 0;
            try
            {
                string method = "Souvislost";
                {
                    using ReaderXml reader = new ReaderXml(xmlData);
                    // Same source default as KolektivXml.
                    method = UrlHelper.AddQuery(method, "zdroj", reader.XmlValue("zdroj", null) ?? "PLPLDD");
                }
                status = LoadCiselniky(method, new Xml(xmlUser), RequestMethod.GET);
                XmlOutput.ToIStream(xmlOutput);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                using (var writer = new ExceptionWriter(ex))
                {
                    status = writer.ErrorCode;
                    writer.ToXml()?.ToIStream(xmlOutput);
                }
            }
            Logger.ResultAndTrace();
            return status;
        }

        /// <summary>
        /// Číselník příznaku skupinové infekce.
        /// </summary>
        /// <param name="xmlUser">Uživatel a servery.</param>
        /// <param name="xmlData">Data pro filtrování dotazu (např. zdroj, keyValue) - prázdné jsou z uživatelského nastavení.</param>
        /// <param name="xmlOutput">Výstupní stream.</param>
        /// <returns><see cref="ReturnStatus"/></returns>
        [ComVisible(true)]
        public int SouvislostStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            Logger.MethodAndTrace();
            int status = 0;
            try
            {
                string method = "Souvislost";
                {
                    using ReaderXml reader = new ReaderXml(xmlData);
                    // Same source default as KolektivXml.
                    method = UrlHelper.AddQuery(method, "zdroj", reader.XmlValue("zdroj", null) ?? "PLPLDD");
                }
                status = LoadCiselniky(method, new Xml(xmlUser), RequestMethod.GET);
                xmlOutput = XmlOutput.ToString();
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                using (var writer = new ExceptionWriter(ex))
                {
                    status = writer.ErrorCode;
                    xmlOutput = writer.ToXmlAsString();
                }
            }
            Logger.ResultAndTrace();
            return status;
        }


        /// <summary>
        /// Vrací číselník na základě služby a uživatelského XML.
        /// </summary>
        [ComVisible(false)]
        internal int GetCiselnik(string services, Xml xmlUser, IStream xmlOutput, RequestMethod method = RequestMethod.GET)
        {
            Logger.MethodAndTrace();
            int status = 0;
            try
            {
                // Reads XmlOutput right after the load. Both the success data and the error XML
                // from LoadCiselniky arrive through this property.
                status = LoadCiselniky(services, new Xml(xmlUser), method);
                XmlOutput.ToIStream(xmlOutput);
            }
            catch (Exception ex) when (ComMainStarter.ShowErrorRequested)
            {
                Logger.Exception(ex);
                using (var writer = new ExceptionWriter(ex))
                {
                    status = writer.ErrorCode;
                    writer.ToXml()?.ToIStream(xmlOutput);
                }
            }
            catch (Exception ex) when (!ComMainStarter.ShowErrorRequested)
            {
                Logger.Exception(ex);
                throw;
            }
            Logger.ResultAndTrace();
            return status;
        }

        /// <summary>
        /// Vrací číselník na základě služby a uživatelského XML.
        /// </summary>
        internal int GetCiselnik(string services, Xml xmlUser, out string xmlOutput, RequestMethod method = RequestMethod.GET)
        {
            Logger.MethodAndTrace();
            int status = 0;
            try
            {
                status = LoadCiselniky(services, new Xml(xmlUser), method);
                xmlOutput = XmlOutput.ToString();
            }
            catch (Exception ex) when (ComMainStarter.ShowErrorRequested)
            {
                Logger.Exception(ex);
                using (var writer = new ExceptionWriter(ex))
                {
                    status = writer.ErrorCode;
                    // Unlike the stream variant, this yields null text if the writer produces no
                    // XML.
                    xmlOutput = writer.ToXml()?.ToString();
                }
            }
            catch (Exception ex) when (!ComMainStarter.ShowErrorRequested)
            {
                Logger.Exception(ex);
                throw;
            }
            Logger.ResultAndTrace();
            return status;
        }

        /// <summary>
        /// Akce.
        /// </summary>
        [ComVisible(false)]
        internal int LoadCiselniky(string services, Xml xmlUser, RequestMethod method = RequestMethod.GET)
        {
            int res = 0;
            try
            {
                // Every request goes to the same code-list base path with a JSON response. The
                // service's text output becomes the XML held in XmlOutput.
                res = SendToServices.SendToService(
                                        serviceRoot: $"api/v2/ciselniky"
                                        , serviceName: services
                                        , responseType: ResponseType.JSON
                                        , xmlUser: xmlUser.ToString()
                                        , xmlData: null
                                        , xmlOutput: out string output
                                        , requestMethod: method
                                        );
                // Overwrites the previous result; the public methods read it immediately after
                // this call returns.
                XmlOutput = new Xml(output);
            }
            catch (Exception ex) when (ComMainStarter.ShowErrorRequested)
            {
                // With the show-error option on, the error XML replaces XmlOutput, so callers copy
                // out the error instead of stale data.
                using (var writer = new ExceptionWriter(ex))
                {
                    XmlOutput = writer.ToXml();
                    // A nonzero status from the service is kept in preference to the exception's
                    // generic code.
                    if (res == 0)
                        res = writer.ErrorCode;
                }
            }
            catch (Exception ex) when (!ComMainStarter.ShowErrorRequested)
            {
                Logger.Exception(ex);
                throw;
            }
            // Logs the resulting XML and status after both success and handled failure.
            Logger.Method(new LoggerParams("xmlOutput", XmlOutput), new LoggerParams("return", res.ToString()));
            return res;
        }

    }
}
