using System;
using System.ComponentModel;

namespace valvivex.lib.CustomerData
{
    /// <summary>
    /// Adds a way for the starter to pass itself on into the module's SetCustomerDataService.
    /// </summary>
    public interface ICustomerDataServiceClient : ICustomerDataService, IDisposable 
    {
        /// <summary>
        /// Vyvolá událost SetCustomerDataService v modulName
        /// </summary>
        /// <param name="starter">Předaná referrence do function SetCustomerDataService</param>
        [Description("Vyvolá událost SetCustomerDataService v modulName")]
        void InvokeMember(object starter);
    }
}
