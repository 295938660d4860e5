/*
 * Declares the disposable per-connection configuration: server ID, timeout, request purpose, ICO,
 * SSL certificate and wait form. Most members are read-only.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;

namespace valvivex.bradelix.Interfaces
{
    [ComVisible(false)]
    public interface IContractConfig : IDisposable
    {
        /// <summary>
        /// Unikátní identifikátor serveru.
        /// </summary>
        int ServerID { get; }
        int Timeout { get; set; }
        bool IsValvivexServer { get;  }
        string UcelZadosti { get; }
        string ICO { get; }
        ContractSslCertificate SslCertificate { get; }
        ContractConfigWaitForm WaitForm { get; set; }
        /// <summary>
        /// Settable, so the server contract can be attached to the configuration from outside.
        /// </summary>
        IServerContract ServerContract { get; set; }
        string AisVersion { get; }
    }
}
