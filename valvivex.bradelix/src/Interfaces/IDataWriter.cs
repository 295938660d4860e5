/*
 * Serialises a ServiceData into request bytes with the help of the given contract resolver.
 */
using System.Runtime.InteropServices;

namespace valvivex.bradelix.interfaces
{
    [ComVisible(false)]
    interface IDataWriter<T>
    {
        byte[] PrepareData(ServiceData<T> source, IServiceDataContractResolver contractResolver);
    }
}
