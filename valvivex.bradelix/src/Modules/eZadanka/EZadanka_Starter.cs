/*
 * Offers one COM-visible operation in a stream form and a string form. Each builds a
 * ContractConfig from config and returns 0.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace valvivex.bradelix.Modules.eZadanka
{
    [ComVisible(true)]
    [Guid("AC617F70-018B-4854-9A5D-F02EBA79FCD0")]
    public class EZadanka_Starter
    {
        [ComVisible(false)]
        public bool Disposing { get; private set; }

        public void Dispose()
        {
            if (Disposing) { return; }
        }

        [ComVisible(true)]
        public int UlozZadankuXml(IStream config, IStream pozadavek, IStream response)
        {

            // Nothing here catches an exception thrown by the ContractConfig constructor, so it
            // reaches the COM caller.
            ContractConfig configInfo = new ContractConfig(config);
            return 0;
        }

        [ComVisible(true)]
        public int UlozZadankuStr(string config, string pozadavek, out string response)
        {
            ContractConfig configInfo = new ContractConfig(config);            
            // response is an out parameter and must be assigned, so callers always get an empty
            // string back.
            response = string.Empty;
            return 0;
        }
    }
}
