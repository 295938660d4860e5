using System.ComponentModel;

namespace valvivex.lib.Common
{
    /// <summary>
    /// Interface pro ověření kontraktu, zda knihovna je připojena se správnými kontrakty pro komunikaci s raldezo.
    /// </summary>
    public interface ICoreServiceClient
    {
        /// <summary>
        /// Vyvolá událost SetCoreService v modulName
        /// </summary>
        /// <param name="starter">Předaná referrence do function SetCoreService</param>
        [Description("Vyvolá událost SetCoreService v modulName")]
        void InvokeMember(object starter);
    }
}
