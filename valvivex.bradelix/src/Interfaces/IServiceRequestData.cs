using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace valvivex.bradelix.Interfaces
{
    /// <summary>
    /// Upřesnění IRequestContext a IServerContract ke konkrétní službě nebo rozhraní
    /// </summary>
    [ComVisible(false)]
    internal interface IServiceRequestData
    {
        IServerContract ServerContract { get; }
        IRequestContext ZadostInfo { get; }
        /// <summary>
        /// XML may come as a COM stream or as a string. The result tells whether it was loaded.
        /// </summary>
        bool FromXml(IStream xml);
        bool FromXml(string xml);
    }
}
