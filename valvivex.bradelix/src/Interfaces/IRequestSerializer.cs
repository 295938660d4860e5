/*
 * Serializes ServiceData<T> into request bytes, guided by a contract resolver's mapping.
 */
using System.Runtime.InteropServices;

namespace valvivex.bradelix.Interfaces
{
    [ComVisible(false)]
    internal interface IRequestSerializer<T>
    {
        byte[] PrepareData(ServiceData<T> source, IServiceDataContractResolver contractResolver);
    }
}
