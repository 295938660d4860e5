using VALVIVEX.Tools.ADEL.Distributor;
using VALVIVEX.Tools.ADEL.Core.Servers;
using VALVIVEX.Tools.cgmserver;
using VALVIVEX.Tools.Converters;
using VALVIVEX.Tools.Distributor;
using VALVIVEX.Tools.Exceptions;
using VALVIVEX.Tools.Helpers;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices.ComTypes;
using System.Xml;
using DataBookmark = VALVIVEX.Tools.ADEL.DataBookmark;
using valvivex.lib;
using valvivex.lib.Distributor;
using valvivex.lib.cgmserver;
using Newtonsoft.Json.Linq;
using System.Diagnostics;

namespace VALVIVEX.Tools.ADEL
{
    /// <summary>
    /// Třída pro práci s distributorem
    /// </summary>
    /// <remarks>2015-09-15; Začit 3.0.170; Trida instancovana v AdelComStarter s bySilentWork=[true|false]; link; event; automaticka detekce vratneho typu; generika</remarks>
    [ComVisible(false)]
    internal class DistributorServices : IDisposable
    {
        #region Private data section
        [ThreadStatic]
        static Exception _lastException;
        DistributorServiceHelper dh = new DistributorServiceHelper();
        XmlDocument input;
        Dictionary<Guid, DataBookmark> guidList = new Dictionary<Guid, DataBookmark>();
        /// <summary>
        /// </summary>
        /// <remarks>2015-09-15; Inicializace v kontruktoru</remarks>
        AdelComStarter starter { get; set; }
        static BooleanSwitch ssIntf = new BooleanSwitch(typeof(DistributorController).Name.ToLowerInvariant(), string.Format("Protokoluje rozhraní {0}", typeof(DistributorController)), "1");
        #endregion

        #region Common
        /// <summary>
        /// Poslední dohozená výjimka do této třídy
        /// </summary>
        public Exception LastException
        {
            // Because the backing field is ThreadStatic, each thread sees its own last error.
            // Anything that is not a DistributorException is wrapped together with its stack
            // trace, and only those wrapped errors raise OnException; a null sender is passed.
            private set
            {
                _lastException = value;
                if (value != null && !(value is DistributorException))
                {
                    _lastException = new DistributorException(value, new StackTrace(value, true));
                    if (OnException != null) OnException(null, new ExceptionArgs(_lastException));
                }
            }
            get { return _lastException; }
        }
        /// <summary>
        /// Nastavuje vstupní XML... nesetoval bych zde, jde spise o informace.
        /// To je treba vedet
        /// </summary>
        XmlDocument inputData
        {
            get
            {
                return _inputData;
            }
            set
            {
                // Tag names are stored lower-cased so that lookups such as "data/fromcache" match
                // whatever casing the caller used.
                _inputData = value.TagNameToLower();
            }
        }
        XmlDocument _inputData { get; set; }
        /// <summary>
        /// Informace o posledním staženém konfiguračním souboru
        /// </summary>
        public CachedLastDownload LastDownloads { get; set; } = new CachedLastDownload();
        #endregion

        #region IDistributorClient_v1
        /// <summary>
        /// Každý uživatel používající library pro aktualziaci databáze má unikátní hodnotu.
        /// </summary>       
        /// <remarks>
        /// Import from \CIS_INSTALL_V2.0.7.32332.rar -> `VALVIVEX.Lib.Distributor.IDistributor`
        /// </remarks>
        /// <value>
        /// IDistributorClient_v1
        /// </value>
        public IDistributorClient_v1 Distributor
        {
            get
            {
                // The distributor is resolved once per instance, and the download handlers are
                // attached only on that first access. If it does not implement
                // IDistributorClient_v1, the getter returns null on every call.
                if (_distributor == null)
                {
                    var container = new ValvivexContainer();
                    _distributor = container.Resolve<IDistributor>();

                    var distrTmp = _distributor as IDistributorClient_v1;
                    if (distrTmp != null)
                    {
                        distrTmp.OnDownloadComplete += Distributor_OnDownloadCompleteDB3;
                        distrTmp.OnDownloadFailed += Distributor_OnDownloadFailed;

                        // Initialisation uses the config as it was after the server id was mapped
                        // in the constructor; it is skipped if the getter is first read after
                        // Dispose.
                        if (input != null)
                            distrTmp.InitStr(input.OuterXml);
                    }
                }
                return _distributor as IDistributorClient_v1;
            }
        }
        private IDistributor _distributor { get; set; }
        /// <summary>
        /// Událost zachytávaná, pokud nějaké jiné Library má chybu.
        /// </summary>
        /// <remarks>
        /// Import from \CIS_INSTALL_V2.0.7.32332.rar -> `VALVIVEX.Lib.Distributor.IDistributor`
        /// </remarks>       
        public event EventHandler<ExceptionArgs> OnException;
        /// <summary>
        /// Událost, pokud je dokončena distribuce souboru.
        /// </summary>
        public event EventHandler<DownloadSuccess> OnDownloadFinished;
        /// <summary>
        /// </summary>
        /// <remarks>2015-05-27; DistributorServices instanciovan zvenci; budto v AdelComserver po validaci vstupních parametrů, rychle vracen do AdelComStarter</remarks>
        public bool IsDisposed { get; private set; }
        /// <summary>
        /// Konstruktor instanci, kterou poté `VALVIVEX.Lib.Distributor.IDistributor` používá. 
        /// </summary>
        /// <param name="inputStream">
        /// Configurační xml soubor ve formátu reference `VALVIVEX.Lib.Distributor.IDistributor`
        /// </param>
        /// <remarks>
        /// Import from \CIS_INSTALL_V2.0.7.32332.rar -> `VALVIVEX.Lib.Distributor.IDistributor`
        /// </remarks>
        public DistributorServices(AdelComStarter starter, XmlDocument inputStream)
        {
            this.starter = starter;
            this.input = DistributorServiceHelper.ServerIdToValvivexServer(inputStream);
        }
        /// <summary>
        /// Konstruktor instanci, kterou poté `VALVIVEX.Lib.Distributor.IDistributor` používá. 
        /// </summary>
        /// <param name="inputStream">
        /// Configurační xml soubor ve formátu reference `VALVIVEX.Lib.Distributor.IDistributor`
        /// </param>
        /// <param name="inputData">
        /// Xml data posílaná do ADEL, primárně se využívá tag `fromcache`, v případě `true` pokud je v databázi záznam, použije se cache soubor.
        /// 
        ///  `fromcache` implementováno v valvivex.lib.Distributor:1.0.9.0; ADEL
        /// </param>
        /// <remarks>2015-05-19; Hlavni konstruktor</remarks>
        public DistributorServices(AdelComStarter starter, XmlDocument inputStream, XmlDocument inputData) : this(starter, inputStream)
        {
            this.inputData = inputData;
        }
        /// <summary>
        /// Konstruktor instanci, kterou poté `VALVIVEX.Lib.Distributor.IDistributor` používá. 
        /// </summary>
        /// <param name="inputStream">
        /// Configurační xml soubor ve formátu reference `VALVIVEX.Lib.Distributor.IDistributor`
        /// </param>
        /// <remarks>
        /// Import from \CIS_INSTALL_V2.0.7.32332.rar -> `VALVIVEX.Lib.Distributor.IDistributor`
        /// </remarks>
        public DistributorServices(AdelComStarter starter, IStream inputStream) : this(starter, inputStream.ToXmlDocument())
        {
        }
        /// <summary>
        /// Konstruktor instanci, kterou poté `VALVIVEX.Lib.Distributor.IDistributor` používá. 
        /// </summary>
        /// <param name="inputStream">
        /// Configurační xml soubor ve formátu reference `VALVIVEX.Lib.Distributor.IDistributor`
        /// </param>
        /// <param name="inputData">
        /// Xml data posílaná do ADEL, primárně se využívá tag `fromcache`, v případě `true` pokud je v databázi záznam, použije se cache soubor.
        /// 
        ///  `fromcache` implementováno v valvivex.lib.Distributor:1.0.9.0; ADEL
        /// </param>
        /// <remarks>2015-05-19; Hlavni konstruktor</remarks>
        public DistributorServices(AdelComStarter starter, IStream inputStream, IStream dataStream) : this(starter, inputStream.ToXmlDocument(), dataStream.ToXmlDocument())
        {
        }
        /// <summary>
        /// Konstruktor instanci, kterou poté `VALVIVEX.Lib.Distributor.IDistributor` používá. 
        /// </summary>
        /// <remarks>
        /// Import from \CIS_INSTALL_V2.0.7.32332.rar -> `VALVIVEX.Lib.Distributor.IDistributor`
        /// </remarks>
        public DistributorServices(AdelComStarter starter, string inputXml) : this(starter, inputXml.ToXmlDocument())
        {
        }
        /// <summary>
        /// Konstruktor instanci, kterou poté `VALVIVEX.Lib.Distributor.IDistributor` používá. 
        /// </summary>
        /// <param name="inputStream">
        /// Configurační xml soubor ve formátu reference `VALVIVEX.Lib.Distributor.IDistributor`
        /// </param>
        /// <param name="inputData">
        /// Xml data posílaná do ADEL, primárně se využívá tag `fromcache`, v případě `true` pokud je v databázi záznam, použije se cache soubor.
        /// 
        ///  `fromcache` implementováno v valvivex.lib.Distributor:1.0.9.0; ADEL
        /// </param>
        /// <remarks>2015-05-19; Hlavni konstruktor</remarks>
        public DistributorServices(AdelComStarter starter, string inputXml, string dataXml) : this(starter, inputXml.ToXmlDocument(), dataXml.ToXmlDocument())
        {
        }
        /// <summary>
        /// Uvolnění zdrojů
        /// </summary>
        public void Dispose()
        {
            if (IsDisposed) return;
            IsDisposed = true;

            // input is set to null here, so any later call to GetVersion, GetConfig or a download
            // on a disposed instance fails.
            input.RemoveAll();
            input = null;

            dh.Dispose();

            starter = null;
        }
        /// <summary>
        /// Nejvyšší povolená verze je: "20141203134328"
        /// </summary>
        /// <remarks>
        ///  DEV, vraci uudi
        ///  POR, pokud nevrati hodnotu, tak tato funkce selze
        /// </remarks>
        public string GetVersion()
        {
            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|+VALVIVEX.Tools.Distributor.ListOfVersion|{1}", ssIntf.DisplayName, DateTime.Now.ToString("o")));
            ResetLastError();
            DateTime dtTemp = DateTime.MinValue;
            try
            {
                using (var assignservers = new AdelServerManager(input))
                {
                    if (assignservers.Contract == null)
                        throw new ApplicationException("Aktuální verzi nelze zjistit. Server nebyl identifikován.", new Exception(string.Format("Byl požadován server s identifikátorem '{0}'.", assignservers.ServerId)));

                    bool allow = true;

                    // allow is always true here, so this branch always queries the cached-info
                    // endpoint and the ListOfVersion branch below is never reached. The condition
                    // still requires a contract that either uses the Valvivex server or is a
                    // CustomContract; any other contract leaves dtTemp at MinValue and the method
                    // returns an empty string.
                    if (assignservers.Contract?.UsedValvivexServer == true || assignservers.Contract is CustomContract && allow)
                    {
                        IDistributorContract dwl = null;
                        if (allow)
                        {
                            var distributorConfig = input.DocumentElement.SelectSingleNode("config").ToXmlDocument() ?? input;
                            using (var getversion = new DistributorServerManager(distributorConfig))
                            {
                                dwl = getversion.AllocationServer();
                                if (dwl == null)
                                    throw new ApplicationException("Aktuální verzi nelze zjistit. Server nebyl identifikován.", new Exception(string.Format("Byl požadován server s identifikátorem '{0}'.", getversion.ServerId)));
                            }

                            var jobject = new CgmserverInvoker(0, dwl, valvivex.lib.cgmserver.HttpMethod.GET, null).Invoke(
                                hwnd: 0,
                                contextPath: $"{dwl.ServerScheme}://{dwl.ServerName}:{dwl.ServerPort}/{dwl.Modul}/",
                                function: "version-cached-info?code=ADVERT"
                            )?.TryParse();
                            // The server answers with a JSON object whose "version" is a
                            // yyyyMMddHHmmss stamp, for example "20141203134328". A missing or
                            // unparsable reply leaves DateTime.MinValue, which the end of the
                            // method turns into an empty string. A reply without a "version" key
                            // throws on ToString and is handled by the catch below.
                            dtTemp = jobject?["version"].ToString().ToDateTime("yyyyMMddHHmmss") ?? DateTime.MinValue;
                        }
                        else
                        {
                            var versList = Distributor?.ListOfVersion("SHARED");
                            if (versList != null)
                                foreach (var itVers in versList)
                                {
                                    var itDb = itVers.Value;
                                    if (itDb.Code.Equals("ADVERT"))
                                    {
                                        DateTime dt = itDb.Version.ToDateTime("yyyyMMddHHmmss") ?? DateTime.MinValue;
                                        if (itDb.Version != null && dt > dtTemp)
                                            dtTemp = dt;
                                    }
                                }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                // When ExceptionProcess returns false (silent, or AutoShowException off) the
                // exception is rethrown to the caller. Only when it was shown does the caller get
                // the error serialized as an XML string instead of a version.
                if (!ExceptionProcess(exc, $"{GetType().FullName}.GetVersion", silent: true))
                    throw;

                using (var wrt = new ExceptionWriter(exc))
                    return wrt.ToString();
            }

            // The result is either a 14-digit stamp, an empty string when no version was found, or
            // an XML error document from the catch above, so callers have to tell these three
            // apart.
            if (dtTemp > DateTime.MinValue)
                return dtTemp.ToString("yyyyMMddHHmmss");
            else
                return String.Empty;
        }
        /// <summary>
        /// </summary>
        public Guid DownloadAdvertDbAsync(XmlDocument inputData)
        {
            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|+VALVIVEX.Tools.Distributor.DonwloadAdvertDbAsync|{1}", ssIntf.DisplayName, DateTime.Now.ToString("o")));

            ResetLastError();
            Guid guidTemp = Guid.NewGuid();
            var guidElement = new DataBookmark(guidTemp, inputData);
            // The bookmark is registered before any validation so that the failure handler invoked
            // below can find it by its Guid and report to the waiting caller. Guid.NewGuid makes a
            // duplicate key practically impossible.
            guidList.Add(guidTemp, guidElement);
            try
            {
                // Parametry
                //
                if (String.IsNullOrEmpty(guidElement.Version) || String.IsNullOrEmpty(guidElement.Path))
                    throw new UserException("Údaje pro stažení souboru chybí, nebo jsou prázdné.", new Exception("Údaje pro stažení souboru chybí, nebo jsou prázdné. Překontrolujte nastavení požadované verze a cílového adresáře."));
                if (!PathHelper.HaveDirectoryWritePermission(guidElement.Path))
                    throw new UserException("Chyba oprávnění pro zápis.", new Exception("Chyba oprávnění pro zápis. Adresář '" + guidElement.Path + "' nemá nastavena dostatečná práva pro zápis."));

                // The working directory is created per request and keyed by this Guid, so parallel
                // downloads into the same target path do not collide. Every failure path and both
                // completion handlers delete it again.
                guidElement.WorkingDir = dh.PrepareWorkDirectory(guidElement.Path, guidTemp);

                // Zjistím, zdali se má stáhnout z tabulky DB3 či zdali je soubor v cache
                string contractCode = "ADVERT";

                // DEV Stažení souboru z /CISFVY/cache (ADVERT.db3/ADVERT.json; CisfvyCacheJsonKeys)
                //
                using (var core = new AdelServerManager(input))
                {
                    if (core.Contract == null)
                        throw new ApplicationException(string.Format("Aktuální verzi souboru nelze stáhnout. Požadovaný server ({0}) nebyl identifikován.", core.ServerId), new Exception(string.Format("Byl požadován server s identifikátorem '{0}'.", core.ServerId)));

                    // Tag names are lowered first, so <Data><FromCache> matches as well. A missing
                    // fromcache tag counts as true, which means a Valvivex server is asked for
                    // "ADVERT.cached" unless the caller explicitly sends false.
                    bool? fromCache = (inputData.TagNameToLower().SelectSingleNode("data/fromcache")?.InnerText)?.ToBool();
                    contractCode = core.Contract.UsedValvivexServer && fromCache.GetValueOrDefault(true) ?
                        contractCode + ".cached" :
                        contractCode;
                }

                // Spuštní downloadu
                //
                Distributor?.DownloadFileAsync(
                    contractCode,
                    guidElement.Version,
                    Path.Combine(guidElement.WorkingDir, dh.AdvertFileName),
                    guidTemp
                );
            }
            catch (UserException userException)
            {
                // User errors never rethrow. The failure handler reports them to the caller under
                // this Guid, then deletes the working directory and the bookmark.
                ExceptionProcess(userException, "VALVIVEX.Tools.Distributor.DonwloadAdvertDbAsync");
                // Vypočítám variabilní parametry

                Distributor_OnDownloadFailed(this, new DownloadDistributorFileArgs(Path.Combine(guidElement.Path ?? string.Empty, guidElement.Version ?? string.Empty), guidElement.Version, userException, guidElement.Uuid));
                return guidTemp;

            }
            catch (ApplicationException applicationException)
            {
                // Application errors rethrow at once unless they were shown. When shown, cleanup
                // runs here, but that also drops the bookmark, so the failure handler no longer
                // finds it and reports through its own catch path before the exception is
                // rethrown.
                if (!ExceptionProcess(applicationException, "VALVIVEX.Tools.Distributor.DonwloadAdvertDbAsync", silent: false))
                    throw;

                dh.SafeDeleteDirectory(guidElement.WorkingDir);
                dh.SafeDeleteGuidList(guidElement.Uuid, ref guidList);

                var args = new DownloadDistributorFileArgs(Path.Combine(guidElement.Path, guidElement.Version), guidElement.Version, applicationException, guidElement.Uuid);
                Distributor_OnDownloadFailed(this, args);

                throw;
            }
            catch (Exception exception)
            {
                if (!ExceptionProcess(exception, "VALVIVEX.Tools.Distributor.DonwloadAdvertDbAsync", silent: false))
                    throw;

                dh.SafeDeleteDirectory(guidElement.WorkingDir);
                dh.SafeDeleteGuidList(guidElement.Uuid, ref guidList);

                var args = new DownloadDistributorFileArgs(Path.Combine(guidElement.Path, guidElement.Version), guidElement.Version, exception, guidElement.Uuid);
                Distributor_OnDownloadFailed(this, args);

                // Rozhraní ADEL je poté zodpovědný nahlásit problém.
                return guidTemp;
            }
            finally
            {
                // The finally block runs on every path, including right after the download was
                // started asynchronously. Whatever DataBookmark.Dispose releases is therefore gone
                // by the time the completion handler reads the same bookmark from guidList.
                guidElement.Dispose();
            }

            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|-VALVIVEX.Tools.Distributor.DonwloadAdvertDbAsync|{1}", ssIntf.DisplayName, DateTime.Now.ToString("o")));
            return guidTemp;
        }
        internal void Pickup(string uuid, string data, bool throwException = true, Exception rawException = null, Dictionary<string, string> args = null)
        {
            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|+VALVIVEX.Tools.ADEL.DistributorServices.Pickup|{1}", ssIntf.DisplayName, DateTime.Now.ToString("o")));

            try
            {
                // The single key is "exception" for errors and "path" for success, so a success
                // message reads {"path": "...", "version": ..., "size": ..., "success": ...}.
                // Extra args never overwrite that first key.
                JObject jobject = new JObject(new JProperty(
                    throwException ?
                        "exception" :
                        "path",
                    data
                ));

                if (args != null)
                    foreach (var item in args)
                        if (jobject[item.Key] == null)
                            jobject.Add(new JProperty(item.Key, item.Value));

                var pickupMessage = new PickupMessage()
                {
                    UUID = uuid,
                    Type = throwException ? "exception" : "advert",
                    Data = jobject.ToString(),
                    RawException = rawException
                };

                starter.AppendWaitList(uuid, pickupMessage);
                starter.WriteLog($"VALVIVEX.Tools.ADEL.DistributorServices.Pickup.{(throwException ? "OnError" : "OnComplete")}", uuid);
            }
            catch (Exception e)
            {
                ExceptionProcess(e, "VALVIVEX.Tools.ADEL.DistributorServices.Pickup.Exception");

                // If building or queueing a success message fails, one error message is queued
                // instead. throwException is true on that retry, so a second failure cannot
                // recurse again.
                if (!throwException)
                    Pickup(uuid, e.Message, throwException: true, rawException: e);
            }

            Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|+{GetType().FullName}.{nameof(Pickup)}|{DateTime.Now:o}");
        }
        #endregion

        #region Event handlers
        /// <summary>
        /// </summary>
        /// <remarks>2015-05-27; Verze Adelu</remarks>
        private void Distributor_OnDownloadFailed(object sender, DownloadDistributorFileArgs e)
        {
            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|+VALVIVEX.Tools.ADEL.DistributorServices.OnDownloadFailed|{1}", ssIntf.DisplayName, DateTime.Now.ToString("o")));
            Guid guidAdel = Guid.Empty;
            DataBookmark guidItem = null;
            try
            {
                // An unknown or missing Uuid rethrows the library's own exception. The catch below
                // then reports it under an empty Guid, because guidItem stays null and
                // guidItem?.Silent != true.
                if (!(e.Uuid != null && guidList.TryGetValue(e.Uuid.Value, out guidItem)))
                    throw e.Exception;

                if (!guidItem.Silent)
                    Pickup((guidItem?.Uuid ?? Guid.Empty).ToString(), e.Exception?.InnerException?.Message ?? e.Exception?.Message ?? e.FileName, rawException: e.Exception, throwException: true);
            }
            catch (Exception exc)
            {
                ExceptionProcess(exc, "VALVIVEX.Tools.ADEL.DistributorServices.OnDownloadFailed");

                if (guidItem?.Silent != true)
                    Pickup((guidItem?.Uuid ?? guidAdel).ToString(), exc.Message, throwException: true, rawException: exc);
            }
            finally
            {
                Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|-VALVIVEX.Tools.ADEL.DistributorServices.OnDownloadFailed|{1}", ssIntf.DisplayName, DateTime.Now.ToString("o")));
                // Revolver finish
                if (OnDownloadFinished != null) OnDownloadFinished(this, new DownloadSuccess());
                // Clear
                dh.SafeDeleteDirectory(guidItem?.WorkingDir);
                dh.SafeDeleteGuidList(guidItem?.Uuid ?? Guid.Empty, ref guidList);

            }
        }
        /// <summary>
        /// Toto se bude týkat pouze služby DB3 ADEL-DB3
        /// </summary>
        private void Distributor_OnDownloadCompleteDB3(object sender, DownloadDistributorFileArgs e)
        {
            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|+VALVIVEX.Tools.ADEL.DistributorServices.OnDownloadComplete|{1}", ssIntf.DisplayName, DateTime.Now.ToString("o")));
            Guid guidAdel = Guid.Empty;
            DataBookmark guidItem = null;
            long size = 0;
            Dictionary<string, string> pathObject = new Dictionary<string, string>();

            try
            {
                // Only completions whose Guid was registered by DownloadAdvertDbAsync on this
                // instance are accepted; anything else becomes an error message under an empty
                // Guid.
                if (e.Uuid == null || e.Uuid == Guid.Empty || !guidList.TryGetValue(e.Uuid ?? Guid.Empty, out guidItem))
                    throw new UserException("Stažení souboru je dokončeno v jiném uložišti (" + e.FileName + ")");

                string[] seeklst = Directory.GetFiles(guidItem.WorkingDir, "*.db3", System.IO.SearchOption.AllDirectories);
                string pathtofile = null;
                bool success = false;

                // Only the first .db3 found in the working directory is used; the loop always ends
                // after one pass.
                foreach (string item in seeklst)
                {
                    // The file is first copied to a temporary name, and only after the old
                    // database was deleted is it renamed to .db3. If the old file cannot be
                    // deleted, for example because it is still open, the loop breaks with
                    // success=false and path=null, and the existing database stays untouched.
                    string dbPath = Path.Combine(guidItem.Path, dh.AdvertTempName);
                    dh.SafeDeleteFile(dbPath);
                    //zmena FileInfo.CopyTo za File.Copy z důvodu ochrany rotace logu nad rámec ukládání
                    FileInfo fileInfo = new FileInfo(item);
                    size = fileInfo.Length;
                    File.Copy(item, dbPath, true); //zmena FileInfo.CopyTo za File.Copy z důvodu ochrany rotace logu nad rámec ukládání
                    if (!dh.SafeDeleteFile(Path.Combine(guidItem.Path, dh.AdvertFileName))) // muze nastat ze je jiz otevrena jina databaze
                        break;
                    // ChangeExtension keeps the temporary name's base, so the resulting path
                    // agrees with AdvertFileName only if those two helper names share a base.
                    pathtofile = Path.ChangeExtension(dbPath, ".db3");
                    new FileInfo(dbPath).MoveTo(pathtofile);
                    success = true;

                    dbPath = Path.Combine(guidItem.Path, dh.AdvertInfoName);
                    dh.SafeDeleteFile(dbPath);
                    // The info file was just deleted, so AppendAllText leaves exactly the version
                    // string in it.
                    File.AppendAllText(dbPath, guidItem.Version);

                    break;
                }

                pathObject = new Dictionary<string, string>
                {
                    { "path", pathtofile },
                    { "version", guidItem.Version },
                    { "size", size.ToString() },
                    { "success", success.ToString().ToLower() }
                };

                if (!guidItem.Silent)
                    Pickup((guidItem?.Uuid ?? guidAdel).ToString(), Path.Combine(guidItem.Path, dh.AdvertFileName), throwException: false, args: pathObject);
            }
            catch (Exception exc)
            {
                // Unlike the normal path, errors are reported here even for silent requests, and
                // with throwException true, so the message is typed "exception" with the error text
                // stored under "exception".
                Pickup((guidItem?.Uuid ?? guidAdel).ToString(), exc.Message, throwException: true, rawException: exc);
                ExceptionProcess(exc, "VALVIVEX.Tools.ADEL.DistributorServices.OnDownloadComplete");
            }
            finally
            {
                Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|-VALVIVEX.Tools.ADEL.DistributorServices.OnDownloadComplete|{1}", ssIntf.DisplayName, DateTime.Now.ToString("o")));

                Guid uuidTemp = guidItem?.Uuid ?? guidAdel;
                // Revolver finish
                if (OnDownloadFinished != null) OnDownloadFinished(this, new DownloadSuccess(guidItem?.Silent == true, pathObject));
                // Clear
                dh.SafeDeleteDirectory(guidItem?.WorkingDir);
                dh.SafeDeleteGuidList(uuidTemp, ref guidList);
            }
        }
        #endregion

        #region Służby
        /// <summary>
        /// Převedení výjimky pro COM (clear)
        /// </summary>
        private void ResetLastError()
        {
            LastException = null;
        }
        /// <summary>
        /// Startovací parametr
        /// </summary>
        /// <param name="exc"></param>
        /// <param name="ident"></param>
        /// <param name="silent">Show Exception</param>
        /// <param name="trackLines">AutoShowException</param>
        /// <returns></returns>
        private bool ExceptionProcess(Exception exc, string ident, bool silent = true, string[] trackLines = null)
        {
            LastException = exc;
            Trace.WriteLine(string.Format("[{0}]|#{2}|{1}|{3}|{4}", ssIntf.DisplayName, DateTime.Now.ToString("o"), ident, exc.Message, exc.InnerException?.Message));

            if (!silent && starter.AutoShowException)
                ValvivexContainer.LogException(exc, ident, new StackTrace(exc, true), trackLines);

            // true means the error was shown to the user, and callers treat it as handled. false
            // makes GetVersion, GetConfig and DownloadAdvertDbAsync rethrow.
            return !silent && starter.AutoShowException;
        }
        #endregion

        #region Potential method

        /// <summary>
        /// Měl by být jen jeden, musí být zde informace.
        /// Podporu pokud nemá vracet uudi v dev to asi potřeba není.
        /// </summary>
        public string GetConfig()
        {
            Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|+VALVIVEX.Tools.Distributor.GetConfig|{DateTime.Now.ToString("o")}|{input.OuterXml}");
            ResetLastError();
            DateTime dtTemp = DateTime.MinValue;
            try
            {
                // The config node is looked up at the document level first and then at any depth,
                // and the distributor is re-initialised with only that fragment before listing
                // versions.
                var referenci = input.SelectSingleNode("./config") ?? input.SelectSingleNode(".//*/config");
                using (var getversion = new DistributorServerManager((referenci?.OuterXml).ToXmlDocument()))
                {
                    if (getversion.AllocationServer() == null)
                        throw new ApplicationException("Aktuální verzi nelze zjistit. Server nebyl identifikován.", new Exception(string.Format("Byl požadován server s identifikátorem '{0}'.", getversion.ServerId)));

                    Distributor.InitStr(referenci.OuterXml);
                    var versList = Distributor?.ListOfVersion("SHARED");
                    if (versList != null)
                        foreach (var itVers in versList)
                        {
                            var itDb = itVers.Value;
                            if (itDb.Code.Equals("ADEL_CONFIG"))
                            {
                                DateTime dt = itDb.Version.ToDateTime("yyyyMMddHHmmss") ?? DateTime.MinValue;
                                if (itDb.Version != null && dt > dtTemp)
                                    dtTemp = dt;
                            }
                        }
                    // A null return means no ADEL_CONFIG version exists on the server.
                    if (dtTemp == DateTime.MinValue)
                        return null;

                    string proId;
                    var tmpPath = Path.Combine(Path.GetTempPath(), "VALVIVEX", "ADEL", "_CONF");
                    // The cached file is reused only when the newest version equals the last one
                    // downloaded by this instance and its extracted XML still exists under the
                    // folder named after the stored UUID.
                    if (dtTemp == LastDownloads.GetEnabled.UpdateDateTime)
                    {
                        proId = Path.Combine(tmpPath, LastDownloads.GetEnabled.UUID.ToString(), "VALVIVEX_CIS_ADEL_CONFIG_" + dtTemp.ToString("yyyyMMddHHmmss") + ".xml");
                        if (File.Exists(proId))
                            return proId;
                    }

                    var guidTemp = Guid.NewGuid();
                    proId = guidTemp.ToString();

                    using (var dlSafeOps = new DistributorServiceHelper())
                    {
                        // The _CONF path is a directory, so deleting it as a file leaves earlier
                        // downloads in place. CreateDirectory does nothing when the directory
                        // already exists.
                        dlSafeOps.SafeDeleteFile(tmpPath);
                        Directory.CreateDirectory(tmpPath);
                    }
                    if (dtTemp == DateTime.MinValue)
                        return null;

                    // The archive is saved as <guid>.zip, but the returned path points into a
                    // <guid> folder. The XML has to be extracted there by DownloadFile itself, or
                    // the returned file will not exist. A failed download falls through to null.
                    if (Distributor.DownloadFile("ADEL_CONFIG", dtTemp.ToString("yyyyMMddHHmmss"), Path.Combine(tmpPath, proId + ".zip")))
                    {
                        LastDownloads.GetEnabled.UUID = guidTemp;
                        LastDownloads.GetEnabled.UpdateDateTime = dtTemp;
                        return Path.Combine(tmpPath, proId, "VALVIVEX_CIS_ADEL_CONFIG_" + dtTemp.ToString("yyyyMMddHHmmss") + ".xml");
                    }
                }
            }
            catch (Exception exc)
            {
                // The call uses the default silent=true, so ExceptionProcess returns false and
                // every exception is rethrown to the caller.
                if (!ExceptionProcess(exc, "VALVIVEX.Tools.ADEL.DistributorServices.GetConfig"))
                    throw;

                using (var wrt = new ExceptionWriter(exc))
                    return null;
            }

            return null;
        }

        private void Distributor_OnDownloadCompleteConfig(object sender, DownloadDistributorFileArgs e)
        {
            System.Windows.Forms.MessageBox.Show(e.FileName);
        }
        #endregion
    }
    /// <summary>
    /// Zapis vyjimek COM
    /// </summary>
    /// <remarks>2015-05-27</remarks>
    [ComVisible(false)]
    [Description("Zápis odchycené výjimky do formátu pro G2 Aisy.")]
    internal class ExceptionWriter : IDisposable
    {
        /// <summary>
        /// Odchytačena výjimka
        /// </summary>
        public Exception Exception { get; private set; }
        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="exc"></param>
        public ExceptionWriter(Exception exc)
        {
            this.Exception = exc;
        }
        /// <summary>
        /// Uvolnění zdrojů
        /// </summary>
        public void Dispose()
        {
            Exception = null;
        }
        /// <summary>
        /// Převede informace o výjimce do formátu XML
        /// </summary>
        /// <returns>Dokuemnt výjimky</returns>
        public XmlDocument ToXml()
        {
            // Koncový formát
            var doc = new System.Xml.Linq.XDocument(
                new System.Xml.Linq.XElement("result")
            );

            try
            {
                doc.Root.Add(new System.Xml.Linq.XElement("error", Exception.Message));
                if (Exception.InnerException != null)
                    doc.Root.Add(new System.Xml.Linq.XElement("detail", Exception.InnerException.Message));
            }
            catch (Exception exc)
            {
                System.Diagnostics.Trace.WriteLine($"[valvivex.tools.adel.ExceptionWriter]|{DateTime.Now:o}|ToXml|{exc.Message}");
            }

            return doc.ToXmlDocument(false);
        }
        /// <summary>
        /// Převede informace o výjimce do formátu XML
        /// </summary>
        /// <returns>Dokuemnt výjimky</returns>
        public string ToString()
        {
            return this.ToXml().OuterXml;
        }
        /// <summary>
        /// Převede informace o výjimce do formátu XML
        /// 
        /// </summary>
        /// <param name="stream">Výstupní stream</param>
        public void ToIStream(IStream stream)
        {
            try 
            {
                StreamConverterHelper.ToIStream(stream, this.ToString());
            }
            catch(Exception exc)
            {
                System.Diagnostics.Trace.WriteLine($"[valvivex.tools.adel.ExceptionWriter]|{DateTime.Now:o}|ToIStream|{exc.Message}");
            }
        }
    }
}
