/*
 * Defines token operations on top of licence info; every call except Parse targets the production
 * server unless false is passed.
 */
using raldezo.Tokeny;

namespace valvivex.lib.Token
{
    /// <summary>
    /// Interface pro práci s tokeny.
    /// </summary>
    public interface ITokenService : ITokenServiceLicenceInfo
    {
        string DejToken(bool productionServer = true);
        string VyzadejToken(bool productionServer = true);

        TokenStatus Validate(string token, bool productionServer = true);
        ITokenReader Parse(string token);

    }
}
