/*
 * Configures and runs extraction of files from the advert database under AdvertDbFolder. The
 * settable switches shape each ExtractFiles call and what Dispose cleans up.
 */
using System;
using System.ComponentModel;

namespace valvivex.lib.Interfaces
{
    public interface IAdvert2Tool : IDisposable
    {
        [Description("Určuje, jestli se mají extrahovat i tlačítka.")]
        bool ButtonsExtract { get; set; }

        [Description("Určuje, jestli se mají extrahované soubory smazat při zavolání Dialog.Advert2.BannerTools.Dispose().")]
        bool EmptyTrashCanOnDispose { get; set; }

        [Description("Určuje, jestli se má adresář před extrahováním souborů vyprázdnit (vymazat).")]
        bool EmptyDirectoryBeforeExtract { get; set; }

        [Description("Určuje, zda se automaticky zobrazuje výjimka. Výchozí hodnota je True.")]
        bool AutoShowException { get; set; }

        [Description("Cesta k adresáři s databázi reklam.")]
        string AdvertDbFolder { get; set; }

        [Description("Indikuje, zda je objekt právě rušen.")]
        bool Disposing { get; }

        /// <summary>
        /// fileMask is optional with a null default compiled into each call site, so a caller that
        /// omits it always passes null.
        /// </summary>
        [Description("Extrahuje soubory z advert.db na disk podle názvu definičního souboru.")]
        string ExtractFiles(string sourceName, string fileMask = null);
    }
}
