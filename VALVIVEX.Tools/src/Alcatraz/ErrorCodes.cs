using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace VALVIVEX.Tools.Alcatraz
{
    /// <summary>
    /// Seznam chybových kódů
    /// </summary>
    [Description("Zoznam chybových kódov")]
    [ComVisible(true)]
    [Guid("46F185FD-BE6C-3640-BD7E-87C55E2A0938")]
    public enum ErrorCodes : int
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
        /// Uložené dáta nie je možné dešifrovať pomocou hesla, nakoľko bolo zmenené.
        /// </summary>
        [Description("Uložené informace není možné dešifrovat, nakolik bylo změněno uživatelské heslo.")]
        InvalidAlcatrazPassword = 2,
        /// <summary>
        /// Uložené dáta nie je možné dešifrovať pomocou súkromného kľúča, nakoľko boli zašifrované pomocou iného páru kľúčov.
        /// </summary>
        [Description("Uložené informace není možné dešifrovat, nakolik byly zašifrovány pomocí jiného páru klíčů.")]
        InvalidRecipient = 3
    }
}
