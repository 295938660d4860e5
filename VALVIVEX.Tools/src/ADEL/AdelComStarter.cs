namespace VALVIVEX.Tools.ADEL
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using System.Xml.Linq;
    using System.Xml;
    using System.ComponentModel;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using System.Diagnostics;
    using System.Threading;
    using System.Reactive.Linq;
    using System.Reactive.Subjects;
    using System.Collections.Concurrent;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using Converters;
    using Helpers;
    using ADEL.Advert;
    using ADEL.Distributor;
    using valvivex.lib;
    using valvivex.lib.Adel;
    using valvivex.lib.Distributor;

    [ComVisible(true)]
    [Guid("AD7D498D-B1BD-4736-9AFE-FECF21ABFC30")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Description("Startovací třída pro práci s reklamním serverem ADEL pro G2 Aisy.")]
    public class AdelComStarter : valvivex.lib.ADEL.IAdelClient_v1
    {
        /// <summary>
        /// The switch name is the lower-cased class name and its default value is "1", so interface
        /// logging is on unless configuration turns it off.
        /// </summary>
        internal static BooleanSwitch ssIntf = new BooleanSwitch(typeof(AdelComStarter).Name.ToLowerInvariant(), string.Format("Protokoluje rozhraní {0}", typeof(AdelComStarter)), "1");
        internal static AssemblyName AssemblyName = Assembly.GetExecutingAssembly().GetName();

        public event EventHandler<ExceptionArgs> OnException;

        /// <summary>
        /// ThreadStatic on an instance field has no effect. The last error is shared by all threads
        /// that use this instance.
        /// </summary>
        [ThreadStatic]
        private Exception _lastException;
        private Subject<string> _notificationSubject;
        private IDisposable _monitorSubscription;

        /// <summary>Vyvolá událost OnException</summary>
        public Exception LastException
        {
            get { return _lastException; }
            set
            {
                _lastException = value;
                // Only errors that are not already wrapped get logged, wrapped with their stack
                // trace, and raised. Assigning an AdelException stores it as it is, with no event.
                if (value != null && !(value is AdelException))
                {
                    WriteLog($"*{value.GetBaseException()}", value);
                    // The stored value is the wrapper, but the event passes the original
                    // exception.
                    _lastException = new AdelException(value, new StackTrace(value, true));
                    // Sender is null, so handlers cannot tell which instance raised the event.
                    this.OnException?.Invoke(null, new ExceptionArgs(value));
                }
            }
        }

        /// <summary>3. Vrací objekt pro monitorování</summary>
        [ComVisible(true)]
        public object Monitor { get; private set; }

        /// <summary>Disposing</summary>
        [ComVisible(false)]
        public bool Disposing { get; private set; }
        /// <summary>Disposed</summary>
        [ComVisible(false)]
        public bool Disposed { get; private set; }
        /// <summary>2. Definuje rozhraní pro získání informací o kampani</summary>
        [ComVisible(true)]
        public InformaceOKampanichFaktory InformaceOKampanich { get; set; }
        /// <summary>1. Definuje rozhraní pro získání parametrů kampaně</summary>
        [ComVisible(true)]
        public ParametryKampaneFaktory ParametryKampane { get; set; }
        /// <summary>4. Definuje rozhraní pro odeslání informací o kliknutí na reklamu</summary>
        [ComVisible(true)]
        public InformaceOKliknutiFaktory InformaceOKliknuti { get; set; }

        /// <summary>Definuje rozhraní pro čtení kampaní z databáze DirectoryDistributor</summary>
        [ComVisible(true)]
        public ADEL.Distributor.DistributorFaktory Distributor { get; set; }

        /// <summary>Pokud je false, výjimky jsou předány volajícímu</summary>
        [ComVisible(true)]
        public bool AutoShowException { get; set; } = true;

        /// <summary>Helper pro práci s uzavřenými daty z DirectoryDistributor</summary>
        [ComVisible(true)]
        public AdvertFactory Advert { get; set; } = new AdvertFactory();

        /// <summary>Konstruktor</summary>
        public AdelComStarter() : this(500)
        {
        }

        [ComVisible(false)] internal ConcurrentDictionary<string, string> CampaignLabelList = new ConcurrentDictionary<string, string>();
        [ComVisible(false)] internal ConcurrentDictionary<string, PickupMessage> WaitingList { get; private set; } = new ConcurrentDictionary<string, PickupMessage>(StringComparer.OrdinalIgnoreCase);

        /// <summary>Konstruktor</summary>
        public AdelComStarter(int monitorFrequencyMilisec)
        {
            this.WriteLog("+ComStarter", ".ctor");
            this.Monitor = CreateIntervalMonitor(monitorFrequencyMilisec);
            this.ParametryKampane = new ParametryKampaneFaktory(this);
            this.InformaceOKampanich = new InformaceOKampanichFaktory(this);
            this.InformaceOKliknuti = new InformaceOKliknutiFaktory(this);
            this.Distributor = new DistributorFaktory(this);
        }

        /// <summary>Uvolnění prostředků</summary>
        [ComVisible(true)]
        public void Dispose()
        {
            // Repeated calls return early. Distributor is not cleared here.
            if (this.Disposing) return;
            this.WriteLog("-ComStarter", nameof(Dispose));

            this.Disposing = true;
            this.Monitor = null;
            this._monitorSubscription?.Dispose();

            // Advert is disposed but kept, so later extraction calls use a disposed instance.
            this.Advert.Dispose();
            this.InformaceOKampanich = null;
            this.ParametryKampane = null;
            this.InformaceOKliknuti = null;

            this.Disposed = true;
        }

        /// <summary>Vrací URL na server, kde je reklama uložena (Asynchronní volání).</summary>
        /// <param name="inputStream">Vstupní parametry (S_ProjektId, IdentifikaceTabletu, NazevSV)</param>
        /// <returns>Vrací výsledný Stream (IdentifikaceBanneru, DefaultniAdresa, AlternativniAdresa, Formular, ZobrazeniNezapocitat, AdresaProKliknuti, PocetZobrazeniTabletu) bez spuštění monitoru</returns>
        [ComVisible(true)] public string ParametryKampaneAsycXml(IStream inputStream) => ParametryKampane.InvokeAsycXml(inputStream);

        /// <summary>Vrací URL na server, kde je reklama uložena (Asynchronní volání).</summary>
        /// <param name="inputStream">Vstupní parametry (S_ProjektId, IdentifikaceTabletu, NazevSV)</param>
        /// <returns>Vrací výsledný XML dokument (IdentifikaceBanneru, DefaultniAdresa, AlternativniAdresa, AdresaProKliknuti, PocetZobrazeniTabletu, Formular, ZobrazeniNezapocitat, CasProDalsiZobrazeni) bez spuštění monitoru</returns>
        public string ParametryKampaneAsycStr(string inputStream) => ParametryKampane.InvokeAsycStr(inputStream);

        /// <summary>Odeslá zprávu, že uživatel klikl na reklamu (Synchronní volání)</summary>
        /// <param name="inputStream">Vstupní XML (IdentifikaceTabletu, IdentifikaceBanneru)</param>
        /// <returns>Vrací zda bylo zavolání úspěšné</returns>
        /// <see cref="SendInformaceOKliknutiStr"/>
        [ComVisible(true)]
        public bool SendInformaceOKliknutiXml(IStream inputStream)
        {
            WriteLog("+SendInformaceOKliknutiXml", "");
            this.ResetLastError();

            var result = false;
            try
            {
                result = this.InformaceOKliknuti.SendAsXml(inputStream);
            }
            catch (Exception ex)
            {
                if (!this.ProcessException("!SendInformaceOKliknutiXml", ex)) throw;
            }

            this.WriteLog("-SendInformaceOKliknutiXml", result.ToString());
            return result;
        }

        /// <summary>Odeslá zprávu, že uživatel klikl na reklamu (Synchronní volání)</summary>
        /// <param name="inputStream">Vstupní XML (IdentifikaceTabletu, IdentifikaceBanneru)</param>
        /// <returns>Vrací zda bylo zavolání úspěšné</returns>
        /// <see cref="SendInformaceOKliknutiXml"/>
        public bool SendInformaceOKliknutiStr(string inputStream)
        {
            WriteLog("+SendInformaceOKliknutiStr", "");
            this.ResetLastError();

            var result = false;
            try
            {
                result = this.InformaceOKliknuti.SendAsStr(inputStream);
            }
            catch (Exception ex)
            {
                if (!this.ProcessException("!SendInformaceOKliknutiStr", ex)) throw;
            }

            this.WriteLog("-SendInformaceOKliknutiStr", result.ToString());
            return result;
        }

        /// <summary>Test dostupnosti reklamního serveru ADELu</summary>
        /// <param name="inputStream">Vstupní parametry (S_ProjektId)</param>
        /// <param name="outputStream">V případě, že server neodpovídá, bude vrácena chybová hláška</param>
        /// <returns>Vrací true, pokud je reklamní server dostupný</returns>
        [ComVisible(true)]
        public bool TestServiceXml(IStream inputStream, IStream outputStream)
        {
            this.WriteLog("+AdelComStarter.TestServiceXml");

            var result = false;
            try
            {
                using (var aliveFactory = new ServerAliveFactory(this))
                {
                    result = aliveFactory.TestAlive(inputStream, outputStream);
                }
            }
            catch (Exception ex)
            {
                if (!this.ProcessException("!TestServiceXml", ex)) throw;
            }

            this.WriteLog("-AdelComStarter.TestServiceXml", result.ToString());

            return result;
        }

        /// <summary>Test dostupnosti reklamního serveru ADELu</summary>
        /// <param name="inputStream">Vstupní parametry (S_ProjektId)</param>
        /// <param name="outputStream">V případě, že server neodpovídá, bude vrácena chybová hláška</param>
        /// <returns>Vrací true, pokud je reklamní server dostupný</returns>
        [ComVisible(true)]
        public bool TestServiceStr(string inputStream, out string outputStream)
        {
            this.WriteLog("+AdelComStarter.TestServiceStr");

            var result = false;
            // out must be assigned before the call so a swallowed exception still leaves it
            // defined.
            outputStream = null;
            try
            {
                using (var aliveFactory = new ServerAliveFactory(this))
                {
                    result = aliveFactory.TestAlive(inputStream, out outputStream);
                }
            }
            catch (Exception ex)
            {
                if (!this.ProcessException("!TestServiceXml", ex)) throw;
            }

            this.WriteLog("-AdelComStarter.TestServiceStr", result.ToString());

            return result;
        }

        /// <summary>Test verze reklamních dat</summary>
        /// <param name="inputStream">Vstupní parametry (ProfileId, CompanyId)</param>
        /// <returns>Vrací version, nebo null, pokud je reklamní server nedostupný</returns>
        [ComVisible(true)]
        public string AdvertVersionXml(IStream inputStream)
        {
            WriteLog("+AdvertVersionXml", "");
            this.ResetLastError();

            string version = null;
            try
            {
                version = this.Distributor.AdvertVersionXml(inputStream);
            }
            catch (Exception ex)
            {
                if (!this.ProcessException("!AdvertVersionXml", ex)) throw;
            }

            WriteLog("-AdvertVersionXml", version);
            return version;
        }

        /// <summary>Test verze reklamních dat</summary>
        /// <param name="inputStream">Vstupní parametry (ProfileId, CompanyId)</param>
        /// <returns>Vrací version, nebo null, pokud je reklamní server nedostupný</returns>
        [ComVisible(true)]
        public string AdvertVersionStr(string inputStream)
        {
            WriteLog("+AdvertVersionStr", "");
            this.ResetLastError();

            string version = null;
            try
            {
                version = this.Distributor.AdvertVersionStr(inputStream);
            }
            catch (Exception ex)
            {
                if (!this.ProcessException("!AdvertVersionStr", ex)) throw;
            }

            WriteLog("-AdvertVersionStr", version);
            return version;
        }

        /// <summary>Provadí stažení nových reklamních dat (asynchronní volání)</summary>
        /// <param name="inputStream">Vstupní parametry (AdvertId, ProfileId, CompanyId)</param>
        /// <returns>Pro každý kanál spočítá nejlepší reklamu a vrátí  platné záznamy (Channel) prázdné (NoChanged) a neplatné(Error), nebo false, pokud došlo k chybě</returns>
        [ComVisible(true)]
        public string DownloadAdvertAsyncXml(IStream inputStream)
        {
            WriteLog("+DownloadAdvertDbAsyncXml", "");
            this.ResetLastError();

            // On a swallowed error the caller receives the all-zero Guid string instead of a
            // pickup id.
            Guid pickupUuid = Guid.Empty;
            try
            {
                pickupUuid = this.Distributor.DownloadAdvertAsyncXml(inputStream);
            }
            catch (Exception ex)
            {
                if (!this.ProcessException("!DownloadAdvertDbAsyncXml", ex)) throw;
            }

            WriteLog("-DownloadAdvertDbAsyncXml", pickupUuid.ToString());
            return pickupUuid.ToString();
        }

        /// <summary>Provadí stažení nových reklamních dat (asynchronní volání)</summary>
        /// <param name="inputStream">Vstupní parametry (AdvertId, ProfileId, CompanyId)</param>
        /// <returns>Pro každý kanál spočítá nejlepší reklamu a vrátí  platné záznamy (Channel) prázdné (NoChanged) a neplatné(Error), nebo false, pokud došlo k chybě</returns>
        [ComVisible(true)]
        public string DownloadAdvertAsyncStr(string inputStream)
        {
            WriteLog("+DownloadAdvertDbAsyncStr", "");
            this.ResetLastError();

            string id;
            Guid pickupUuid = Guid.Empty;
            // Starts from the all-zero Guid string so a swallowed error still returns a value.
            id = pickupUuid.ToString();
            try
            {
                id = this.Distributor.DownloadAdvertAsyncStr(inputStream);
            }
            catch (Exception ex)
            {
                if (!this.ProcessException("!DownloadAdvertDbAsyncStr", ex)) throw;
            }

            WriteLog("-DownloadAdvertDbAsyncStr", id.ToString());
            return id;
        }

        /// <summary>Provadí stažení nových reklamních dat (WIN asynchronní volání)</summary>
        /// <param name="inputStream">Vstupní parametry (AdvertId, ProfileId, CompanyId)</param>
        /// <param name="outputData">Pro každý kanál spočítá nejlepší reklamu a vrátí platné záznamy (Channel) prázdné (NoChanged) a neplatné(Error), nebo false, pokud došlo k chybě</param>
        /// <returns>Vrací zda proběhlo úspěšné volání</returns>
        [ComVisible(true)]
        public bool DownloadAdvertWinXml(IStream inputStream, IStream outputData)
        {
            WriteLog("+DownloadAdvertDbWinXml", "");
            this.ResetLastError();

            bool success;
            try
            {
                success = this.Distributor.DownloadAdvertWinXml(inputStream, outputData);
                if (success)
                {
                    // This assignment only replaces the local parameter. The caller's stream holds
                    // whatever Distributor.DownloadAdvertWinXml wrote.
                    outputData = this.Distributor.DownloadAdvertWinResult.OuterXml.ToIStream();
                }
            }
            catch (Exception ex)
            {
                // Only a swallowed error reaches the writer below, which serializes the exception
                // into the caller's output stream.
                if (!this.ProcessException("!DownloadAdvertDbWinXml", ex)) throw;

                using (var notifier = new ExceptionWriter(ex))
                {
                    notifier.ToIStream(outputData);
                }

                success = false;
            }

            WriteLog("-DownloadAdvertDbWinXml", success.ToString());
            return success;
        }

        /// <summary>Provadí stažení nových reklamních dat s asynchronní zpětnou vazbou na Windows (asynchronní volání)</summary>
        /// <param name="inputStream">Vstupní parametry (AdvertId, ProfileId, CompanyId)</param>
        /// <param name="outputData">Pro každý kanál spočítá nejlepší reklamu a vrátí platné záznamy (Channel) prázdné (NoChanged) a neplatné(Error), nebo false, pokud došlo k chybě</param>
        /// <returns>Vrací zda proběhlo úspěšné volání</returns>
        public bool DownloadAdvertWinStr(string inputStream, out string outputData)
        {
            WriteLog("+DownloadAdvertDbWinStr", "");
            this.ResetLastError();

            bool success;
            try
            {
                success = this.Distributor.DownloadAdvertWinStr(inputStream, out outputData);
            }
            catch (Exception ex)
            {
                // outputData is definitely assigned on a swallowed error by the writer below. On
                // rethrow the out value does not matter.
                if (!this.ProcessException("!DownloadAdvertDbWinStr", ex)) throw;

                using (var notifier = new ExceptionWriter(ex))
                {
                    outputData = notifier.ToString();
                }

                success = false;
            }

            WriteLog("-DownloadAdvertDbWinStr", success.ToString());
            return success;
        }

        /// <summary>Metoda pro naslouchání aktivit na DirectoryDistributor</summary>
        /// <param name="uuid">Zpráva klienta na spadávání v textovém formátu</param>
        /// <param name="result">Zpráva serveru odeslaná klientovi v textovém formátu</param>
        /// <returns>Vrací true, pokud je UUID nalezeno (i v případě, že zpráva je chybová)</returns>
        [ComVisible(true)]
        public bool PickupMessageStr(string uuid, out string result)
        {
            XmlDocument xmlResult;
            Exception rawException;
            var found = this.PickupMessageDoc(uuid, out xmlResult, out rawException);
            result = xmlResult?.OuterXml;
            return found;
        }

        /// <summary>Metoda pro naslouchání aktivit na DirectoryDistributor</summary>
        /// <param name="uuid">Zpráva klienta na spadávání v textovém formátu</param>
        /// <param name="result">Zpráva serveru odeslaná klientovi v textovém formátu</param>
        /// <param name="rawException">V případně chyby vrací hodnotu s její reprezentací</param>
        /// <returns>Vrací true, pokud je UUID nalezeno (i v případě, že zpráva je chybová)</returns>
        [ComVisible(false)]
        public bool PickupMessageStrEx(string uuid, out string result, out Exception rawException)
        {
            XmlDocument xmlResult;
            var found = this.PickupMessageDoc(uuid, out xmlResult, out rawException);
            result = xmlResult?.OuterXml;
            return found;
        }

        /// <summary>Metoda pro naslouchání aktivit na DirectoryDistributor</summary>
        /// <param name="uuid">Zpráva klienta na spadávání v textovém formátu</param>
        /// <param name="outputStream">Zpráva serveru odeslaná klientovi v IStream formátu</param>
        /// <returns>Vrací true, pokud je UUID nalezeno (i v případě, že zpráva je chybová)</returns>
        [ComVisible(true)]
        public bool PickupMessageXml(string uuid, IStream outputStream)
        {
            string result;
            var found = this.PickupMessageStr(uuid, out result);
            // The stream is written only when there is text. A null result after a missing UUID
            // would fail here, but PickupMessageDoc always builds a document.
            if (result.IsNotNullOrEmpty()) StreamConverterHelper.ToIStream(outputStream, result);
            return found;
        }

        /// <summary>Vyextrahuje z reklamniho serveru (reklamni DB) položky souborů a předá je na disk, zadanou cestou</summary>
        /// <param name="pathToAdvertDb">Fyzická cesta k databázi reklamních souborů</param>
        /// <param name="sourceName">Název zdroje pro načtení informací do databáze pro následnou extrakci</param>
        /// <param name="fileMask">Maska zaměřující extrahované soubory (parametr je nepovinný)</param>
        /// <returns>Vyextrahuje z reklamniho serveru (reklamni DB) položky souborů a předá je na disk, Výstup je ve formátu XML('files': fullname)</returns>
        [ComVisible(true)]
        public string GetFilesFromAdvert(string pathToAdvertDb, string sourceName, string fileMask = null)
        {
            this.WriteLog("+GetFilesFromAdvert");
            this.ResetLastError();

            string result = null;
            try
            {
                this.Advert.AdvertDbFolder = pathToAdvertDb;
                this.Advert.ButtonsExtract = false;
                result = this.Advert.ExtractFiles(sourceName, fileMask);
            }
            catch (Exception ex) when (!ProcessException("*GetFilesFromAdvert", ex))
            {
                throw;
            }
            catch { }
            this.WriteLog("+GetFilesFromAdvert");
            return result;
        }

        /// <summary>Vyextrahuje z reklamniho serveru (reklamni DB) položky souborů, vloží do nich políčka s jednotlivými buttony a předá je na disk, zadanou cestou</summary>
        /// <param name="pathToAdvertDb">Fyzická cesta k databázi reklamních souborů</param>
        /// <param name="sourceName">Název zdroje pro načtení informací do databáze pro následnou extrakci</param>
        /// <param name="fileMask">Maska zaměřující extrahované soubory (parametr je nepovinný)</param>
        /// <returns>Vyextrahuje z reklamniho serveru (reklamni DB) položky souborů, založí v nich políčka s jednotlivými buttony a předá je na disk a vyextrahuje položky obsahující konfiguraci tlačítek. Výstup je ve formátu XML('files': fullname)</returns>
        [ComVisible(true)]
        public string GetFilesFromAdvertWithButtons(string pathToAdvertDb, string sourceName, string fileMask = null)
        {
            this.WriteLog("+GetFilesFromAdvertWithButtons");

            string result = null;
            try
            {
                this.Advert.AdvertDbFolder = pathToAdvertDb;
                // ButtonsExtract is set on the shared Advert instance; GetFilesFromAdvert sets it
                // back to false.
                this.Advert.ButtonsExtract = true;
                result = this.Advert.ExtractFiles(sourceName, fileMask);
            }
            catch (Exception ex) when (!ProcessException("*GetFilesFromAdvertWithButtons", ex))
            {
                throw;
            }
            catch { }

            this.WriteLog("-GetFilesFromAdvertWithButtons", result);
            return result;
        }

        /// <summary>Rozhraní pro získaní 'Další informace' - odeslný odkazu na server Adel/DirectoryDistibutor</summary>
        /// <param name="inputStream">Vstupní Xml Stream</param>
        /// <returns></returns>
        [ComVisible(true)]
        public string GetIntroScreenXml(IStream inputStream)
        {
            this.WriteLog("+GetIntroScreenXml");
            this.ResetLastError();

            string result = null;
            try
            {
                var intro = new IntroScreen(this, inputStream, this.Advert);
                result = intro.Lottery();
                // The statistics send runs in the background. intro is disposed only when that
                // task completes, so it must not be disposed here.
                intro.OdesliStatistiku(intro.SelectedCampaing).ContinueWith(t =>
                {
                    intro.Dispose();
                });
            }
            catch (Exception ex) when (!ProcessException("*GetIntroScreenXml", ex))
            {
                throw;
            }
            catch { }

            this.WriteLog("-GetIntroScreenXml", result);
            return result;
        }

        /// <summary>Rozhraní pro získaní 'Další informace' - odeslný odkazu na server Adel/DirectoryDistibutor</summary>
        /// <param name="inputStream">Vstupní Str Stream</param>
        /// <returns></returns>
        [ComVisible(true)]
        public string GetIntroScreenStr(string inputStream)
        {
            this.WriteLog("+GetIntroScreenStr");
            this.ResetLastError();

            string result = null;
            try
            {
                var intro = new IntroScreen(this, inputStream, this.Advert);
                result = intro.Lottery();
                intro.OdesliStatistiku(intro.SelectedCampaing).ContinueWith(t =>
                {
                    intro.Dispose();
                });
            }
            catch (Exception ex) when (!ProcessException("*GetIntroScreenStr", ex))
            {
                throw;
            }
            catch { }

            this.WriteLog("-GetIntroScreenStr", result);
            return result;
        }

        /// <summary>Rozhraní pro získaní 'Další informace' - odeslný odkazu na server Adel/DirectoryDistibutor (native)</summary>
        /// <param name="inputData">Vstupní Interface</param>
        /// <returns></returns>
        [ComVisible(false)]
        public string GetIntroScreen(IAdelIntroScreen inputData)
        {
            this.WriteLog("+GetIntroScreen");

            string result = null;
            try
            {
                // When Data is null nothing is drawn and null is returned without an error.
                if (inputData.Data != null)
                {
                    var intro = new IntroScreen(this, inputData, this.Advert);
                    result = intro.Lottery();
                    intro.OdesliStatistiku(intro.SelectedCampaing).ContinueWith(t =>
                    {
                        intro.Dispose();
                    });
                }
            }
            catch (Exception ex) when (!ProcessException("*GetIntroScreen", ex))
            {
                throw;
            }
            catch { }

            this.WriteLog("-GetIntroScreen", result);
            return result;
        }

        /// <summary>Prování vyhodnocení zda je možné povolit zobrazování reklamního spotu uživateli (headquaters)</summary>
        /// <param name="inputData">Vstupní Xml Stream</param>
        /// <param name="defaultValue">V případě chyby volání je hodnota vrácena</param>
        /// <returns></returns>
        [ComVisible(true)]
        public bool GetEnabledXml(IStream inputData, bool defaultValue)
        {
            WriteLog("+GetEnabledXml", "");
            this.ResetLastError();

            bool result;
            try
            {
                result = this.Distributor.GetEnabled(inputData.ToXmlDocument(), defaultValue);
            }
            catch (Exception ex)
            {
                // The default is assigned before ProcessException, so a swallowed error returns
                // defaultValue.
                result = defaultValue;
                if (!this.ProcessException("*GetEnabledXml", ex)) throw;
            }

            WriteLog("-GetEnabledXml", result.ToString());
            return result;
        }

        /// <summary>Prování vyhodnocení zda je možné povolit zobrazování reklamního spotu uživateli (headquaters)</summary>
        /// <param name="inputData">Vstupní Str Stream</param>
        /// <param name="defaultValue">V případě chyby volání je hodnota vrácena</param>
        /// <returns></returns>
        [ComVisible(true)]
        public bool GetEnabledStr(string inputData, bool defaultValue)
        {
            WriteLog("+GetEnabledStr", "");
            this.ResetLastError();

            bool result;
            try
            {
                result = this.Distributor.GetEnabled(inputData.ToXmlDocument(), defaultValue);
            }
            catch (Exception ex)
            {
                result = defaultValue;
                if (!this.ProcessException("*GetEnabledStr", ex)) throw;
            }

            WriteLog("-GetEnabledStr", result.ToString());
            return result;
        }

        /// <summary>Prování vyhodnocení zda je možné povolit zobrazování reklamního spotu uživateli (headquaters) (native)</summary>
        /// <param name="inputData">Vstupní Interface</param>
        /// <param name="defaultValue">V případě chyby volání je hodnota vrácena</param>
        /// <returns></returns>
        [ComVisible(false)]
        public bool GetEnabled(IAdelGetEnabled inputData, bool defaultValue)
        {
            WriteLog("+GetEnabled", defaultValue.ToString());
            this.ResetLastError();

            bool result;
            try
            {
                result = this.Distributor.GetEnabled(inputData, defaultValue);
            }
            catch (Exception ex)
            {
                result = defaultValue;
                if (!this.ProcessException("*GetEnabled", ex)) throw;
            }

            WriteLog("-GetEnabled", result.ToString());
            return result;
        }

        /// <summary>Start monitoru na pozadí</summary>
        /// <param name="monitorFrequencyMilisec">Frekvenc monitorování v milisekundách</param>
        public void StartIntervalMonitor(int monitorFrequencyMilisec)
        {
            // No-op while a monitor exists. Because the constructor always creates one, this only
            // has an effect after Dispose has set Monitor to null.
            if (this.Monitor == null) this.Monitor = CreateIntervalMonitor(monitorFrequencyMilisec);
        }

        /// <summary>Start monitoru na pozadí pouze pro jednorázové čtení (vrátí string)</summary>
        /// <param name="monitorFrequencyMilisec">Frekvenc monitorování v milisekundách</param>
        public object StartOnceMonitor(int monitorFrequencyMilisec)
        {
            // Replaces Monitor and the subject every time it is called. AppendWaitList then
            // notifies only the newest subject.
            this.Monitor = CreateRangeMonitor(monitorFrequencyMilisec);
            return this.Monitor;
        }

        /// <summary>Vyčtení výstupu PickUp interfacu z DirectoryDistributoru</summary>
        /// <returns>Vrací true, pokud byla nalezena a list neni prázdný</returns>
        [ComVisible(true)]
        public bool PickupMessageJson(string uuid, out JObject result)
        {
            WriteLog("-ComStarter.PickupMessageJson");

            result = null;
            var found = false;
            PickupMessage pickupMessage;
            if (TryPickupMessage(uuid, out pickupMessage))
            {
                try
                {
                    // Data is parsed as it stands. Empty Data ends up in ProcessException.
                    result = JObject.Parse(pickupMessage.Data);
                    found = true;
                }
                catch (Exception e)
                {
                    if (!this.ProcessException("-PickupMessageJson", e)) throw;
                }
            }
            else
            {
                // A missing UUID yields an explanatory object but returns false.
                result = JObject.Parse("{ \"message\": \"UUID (" + uuid + ") nebylo nalezeno.\"}");
            }
            WriteLog("-ComStarter.PickupMessageJson", found.ToString());
            return found;
        }

        private object CreateIntervalMonitor(int monitorFrequencyMilisec)
        {
            this.WriteLog("+ComStarter.CreateMonitor", string.Format("Thread.ID={0}", Thread.CurrentThread.ManagedThreadId));
            // Clamps the period to at least 100 ms so a zero or tiny value cannot make the timer
            // spin.
            ConversionHelper.MinValue(ref monitorFrequencyMilisec, 100);
            // Polls the waiting list on a timer and pushes only non-empty snapshots. The same
            // pending entries are re-announced on every tick until they are picked up or pass five
            // minutes.
            _monitorSubscription?.Dispose();
            _monitorSubscription = Observable.Interval(TimeSpan.FromMilliseconds(monitorFrequencyMilisec))
                .Select(_ => GetWaitingMessages())
                .Where(semaphore => !string.IsNullOrEmpty(semaphore))
                .Subscribe(_notificationSubject = new Subject<string>());

            WriteLog("-ComStarter.CreateMonitor");
            return new ComObservableStringWrap(_notificationSubject);
        }

        private object CreateRangeMonitor(int monitorFrequencyMilisec)
        {
            this.WriteLog("+ComStarter.CreateMonitor", string.Format("Thread.ID={0}", Thread.CurrentThread.ManagedThreadId));
            ConversionHelper.MinValue(ref monitorFrequencyMilisec, 100);
            // Emits a single snapshot once the caller has subscribed, checked at the given
            // frequency. The subject is not completed.
            var subject = _notificationSubject = new Subject<string>();
            _monitorSubscription?.Dispose();
            _monitorSubscription = Observable.Interval(TimeSpan.FromMilliseconds(monitorFrequencyMilisec))
                .Where(_ => subject.HasObservers)
                .Take(1)
                .Select(_ => GetWaitingMessages())
                .Where(semaphore => !string.IsNullOrEmpty(semaphore))
                .Subscribe(semaphore => subject.OnNext(semaphore));

            WriteLog("-ComStarter.CreateMonitor");
            return new ComObservableStringWrap(_notificationSubject);
        }

        internal void AppendWaitList(string key, PickupMessage value)
        {
            // A duplicate key keeps the first value and only logs. The notification below still
            // fires with the full current list.
            if (!this.WaitingList.TryAdd(key, value))
            {
                WriteLog("*ComStarter.AppendWaitList", $"Klíč '{key}' již existuje.");
            }
            var fullSemaphore = GetWaitingMessages();
            // _notificationSubject is set only by the monitor factories. The constructor creates
            // one, so this holds until Dispose, or until StartOnceMonitor replaces the subject.
            if (!string.IsNullOrEmpty(fullSemaphore)) _notificationSubject.OnNext(fullSemaphore);
        }

        internal bool PickupMessageDoc(string uuid, out XmlDocument result, out Exception rawException)
        {
            WriteLog("+PickupMessageDoc", uuid);
            this.ResetLastError();

            var found = false;
            PickupMessage pickupMessage;
            if (TryPickupMessage(uuid, out pickupMessage))
            {
                // Wraps the payload under its Type name so the JSON-to-XML conversion gets a
                // single root. For example, Type "Channel" with Data {"a":1} becomes { "Channel":
                // {"a":1} }. Data must already be valid JSON text, because it is inserted
                // unquoted.
                var jsonMessage = pickupMessage.Data.IsNotNullOrEmpty()
                    ? string.Format("{{ \"{0}\": {1} }}", pickupMessage.Type, pickupMessage.Data)
                    : string.Format("{{ \"{0}\": null }}", pickupMessage.Type);
                try
                {
                    result = JsonConvert.DeserializeXmlNode(jsonMessage);
                    found = true;
                }
                catch
                {
                    var doc = new XDocument(new XElement("response", new XElement("message", jsonMessage)));
                    result = doc.ToXmlDocument(false);
                }
                rawException = pickupMessage.RawException;
            }
            else
            {
                var doc = new XDocument(new XElement("response", new XElement("message", "UUID (" + uuid + ") nebylo nalezeno.")));
                result = doc.ToXmlDocument(false);
                rawException = null;
            }
            // Both branches produce a document, so the requested UUID is always stamped on the
            // root element for the caller to match.
            result.DocumentElement.SetAttribute("id", uuid);
            WriteLog("-PickupMessageDoc", uuid);
            return found;
        }

        private bool TryPickupMessage(string uuid, out PickupMessage pickupMessage)
        {
            // An empty or null UUID counts as not found.
            if (uuid.IsNullOrEmpty())
            {
                pickupMessage = null;
                return false;
            }

            WriteLog("+PickupMessage", uuid);
            // TryRemove makes pickup one-shot. A second call with the same UUID reports not found.
            // The dictionary ignores case, so the UUID's letter case does not matter.
            if (this.WaitingList.TryRemove(uuid, out pickupMessage))
            {
                WriteLog("PickupMessage.Remove", uuid);
                return true;
            }
            WriteLog("-PickupMessage", "{" + uuid + "}.NotFound");
            return false;
        }

        private string GetWaitingMessages()
        {
            XDocument result = null;
            foreach (var item in this.WaitingList)
            {
                // Only entries queued within the last five minutes are announced; older entries
                // stay in WaitingList until picked up but no longer appear in the notification.
                // Comparison uses local time, so Timestemp must also be local.
                if (item.Value.Timestemp.AddMinutes(5) > DateTime.Now)
                {
                    if (result == null) result = new XDocument(new XElement("results"));
                    result.Root.Add(new XElement(item.Value.Type, new XAttribute("id", item.Key)));
                }
            }
            // Returns null when nothing qualifies. Callers test for null or empty and then skip
            // the notification, so an empty "results" element is never sent.
            return result?.Root.ToString();
        }

        /// <summary>
        /// Records and logs the error. The return value tells the caller whether to swallow it:
        /// true when AutoShowException is set. When it is false, callers rethrow.
        /// </summary>
        [ComVisible(false)] internal bool ProcessException(string ident, Exception ex)
        {
            this.LastException = ex;
            this.WriteLog(ident, ex);
            return this.AutoShowException;
        }

        [ComVisible(false)]
        internal bool ProcessException(string ident, Exception ex, bool throwException)
        {
            this.LastException = ex;
            this.WriteLog(ident, ex);
            if (throwException)
            {
                if (this.AutoShowException)
                {
                    valvivex.lib.ValvivexContainer.FailException(ex, ident, new StackTrace(true));
                }
                else
                {
                    return false;
                }
            }
            return true;
        }

        [ComVisible(false)]
        internal bool ProcessException(Exception ex)
        {
            return this.ProcessException("*Exception", ex);
        }

        [ComVisible(false)] internal void ResetLastError() => this._lastException = null;

        [ComVisible(true)]
        public Exception GetLastException()
        {
            return this._lastException;
        }

        /// <summary>Vygenruje Xml do IStreamu</summary>
        /// <param name="exceptionStream">V případě, že není null, vyvoří se její Xml verze do streamu</param>
        [ComVisible(true)]
        public void GetLastExceptionXml(IStream exceptionStream)
        {
            // Writes nothing when no error is recorded, so the stream is left untouched.
            if (_lastException != null)
            {
                string errorText;
                this.GetLastExceptionStr(out errorText);
                var sa = new StringAdaptor(errorText);
                sa.ToIStream(exceptionStream);
            }
        }

        /// <summary>Vygenruje Xml do Stringu</summary>
        /// <param name="outputMessage">V případě, že není null, vyvoří se její Xml verze do proměnné</param>
        [ComVisible(true)]
        public void GetLastExceptionStr(out string outputMessage)
        {
            outputMessage = null;
            if (_lastException != null)
            {
                var doc =
                    new XDocument(
                        new XElement("response",
                            new XElement("exception", _lastException.Message),
                            _lastException.InnerException != null ? new XElement("content", _lastException.InnerException.Message) : null,
                            !string.IsNullOrEmpty(_lastException.StackTrace) ? new XElement("trace", _lastException.StackTrace) : null));
                var sa = new StringAdaptor(doc.Root.ToString());
                outputMessage = sa.ToString();
            }
        }

        internal void WriteLog(string ident, Exception ex)
        {
            // Exceptions are always traced, whatever the switch says. Ordinary messages need the
            // switch enabled.
            Trace.WriteLine("[valvivex.tools.adel." + ssIntf.DisplayName + $"]|{DateTime.Now:o}|{ident}|{ex}");
        }

        internal void WriteLog(string ident, string message = "")
        {
            Trace.WriteLineIf(ssIntf.Enabled, "[valvivex.tools.adel." + ssIntf.DisplayName + $"]|{DateTime.Now:o}|{ident}|{message}");
        }

        private void OnExceptionEvent(object sender, ExceptionArgs e)
        {
            // Bypasses the wrapping in LastException and stores the exception as it is.
            this._lastException = e.Exception;
        }
    }

    [ComVisible(false)]
    internal class DownloadSuccess : EventArgs
    {
        public DownloadSuccess(bool silent, Dictionary<string, string> data)
        {
            this.Silent = silent;
            // Create XMl
            var doc = new XDocument(new XElement("advert"));
            // Each key becomes an element name, so keys must be valid XML names, or XElement
            // throws.
            foreach (var item in data)
            {
                doc.Root.Add(new XElement(item.Key, item.Value));
            }
            this.Result = doc.ToXmlDocument(false);
        }

        /// <summary>
        /// Result stays null here. Consumers must check it before use.
        /// </summary>
        public DownloadSuccess()
        {
            this.Silent = false;
            this.Result = null;
        }

        public bool Silent { get; private set; }
        public XmlDocument Result { get; private set; }
    }
}
