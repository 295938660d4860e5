using System.ComponentModel;
using System.Runtime.InteropServices;

namespace VALVIVEX.Tools.Distributor
{
    /// <summary>
    /// Seznam chybových kódů
    /// </summary>
    [Description("Seznam chybových kódů")]
    [ComVisible(true)]
    [Guid("B8BD5007-C6F9-456E-A061-AA4390C4392A")]
    public enum ErrorCodes
    {
        /// <summary>
        /// Neznáma kritická chyba.
        /// </summary>
        [Description("Neznáma kritická chyba.")]
        UnknownError = -1,
        /// <summary>
        /// Operace byla dokončena úspěšně.
        /// </summary>
        [Description("Operace byla dokončena úspěšně.")]
        S_OK = 0,
        /// <summary>
        /// Rezervováno.
        /// </summary>
        [Description("Reserved.")]
        S_FALSE = 1,
        /// <summary>
        /// Nepovedlo se připojit na distributora.
        /// </summary>
        [Description("Nelze se připojit na distributora.")]
        ServerNoConnection = 404,
        /// <summary>
        /// Nepodařilo se uložit na disk.
        /// </summary>
        [Description("Nepodařilo se uložit na disk.")]
        SaveToDiskFailed = 3
    }
}
