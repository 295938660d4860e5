using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using valvivex.bradelix.Modules;

namespace valvivex.bradelix.TermX
{
    /// <summary>
    /// Terminology server (TermX): list of the code lists and the items of one code list.
    /// </summary>
    [Guid("142B3B64-581C-44AC-A089-91DB351C865B"), ComVisible(true)]
    public class TermXServices : IDisposable
    {
        [ComVisible(false)]
        public bool Disposing { get; private set; } = false;

        public void Dispose()
        {
            Disposing = true;
        }

        [ComVisible(true)]
        public int SeznamXml(IStream config, IStream pozadavek, IStream response)
        {
            return ServiceManager.StartService(ModulesEnum.TERMX, ServicesEnum.TERMX_SEZNAM, config, pozadavek, response);
        }

        [ComVisible(true)]
        public int SeznamStr(string config, string pozadavek, out string response)
        {
            return ServiceManager.StartService(ModulesEnum.TERMX, ServicesEnum.TERMX_SEZNAM, config, pozadavek, out response);
        }

        [ComVisible(true)]
        public int CiselnikXml(IStream config, IStream pozadavek, IStream response)
        {
            return ServiceManager.StartService(ModulesEnum.TERMX, ServicesEnum.TERMX_CISELNIK, config, pozadavek, response);
        }

        [ComVisible(true)]
        public int CiselnikStr(string config, string pozadavek, out string response)
        {
            return ServiceManager.StartService(ModulesEnum.TERMX, ServicesEnum.TERMX_CISELNIK, config, pozadavek, out response);
        }
    }
}
