using valvivex.lib.CustomerData;
using System;
using System.ComponentModel;

namespace valvivex.lib.Token
{
    /// <summary>
    /// Interface pro třídu TokenService. Slouží pro pozdní vazbu na vytvoření třídy do metody SetTokenService.
    /// </summary>
    [Description("Interface pro třídu TokenService. Slouží pro pozdní vazbu na vytvoření třídy do metody SetTokenService.")]
    public interface ITokenServiceClient : ITokenService, ITokenServiceLicenceInfo
    {
        /// <summary>
        /// Pokud je to možné, vyvolá událost SetTokenService v modulName
        /// </summary>
        /// <param name="starter"></param>
        [Description("Pokud je to možné, vyvolá událost SetTokenService v modulName")]
        void InvokeMember(object starter);

        /// <summary>
        /// Vrací, jestli je možné volat InvokeMember.
        /// </summary>
        /// <returns></returns>
        [Description("Vrací, jestli je možné volat InvokeMember.")]
        bool CanUseService(Version version, string moduleName);
    }
}
