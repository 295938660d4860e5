using valvivex.lib.CustomerData;
using System.ComponentModel;

namespace valvivex.lib.Token
{
    /// <summary>
    /// Splitting this out lets ITokenService and ITokenServiceClient share the LicenceInfo
    /// property.
    /// </summary>
    public interface ITokenServiceLicenceInfo
    {
        /// <summary>
        /// Uchovává informace o Licenci předané v rámci inicializace raldezo.SetLicence()
        /// </summary>
        /// <returns></returns>
        [Description("Uchovává informace o Licenci předané v rámci inicializace raldezo.SetLicence()")]
        ILicenceInfo LicenceInfo { get; set; }
    }
}
