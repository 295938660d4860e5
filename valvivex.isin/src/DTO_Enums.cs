using valvivex.isin.ockovani.modules;
using System.ComponentModel.DataAnnotations;
using System.Runtime.InteropServices;

namespace valvivex.isin
{
    /// <summary>
    /// HTTP metoda pozadavku na server
    /// </summary>
    [ComVisible(false)]
    public enum RequestMethod
    {
        /// <summary>
        /// The explicit values fix the numeric mapping, so inserting or reordering members does not
        /// change stored or transmitted numbers.
        /// </summary>
        GET = 0,
        PUT = 1,
        /// <summary>
        /// VolnaLuzkaStr sends its JSON body with POST; every codebook read uses GET with no body.
        /// </summary>
        POST = 2,
        DELETE = 3,
        OPTIONS = 4
    }

    /// <summary>
    /// Zpusob zpracovani odpovedi serveru
    /// </summary>
    [ComVisible(false)]
    public enum ResponseType
    {
        /// <summary>
        /// Pro zpracování odpovědí ve formátu JSON.
        /// </summary>
        [Display(Description = "Pro zpracování odpovědí ve formátu JSON.")]
        JSON,

        /// <summary>
        /// Pro zpracování odpovědí, které obsahují PDF soubor.
        /// </summary>
        [Display(Description = "Pro zpracování odpovědí, které obsahují PDF soubor.")]
        PDF,

        /// <summary>
        /// Pro zpracování odpovědí bez formátování.
        /// </summary>
        [Display(Description = "Pro zpracování odpovědí bez formátování.")]
        TEXTPLAIN
    }

    /// <summary>
    /// Zpusob komunikace VALVIVEX Serveru se serverem UZISu pro eRecepty
    /// </summary>
    [ComVisible(false)]
    public enum ServerType
    {
        /// <summary>
        /// Testovací server ÚZISu přes VALVIVEX Server.
        /// </summary>
        [Display(Description = "Testovací server ÚZISu přes VALVIVEX Server.")]
        TEST_VIA_CGMSERVER = -3,

        /// <summary>
        /// Produkční server ÚZISu přes VALVIVEX Server.
        /// </summary>
        [Display(Description = "Produkční server ÚZISu přes VALVIVEX Server.")]
        PROD_VIA_CGMSERVER = 3,

        /// <summary>
        /// Testovací server ÚZISu napřímo.
        /// </summary>
        [Display(Description = "Testovací server ÚZISu napřímo.")]
        TEST_VIA_DIRECT = -1,

        /// <summary>
        /// Produkční server ÚZISu napřímo.
        /// </summary>
        [Display(Description = "Produkční server ÚZISu napřímo.")]
        PROD_VIA_DIRECT = 1
    }
}
