using System;
using System.Runtime.InteropServices;

namespace valvivex.bradelix.Interfaces
{
    [ComVisible(false)]
    public interface IServiceContract : IDisposable
    {
        /// <summary>
        /// Supplies the type-to-method mapping used when request data is serialized.
        /// </summary>
        IServiceDataContractResolver ContractResolver { get; }

        /// <summary>
        /// Provede odeslání dat na server.
        /// </summary>
        /// <returns>0 OK, &lt;0 pokud operace vrátila chybu</returns>
        int SendRequest(IContractConfig config, IServiceContract contract);
        /// <summary>
        /// Returns the response text and hands the response code back through the out parameter.
        /// </summary>
        string GetResponse(out int responseCode);
    }
}
