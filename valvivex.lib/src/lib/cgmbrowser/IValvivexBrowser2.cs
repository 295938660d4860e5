using System.Runtime.InteropServices.ComTypes;

namespace valvivex.lib.cgmbrowser
{
    public interface IValvivexBrowser2
    {
        /// <summary>
        /// IValvivexBrowser2 drops CreateSynchronizationContext and adds MedicusInit.
        /// </summary>
        void MedicusInit();
        int ShowBrowserStr(string xmlParam, out string xmlOutput);
        int ShowBrowserXml(IStream xmlParam, IStream xmlOutput);
    }
}
