/*
 * Chooses an intro-screen campaign for one request and reports that it was shown. A constructor
 * loads the request into inputData from a COM stream, a string or a ready object. Lottery unpacks
 * the campaign definitions from the advert store, runs two XPath filters over every extracted XML
 * file and keeps one match, picked at random when several qualify. OdesliStatistiku then sends the
 * display record in the background, and errors go to AdelComStarter.ProcessException, whose result
 * decides between swallowing and rethrowing.
 */
using VALVIVEX.Tools.ADEL.Advert.Containers;
using VALVIVEX.Tools.ADEL.Advert.DTO;
using VALVIVEX.Tools.ADEL.Statistics;
using System;
using System.Linq;
using System.Threading.Tasks;
using VALVIVEX.Tools.Converters;
using VALVIVEX.Tools.Helpers;
using System.Xml;
using System.IO;
using valvivex.lib.Adel;
using System.Diagnostics;
using System.Runtime.InteropServices.ComTypes;

namespace VALVIVEX.Tools.ADEL.Advert
{
    /// <summary>
    /// Trida je pomocí volana v entry pointu 'IntroScreen'.
    /// </summary>
    class IntroScreen : IDisposable
    {
        #region "Protokolování rozhraní"

        /// <summary>
        /// Označení rozhraní.
        /// </summary>
        internal static BooleanSwitch ssIntf = new BooleanSwitch(typeof(AdelComStarter).Name.ToLowerInvariant(), $"Protokoluje rozhraní {typeof(IntroScreen)}", "1");

        #endregion

        /// <summary>
        /// Matches ais value or "ALL", the specialty code, and specificValidDates text equal to
        /// {3}, the day as yyyy-MM-dd. {2} is supplied but not used by this filter.
        /// </summary>
        private const string c_xPathSpecificDate = ".//*/intro_screen[ais[@value=\"{0}\" or @value=\"ALL\"] and specialtycode[@value=\"{1}\"] and specificValidDates=\"{3}\"]";
        /// <summary>
        /// Matches ais and specialty as above, plus a valid element whose from and to bound {2},
        /// the day as yyyyMMdd. From and to lose their hyphens and are read as numbers, and XPath
        /// turns the quoted {2} into a number for &lt;= and &gt;=. So dates shaped yyyy-MM-dd
        /// compare as eight-digit integers.
        /// </summary>
        private const string c_xPathBetweenDates = ".//*/intro_screen[ais[@value=\"{0}\" or @value=\"ALL\"] and specialtycode[@value=\"{1}\"] and valid[number(translate(@from,'-',''))<=\"{2}\"] and valid[number(translate(@to,'-',''))>=\"{2}\"]]";

        /// <summary>
        /// Set at construction and cleared on Dispose. It receives ProcessException calls and is
        /// passed to DisplayedSaveFactory.
        /// </summary>
        public AdelComStarter starter { get; private set; }

        /// <summary>
        /// Je-li v hodnote "<see cref="true"/>" probiha v metode <see cref="Dispose"/> uvolnovani komponenty.
        /// </summary>
        public bool Disposing { get; private set; }

        /// <summary>
        /// Stored by the constructors, but Lottery opens its own AdvertFactory instead of using
        /// this one.
        /// </summary>
        private AdvertFactory advert;

        public IAdelIntroScreen inputData { get; set; }

        /// <summary>
        /// Null until Lottery finds a match. Once set, remaining loop passes and later Lottery
        /// calls keep it.
        /// </summary>
        public IntroScreenXmlItem SelectedCampaing { get; private set; }

        #region Konstruktory

        public IntroScreen(AdelComStarter starter, AdvertFactory advert)
        {
            WriteLog("+IntroScreen");
            this.advert = advert;
            this.starter = starter;
        }

        /// <summary>
        /// Nacte <see cref="IntroScreen"/> z dodaneho streamu v <see cref="_inputStream"/> a nastavi hodnotu do <see cref="inputData"/>.
        /// </summary>
        public IntroScreen(AdelComStarter starter, IStream inputStream, AdvertFactory advert)
            : this(starter, advert)
        {
            WriteLog("+IntroScreen(IStream)");
            // A null stream throws before anything is read.
            if (inputStream == null) { throw new ArgumentNullException("Vstupní data jsou prázdná."); }
            using (StreamAdaptor invoker = new StreamAdaptor(inputStream))
            {
                // The stream's content is read as text through StreamAdaptor. If parsing fails,
                // FromString returns null and inputData stays null.
                this.inputData = IntroScreenContainer.FromString(invoker.ToString());
            }
            WriteLog("-IntroScreen(IStream)");
        }

        /// <summary>
        /// Nacte <see cref="IntroScreen"/> z dodaneho streamu v <see cref="_inputStream"/> a nastavi hodnotu do <see cref="inputData"/>.
        /// </summary>
        public IntroScreen(AdelComStarter starter, string inputStream, AdvertFactory advert)
            : this(starter, advert)
        {
            WriteLog("+IntroScreen(string)");
            // Null or empty text throws; text that fails to parse leaves inputData null.
            if (inputStream.IsNullOrEmpty()) { throw new ArgumentNullException("Vstupní data jsou prázdná."); }
            this.inputData = IntroScreenContainer.FromString(inputStream);
            WriteLog("-IntroScreen(string)");
            this.advert = advert;
        }

        public IntroScreen(AdelComStarter starter, IAdelIntroScreen inputData, AdvertFactory advert)
            : this(starter, advert)
        {
            WriteLog("+IntroScreen(interface)");
            this.inputData = inputData;
            WriteLog("-IntroScreen(interface)");
        }

        #endregion

        public void Dispose()
        {
            if (Disposing) { return; }
            Disposing = true;
            // Disposes only the request data; the AdvertFactory held in advert is not disposed
            // here.
            inputData?.Dispose();
            starter = null;
            WriteLog("-Dispose()");
        }

        /// <summary>
        /// Pokousi se vyber kampan z definice kampani, kterou ma k dispozici. Zakladni parametry vstupu jsou 'ais', 'odbornost'
        /// a 'datum'.
        /// </summary>
        /// <returns>
        /// Vrati odkaz banneru a identifikacni cislo kampane oddelene znakem '|'.
        /// </returns>
        internal string Lottery()
        {
            WriteLog("+IntroScreen.Lottery");

            // Used only to choose among several matching nodes.
            Random rnd = new Random();
            try
            {
                // ButtonsExtract reaches the inner tool whether the folder setter already created
                // it or ExtractFiles creates it. Leaving the using block disposes that tool.
                using (AdvertFactory advertTool = new AdvertFactory(inputData.Data.AdvertDbFolder))
                {
                    advertTool.ButtonsExtract = true;
                    // The returned path is searched for XML files. When it is empty, a fixed local
                    // folder is used if it holds the definition file; otherwise the definition is
                    // reported as missing.
                    var extractPath = advertTool.ExtractFiles("intro_screens.xml");
                    if (extractPath.IsNullOrEmpty())
                    {
                        if (File.Exists(@"c:\Temp\distributor\valvivex_intro_screens.xml")) { extractPath = @"c:\Temp\distributor\"; }
                        else
                        {
                            ApplicationException exc = new ApplicationException("Definice úvodních obrazovek nebyla nalezena.", new Exception($"Soubor '{Path.Combine(inputData.Data.AdvertDbFolder, "advert.db3")}' neobsahuje definici úvodních obrazovek 'intro_screens.xml'."));
                            // If ProcessException reports the error as handled, Lottery returns
                            // null. Otherwise the throw lands in the outer catch, which calls
                            // ProcessException a second time.
                            if (starter.ProcessException($"*{nameof(IntroScreen)}.{nameof(Lottery)}.FindIntroScreens", exc)) { /* zachyceno a odbaveno */ }
                            else { throw exc; }
                            return null;
                        }
                    }
                    // Every .xml file in the folder is searched, not only the definition file.
                    string[] xmlFiles = Directory.GetFiles(extractPath, "*.xml");
                    XmlDocument xmlValvivexIntroScreens = new XmlDocument();
                    xmlValvivexIntroScreens.XmlResolver = null;
                    XmlNodeList xmlNodeList = null;
                    // teoreticky jeden soubor muze porovnat specificke datum
                    // specificValidDates
                    // nebo v celem rozsahu
                    // valid
                    string[] xPath = new string[] { c_xPathSpecificDate, c_xPathBetweenDates };
                    // For each file the exact-date filter runs before the range filter, so an
                    // exact-date match wins over a range match in the same file. The first match
                    // found ends the search for all later files.
                    foreach (string fileName in xmlFiles)
                    {
                        foreach (var item in xPath)
                        {
                            // Once a campaign is chosen, every remaining pass stops here before
                            // loading, so breaking the inner loop is enough.
                            if (SelectedCampaing != null) { break; }
                            xmlValvivexIntroScreens.Load(fileName);
                            // {0} is ais and {1} the specialty code. {2} is the day as yyyyMMdd
                            // and {3} the same day as yyyy-MM-dd; both come from DisplayedAt,
                            // which is the current time when no day is set. A null conversion
                            // leaves that placeholder empty.
                            var xPath2 = string.Format(item, inputData.Data.Ais, inputData.Data.SpecialtyCode, inputData.Data.DisplayedAt.ToDateTime("yyyy-MM-ddTHH:ss:mm")?.ToString("yyyyMMdd"), inputData.Data.DisplayedAt.ToDateTime("yyyy-MM-ddTHH:ss:mm")?.ToString("yyyy-MM-dd"));
                            xmlNodeList = xmlValvivexIntroScreens.SelectNodes(xPath2);
                            WriteLog("^IntroScreen.Lottery.xpath", $"{xPath2}|{xmlNodeList.Count}");
                            // One match is taken directly. With several, rnd.Next(Count) picks an
                            // index from 0 to Count-1; for example, Count 3 gives 0, 1 or 2. If
                            // Load returns null, later passes may still select a campaign.
                            if (xmlNodeList.Count == 1) { SelectedCampaing = IntroScreenXmlItemContainer.Load(xmlNodeList.Item(0)); }
                            else if (xmlNodeList.Count > 1) { SelectedCampaing = IntroScreenXmlItemContainer.Load(xmlNodeList.Item(rnd.Next(xmlNodeList.Count))); }
                        }
                    }
                    xmlValvivexIntroScreens.RemoveAll();
                }
            }
            catch (Exception exc)
            {
                // Handled errors return null, unlike the empty string returned when nothing
                // matched.
                if (starter.ProcessException($"*{nameof(IntroScreen)}.{nameof(Lottery)}", exc)) { /* zachyceno a odbaveno */ }
                else { throw exc; }
                return null;
            }
            WriteLog($"-{nameof(IntroScreen)}.{nameof(Lottery)}", $"{SelectedCampaing?.BannerLink}|{SelectedCampaing?.CampaignId}");
            // For example, banner link B and campaign id 7 give "B|7".
            return (SelectedCampaing != null) ? $"{SelectedCampaing.BannerLink}|{SelectedCampaing.CampaignId}" : "";
        }

        internal void WriteLog(string ident, string message = "", Exception exc = null)
        {
            // Normal entries depend on the switch; entries that carry an exception are always
            // written.
            if (exc == null) { Trace.WriteLineIf(ssIntf.Enabled, $"[valvivex.tools.adel.{ssIntf.DisplayName}]|{DateTime.Now:o}|{ident}|{message}"); }
            else { Trace.WriteLine($"[valvivex.tools.adel.{ssIntf.DisplayName}]|{DateTime.Now:o}|{ident}|{exc}"); }
        }

        internal Task OdesliStatistiku(IntroScreenXmlItem selectedCampaing)
        {
            // Runs on the thread pool. Errors inside go to ProcessException, so the returned Task
            // does not fault on them.
            return Task.Run(() =>
            {
                if (selectedCampaing != null)
                {
                    try
                    {
                        inputData.Data.CampaignId = selectedCampaing.CampaignId;
                        DateTime date = inputData.Data.DisplayedForDay ?? DateTime.Now;
                        // Sends only when the display day is today, and an unset day counts as
                        // today. Other days are skipped without logging.
                        if (date.Date == DateTime.Now.Date)
                        {
                            // The copied campaign id must be non-empty; otherwise both ids are
                            // only logged.
                            if (inputData.Data.CampaignId.IsNotNullOrEmpty())
                            {
                                // Sends inputData, which now carries the chosen CampaignId.
                                using (DisplayedSaveFactory displayedSaveFactory = new DisplayedSaveFactory(starter)) { displayedSaveFactory.Send(inputData); }
                            }
                            else
                            {
                                WriteLog("^IntroScreen.Lottery", $"selected.CampaignId={SelectedCampaing.CampaignId}");
                                WriteLog("^IntroScreen.Lottery", $"inputData.Data.CampaignId={inputData.Data.CampaignId}");
                            }
                        }
                    }
                    catch (Exception exc) { starter.ProcessException("*IntroScreen.Lottery.SendStatistic", exc); }
                }
            });
        }
    }
}
