using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace valvivex.lib.Distributor
{
    /// <summary>
    /// Errors are kept in LastException and announced through OnException; they are not thrown to
    /// COM callers.
    /// </summary>
    public interface IDistributorClient : IDistributor, IDisposable
    {
        /// <summary>
        /// Událost je vyvolána při zapsání výjimky do LastException.
        /// </summary>
        [Description("Událost je vyvolána při zapsání výjimky do LastException.")]
        event EventHandler<ExceptionArgs> OnException;

        /// <summary>
        /// Přepínač zobrazení chybových dialogů pro D+.
        /// </summary>
        [Description("Přepínač zobrazení chybových dialogů pro D+.")]
        bool ShowErrorRequested { get; }

        /// <summary>
        /// Uchovává poslední výjimku.
        /// </summary>
        [Description("Uchovává poslední výjimku.")]
        Exception LastException { get; }

        /// <summary>
        /// Vymaže naposledy uchovanou výjimku.
        /// </summary>
        [Description("Vymaže naposledy uchovanou výjimku.")]
        void ResetLastError();
    }

    /// <summary>
    /// Zprostředkuje služby pro získání verzí a souborů z Distributora.
    /// </summary>
    [Description("Zprostředkuje služby pro získání verzí a souborů z Distributora.")]
    public interface IDistributorClient_v1 : IDistributorClient, IDistributor, IDisposable
    {
        /// <summary>
        /// Služba pro komunikaci s cgmserverem.
        /// </summary>
        IDistributorContract Core { get; set; }

        /// <summary>
        /// Událost pro úspěšné stažení a uložení na disk.
        /// </summary>
        [Description("Událost pro úspěšné stažení a uložení na disk.")]
        event EventHandler<DownloadDistributorFileArgs> OnDownloadComplete;

        /// <summary>
        /// Událost pro neúspěšné stažení nebo uložení souboru na disk.
        /// </summary>
        [Description("Událost pro neúspěšné stažení nebo uložení souboru na disk.")]
        event EventHandler<DownloadDistributorFileArgs> OnDownloadFailed;

        /// <summary>
        /// Stáhne asynchronně soubor z Distributora na lokální disk.
        /// </summary>
        [Description("Stáhne asynchronně soubor z Distributora na lokální disk.")]
        void DownloadFileAsync(string repository, string version, string pathToSave, Guid? uuid);

        /// <summary>
        /// Stáhne synchronně soubor z Distributora na lokální disk.
        /// </summary>
        [Description("Stáhne synchronně soubor z Distributora na lokální disk.")]
        bool DownloadFile(string repository, string version, string pathToSave, bool unzip = true);

        /// <summary>
        /// Získá seznam dostupných verzí na základě identifikace produktu a dalších parametrů.
        /// </summary>
        [Description("Získá seznam dostupných verzí na základě identifikace produktu a dalších parametrů.")]
        Dictionary<Guid, IDistributorItem> ListOfVersion(string productCode, params IDistributorListOfVersionParam[] paramFilter);

        /// <summary>
        /// Inicializace komunikace se servery VALVIVEX Distributor.
        /// </summary>
        [Description("Inicializace komunikace se servery VALVIVEX Distributor.")]
        void InitXml([MarshalAs(UnmanagedType.Interface)]System.Runtime.InteropServices.ComTypes.IStream config);

        /// <summary>
        /// Inicializace komunikace se servery VALVIVEX Distributor.
        /// </summary>
        [Description("Inicializace komunikace se servery VALVIVEX Distributor.")]
        void InitStr([MarshalAs(UnmanagedType.BStr)] string config);
    }
}
