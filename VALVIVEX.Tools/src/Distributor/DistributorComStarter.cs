using valvivex.lib;
using valvivex.lib.Distributor;
using VALVIVEX.Tools.Converters;
using VALVIVEX.Tools.Helpers;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Xml;
using System.Xml.Linq;

namespace VALVIVEX.Tools.Distributor
{
    /// <summary>
    /// Vnější rozhraní pro Distributor
    /// pomocí COM komponenty.
    /// </summary>
    [ComVisible(true)]
    [Guid("E512D0E1-EB93-464E-ABB1-296346B4D8BD")]
    public class DistributorComStarter : IDisposable
    {
        // typ + nazev + uroven detailu
        private static BooleanSwitch ssIntf = new BooleanSwitch(typeof(DistributorController).Name.ToLowerInvariant(), $"Protokoluje rozhrani {typeof(DistributorController)}", "1");

        private DistributorController controller = null;

        public event EventHandler<DownloadDistributorFileArgs> OnDownloadComplete;

        public event EventHandler<DownloadDistributorFileArgs> OnDownloadFailed;

        public event EventHandler<ExceptionArgs> OnException;


        public bool ShowErrorRequested => controller.ShowErrorRequested;

        /// <summary>
        /// Vrací poslední chybu. Chyba vzníká uvnitř funkcí VersionList..., 
        /// OnException a OnDownloadFailed.
        /// Hodnota je nastavena na null při každém volání.
        /// </summary>
        public Exception LastException => controller?.LastException;


        public DistributorComStarter()
        {
            // The switch default "1" turns interface tracing on for this class unless the
            // configuration overrides it.
            Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|+VALVIVEX.Tools.DistributorComStarter|{DateTime.Now:o}");

            // Controller events are re-raised from this object so COM clients subscribe in one
            // place.
            controller = new DistributorController();
            controller.OnDownloadComplete += Controller_OnDownloadComplete;
            controller.OnDownloadFailed += Controller_OnDownloadFailed;
            controller.OnException += Controller_OnException;
        }

        public void Dispose()
        {
            controller?.Dispose();
            Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|-VALVIVEX.Tools.DistributorComStarter|{DateTime.Now:o}");
        }

        /// <summary>
        /// Metoda inicializuje práci s Distributorem.
        /// </summary>
        /// <param name="config">XML nastavení.</param>
        public void InitXml(IStream config)
        {
            controller.InitXml(config);
        }

        /// <summary>
        /// Metoda inicializuje práci s Distributorem.
        /// </summary>
        /// <param name="config">Vstupní string s nastavením.</param>
        public void InitStr(string config)
        {
            controller.InitStr(config);
        }

        /// <summary>
        /// Synchronní stahovaní souboru. Volající funkce je blokovaná do doby než se stáhne soubor.
        /// </summary>
        /// <param name="repository"> Repository ve formě Guid nebo code (uuid je vám k dispozici v odpovědi ListVersion).</param>
        /// <param name="version">Ve formě string, poskytnuta v odpovědi ListVersion.</param>
        /// <param name="pathToSave">String jako cesta k uložení souboru.</param>
        public bool DownloadFile(string repository, string version, string pathToSave)
        {
            return controller.DownloadFile(repository, version, pathToSave);
        }
        
        /// <summary>
        /// Metoda zajišťuje operaci stahování souboru, která probíhá v „asynchronním“ režimu s možností vyvolání události v jakém stavu je operace. Událost vyhazuje při výjimce a nebo operaci v pořadku úspěšně dokončit. 
        /// </summary>
        /// <param name="repository"> Repository ve formě Guid nebo code (uuid je vám k dispozici v odpovědi ListVersion).</param>
        /// <param name="version">Ve formě string, poskytnuta v odpovědi ListVersion.</param>
        /// <param name="pathToSave">String jako cesta k uložení souboru.</param>
        /// <returns>Identifikátor asynchronního souboru ve formě textu.</returns>
        public string DownloadFileAsync(string repository, string version, string pathToSave)
        {
            // The GUID is created here and returned as text so the caller can match it against
            // later download events.
            var identStaz = Guid.NewGuid();
            controller.DownloadFileAsync(repository, version, pathToSave, identStaz);
            return identStaz.ToString();
        }

        /// <summary>
        /// Metoda zajišťuje operaci verze, která probíhá v „synchronním“ režimu s možností nasbírání odpovídajících výsledků ve formě XML souboru.
        /// </summary>
        /// <param name="productCode">produktový kod ve formě text (pripona souboru u GitLab).</param>
        /// <param name="versionList">Výstupní proměnná v XML formátu.</param>
        public void VersionListXml(string productCode, IStream versionList)
        {
            Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|+VALVIVEX.Tools.DistributorComStarter.VersionListXml|{DateTime.Now:o}");
            try
            {
                Dictionary<Guid, IDistributorItem> retVal = controller.ListOfVersion(productCode);

                using (Converter converter = new Converter())
                {
                    converter.ToIStream(versionList,
                        DistributorItemToXml(retVal).OuterXml);
                }                
            }
            catch (Exception exc)
            {
                Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|*VALVIVEX.Tools.DistributorComStarter.VersionListXml|{DateTime.Now:o}");
                OnException?.Invoke(this, new ExceptionArgs(exc));
            }
            Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|-VALVIVEX.Tools.DistributorComStarter.VersionListXml|{DateTime.Now:o}");
        }

        /// <summary>
        /// Metoda zajišťuje operaci verze, která probíhá v „synchronním“ režimu s možností nasbírání odpovídajících výsledků ve formě XML souboru.
        /// </summary>
        /// <param name="productCode">produktový kod ve formě text (pripona souboru u GitLab).</param>
        /// <param name="versionList">Výstupní proměnná v XML formátu.</param>
        public void VersionListStr(string productCode, out string versionList)
        {
            Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|+VALVIVEX.Tools.DistributorComStarter.VersionListStr|{DateTime.Now:o}");
            versionList = null;
            try
            {
                Dictionary<Guid, IDistributorItem> retVal = controller.ListOfVersion(productCode);

                versionList = DistributorItemToXml(retVal).OuterXml;
            }
            catch (Exception exc)
            {
                Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|*VALVIVEX.Tools.DistributorComStarter.VersionListStr|{DateTime.Now:o}");
                OnException?.Invoke(this, new ExceptionArgs(exc));
            }
            Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|-VALVIVEX.Tools.DistributorComStarter.VersionListStr|{DateTime.Now:o}");
        }

        /// <summary>
        /// Builds a "returns" root with one "item" per entry, keyed by the dictionary GUID. Missing
        /// dates become empty elements; present dates use the compact format "yyyyMMddTHH:mm:ss",
        /// for example 20240101T00:00:00.
        /// </summary>
        private XmlDocument DistributorItemToXml(Dictionary<Guid, IDistributorItem> items)
        {
            XDocument tempRetVal = new XDocument(
                new XElement("returns"));

            foreach (var item in items)
            {
                tempRetVal.Root.Add(
                    new XElement("item",
                        new XAttribute("id", item.Key),
                        new XElement("name", item.Value.Name),
                        new XElement("version", item.Value.Version),
                        new XElement("category", item.Value.Category),
                        new XElement("code", item.Value.Code),
                        new XElement("type", item.Value.Type),
                        new XElement("validFrom", item.Value.ValidFrom?.ToString("yyyyMMddTHH:mm:ss")),
                        new XElement("validTo", item.Value.ValidTo?.ToString("yyyyMMddTHH:mm:ss"))
                    )
                );
            }
            return XmlHelpers.ToXmlDocument(tempRetVal, false);
        }


        /// <summary>
        /// The controller's sender is passed through unchanged, not this object.
        /// </summary>
        private void Controller_OnException(object sender, ExceptionArgs e)
        {
            OnException?.Invoke(sender, e);
        }

        private void Controller_OnDownloadFailed(object sender, DownloadDistributorFileArgs e)
        {
            OnDownloadFailed?.Invoke(sender, e);
        }

        private void Controller_OnDownloadComplete(object sender, DownloadDistributorFileArgs e)
        {
            OnDownloadComplete?.Invoke(sender, e);
        }
    }
}
