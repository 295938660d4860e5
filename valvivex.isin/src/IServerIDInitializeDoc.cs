using System.Runtime.InteropServices;

namespace valvivex.isin
{
    /// <summary>
    /// Implementace informaci o doctorovi - ke stazeni zdarma, pouzit jen jako priklad pro inicializaci IOckoServices.Initialize(partial-data)
    /// </summary>
    [ComVisible(false)]
    public interface IServerIDInitializeDoc
    {
        /// <summary>
        /// Pokud je pouzit GlobalniParametry.ini
        /// </summary>
        string ServerName { get; }

        /// <summary>
        /// Pokud je pouzit GlobalniParametry.ini
        /// </summary>
        string ServerPort { get; }
    }

}
