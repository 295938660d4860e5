/*
 * Service data that loads from XML given as a COM IStream or a string, each FromXml returning a
 * bool. It exposes its server contract and IZadostInfo.
 */
using valvivex.bradelix.interfaces;
using valvivex.bradelix.Modules;
using System.Runtime.InteropServices;

namespace valvivex.bradelix.interfaces
{
    [ComVisible(false)]
    interface IServiceData
    {
        IServerContract ServerContract { get; }
        IZadostInfo ZadostInfo { get; }
        bool FromXml(System.Runtime.InteropServices.ComTypes.IStream xml);
        bool FromXml(string xml);
    }
}
