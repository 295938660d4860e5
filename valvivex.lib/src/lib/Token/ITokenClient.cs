/*
 * Lets a library receive the token service late-bound; SetTokenService takes object, so nothing
 * checks the argument type at compile time.
 */
using System.ComponentModel;

namespace valvivex.lib.Token
{
    [Description("Interface pro indentifikaci knihoven používající Tokeny.")]
    public interface ITokenClient
    {
        [Description("Metoda pomocí které je předán odkaz na ITokenService z cgmclienlib.dll.")]
        void SetTokenService(object tokenService);
    }
}
