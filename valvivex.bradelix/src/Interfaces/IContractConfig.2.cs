/*
 * Configuration for one contract: read-only server ID, timeout, Valvivex-server flag, UcelZadosti,
 * ICO and SSL certificate, plus a settable wait form and server contract. It is disposable.
 */
using valvivex.bradelix.HttpSender;
using valvivex.bradelix.Modules;
using System;
using System.Runtime.InteropServices;

namespace valvivex.bradelix.interfaces
{
    [ComVisible(false)]
    public interface IContractConfig : IDisposable 
    {
        int ServerID { get; }
        int Timeout { get; }
        bool IsValvivexServer { get; }
        string UcelZadosti { get; }
        string ICO { get; }
        ContractSslCertificate SslCertificate { get; }

        ContractConfigWaitForm WaitForm { get; set; }
        IServerContract ServerContract { get; set; }
    }
}
