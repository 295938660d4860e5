using System;

namespace valvivex.lib.service
{
    /// <summary>
    /// Informace o loginu uživatele (pacienta, zdravotníka v AISu) a AIS uživteli G2 (není to CNST uživatel)
    /// </summary>
    public interface ILoginInfo : ILoginInfoGlobal
    {
        /// <summary>
        /// AIS user pro autentizaci v AISu
        /// </summary>
        string AisAuthUserId { get; }
        /// <summary>
        /// AisDbId is a Guid, so it is never null and Guid.Empty is its unset value.
        /// </summary>
        Guid AisDbId { get; }
        int AisUserId { get; }
        /// <summary>
        /// client_id (uuid používané v log Base IL)
        /// </summary>
        string ClientId { get; }
        /// <summary>
        /// ILoginInfoGlobal does not have ClientVer, and ILoginInfo adds it.
        /// </summary>
        string ClientVer { get; }
        /// <summary>
        /// ve WS je nastaven Dns.GetHostName
        /// </summary>
        string CompName { get; }
        /// <summary>
        /// Přenáší se v rámci G2. Může sem být instance serveru.
        /// </summary>
        string G2ExtendedInfo { get; }
    }
}
