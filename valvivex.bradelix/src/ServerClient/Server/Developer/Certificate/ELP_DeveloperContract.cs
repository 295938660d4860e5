using System.Runtime.InteropServices;
using System;

namespace valvivex.bradelix.ServerClient.Server.Developer.Certificate
{
    /// <summary>
    ///     server kontrakt pro předávání elektronických posudků
    /// </summary>
    [ComVisible(false)]
    [Obsolete("Varianta autentifikace přes certifikát již není MZCR podporována.")]
    public class ELP_DeveloperContract : ValvivexServerContract_Crt
    {
        /// <summary>
        ///     Id modulu (čísel, které je posílaný v hlavičce)
        /// </summary>
        public override ModulesEnum Module => ModulesEnum.ELP;

        /// <summary>
        ///     Cesta na serveru pro daný modul
        /// </summary>
        public override string ServerPath { get; set; } = "bradelix/elp";
    }
}
