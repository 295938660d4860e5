using System;

namespace valvivex.lib.service
{
    /// <summary>
    /// Základní informace o loginu uživatele (pacienta, zdravotníka v AISu) a AIS uživteli G2 (není to CNST uživatel).
    /// </summary>
    public interface ILoginInfoGlobal
    {
        /// <summary>
        /// AIS user pro autentizaci v AISu
        /// </summary>
        string AisAuthUserId { get; }
        /// <summary>
        /// This repeats the members of ILoginInfo, so the two declarations have to keep matching
        /// types.
        /// </summary>
        Guid AisDbId { get; }
        int AisUserId { get; }
        /// <summary>
        /// client_id (uuid používané v log Base IL)
        /// </summary>
        string ClientId { get; }
        /// <summary>
        /// The comment on ILoginInfo says this is set from Dns.GetHostName.
        /// </summary>
        string CompName { get; }
        /// <summary>
        /// Zatím jen přenášené.
        /// </summary>
        string G2ExtendedInfo { get; }
    }

}
