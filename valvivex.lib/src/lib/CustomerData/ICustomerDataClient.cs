using System.ComponentModel;

namespace valvivex.lib.CustomerData
{
    /// <summary>
    /// Interface pro indentifikaci knihoven používající CustomerData.
    /// </summary>
    [Description("Interface pro indentifikaci knihoven používající CustomerData.")]
    public interface ICustomerDataClient
    {
        /// <summary>
        /// Metoda pomocí které je předán odkaz na ICustomerDataService z cgmclienlib.dll.
        /// </summary>
        [Description("Metoda pomocí které je předán odkaz na ICustomerDataService z cgmclienlib.dll.")]
        void SetCustomerDataService(object customerDataService);
    }
}
