/*
 * Defines server contracts that each describe one endpoint for the DU, ELP or SZZ module. There is
 * a pair per module: one class answers for server id 0 and one for server id 1. Each class holds
 * settable connection parts and rebuilds AbsoluteUri from them on every read. Each also carries a
 * fixed X_VALVIVEX_INVOKE value and returns itself from GetContract. IsMine is the only selection
 * logic: a caller can ask each contract whether it serves a module and server id, and in this file
 * at most one class answers true for any pair. Dispose does nothing in any of them.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using valvivex.bradelix.interfaces;

namespace valvivex.bradelix.ServerClient
{
    /// <summary>
    /// The DU contract for server id 0. Its invoke value is non-empty, while DU_ProductionContract
    /// sends an empty one.
    /// </summary>
    [ComVisible(false)]
    public class DU_CustomContract : IServerContract, IDisposable
    {
        /// <summary>
        /// The connection parts start as empty strings. An untouched contract therefore yields
        /// ://:/ from AbsoluteUri. SslCertificate, Authorization and JwtAuthServer have no default
        /// and stay null until set.
        /// </summary>
        public string AisType { get; set; } = string.Empty;
        public string AisUrl { get; set; } = string.Empty;
        public string ServerSchema { get; set; } = string.Empty;
        public string ServerHost { get; set; } = string.Empty;
        public string ServerPort { get; set; } = string.Empty;
        public string ServerPath { get; set; } = string.Empty;
        public string AbsoluteUri
        {
            get
            {
                return ServerSchema + "://" + ServerHost + ":" + ServerPort + "/" + ServerPath;
            }
        }
        /// <summary>
        /// Read-only and fixed by the class, so it cannot be varied per instance. Only the choice
        /// of class changes it.
        /// </summary>
        public string X_VALVIVEX_INVOKE { get;  } = "__Vendor_DU_Custom";
        public X509Certificate2 SslCertificate { get; set; }
        public string Authorization { get; set; }
        public string JwtAuthServer { get; set; }

        /// <summary>
        /// True only for ModulesEnum.DU together with server id 0. Id 1 belongs to
        /// DU_ProductionContract and id -1 to DU_DeveloperContract.
        /// </summary>
        public bool IsMine(ModulesEnum sluzba, int serverId)
        {
            return sluzba == ModulesEnum.DU && serverId == 0;
        }
        /// <summary>
        /// Returns this same instance, so changes made through the result also change this
        /// contract.
        /// </summary>
        public IServerContract GetContract()
        {
            return this;
        }
        /// <summary>
        /// Does not dispose SslCertificate. The certificate stays under the control of whoever
        /// assigned it.
        /// </summary>
        public void Dispose()
        {

        }
    }

    /// <summary>
    /// DU endpoint for server id 1 (production). It sends an empty X_VALVIVEX_INVOKE value.
    /// </summary>
    [ComVisible(false)]
    public class DU_ProductionContract : IServerContract, IDisposable
    {
        /// <summary>
        /// Same layout as DU_CustomContract. Only the invoke value and the server id that IsMine
        /// checks differ.
        /// </summary>
        public string AisType { get; set; } = string.Empty;
        public string AisUrl { get; set; } = string.Empty;
        public string ServerSchema { get; set; } = string.Empty;
        public string ServerHost { get; set; } = string.Empty;
        public string ServerPort { get; set; } = string.Empty;
        public string ServerPath { get; set; } = string.Empty;
        public string AbsoluteUri
        {
            get
            {
                return ServerSchema + "://" + ServerHost + ":" + ServerPort + "/" + ServerPath;
            }
        }
        public string X_VALVIVEX_INVOKE { get; } = "";
        public X509Certificate2 SslCertificate { get; set; }
        public string Authorization { get; set; }
        public string JwtAuthServer { get; set; }

        /// <summary>
        /// True only for DU with server id 1.
        /// </summary>
        public bool IsMine(ModulesEnum sluzba, int serverId)
        {
            return sluzba == ModulesEnum.DU && serverId == 1;
        }
        public IServerContract GetContract()
        {
            return this;
        }
        public void Dispose()
        {

        }
    }

    //ELP
    [ComVisible(false)]
    public class ELP_CustomContract : IServerContract, IDisposable
    {
        /// <summary>
        /// The ELP contract for server id 0, built the same way as the DU pair.
        /// </summary>
        public string AisType { get; set; } = string.Empty;
        public string AisUrl { get; set; } = string.Empty;
        public string ServerSchema { get; set; } = string.Empty;
        public string ServerHost { get; set; } = string.Empty;
        public string ServerPort { get; set; } = string.Empty;
        public string ServerPath { get; set; } = string.Empty;
        public string AbsoluteUri
        {
            get
            {
                return ServerSchema + "://" + ServerHost + ":" + ServerPort + "/" + ServerPath;
            }
        }
        /// <summary>
        /// A non-empty invoke value, unlike ELP_ProductionContract.
        /// </summary>
        public string X_VALVIVEX_INVOKE { get;  } = "__Vendor_ELP_Custom";
        public X509Certificate2 SslCertificate { get; set; }
        public string Authorization { get; set; }
        public string JwtAuthServer { get; set; }

        /// <summary>
        /// True only for ModulesEnum.ELP with server id 0.
        /// </summary>
        public bool IsMine(ModulesEnum sluzba, int serverId)
        {
            return sluzba == ModulesEnum.ELP && serverId == 0;
        }
        public IServerContract GetContract()
        {
            return this;
        }
        public void Dispose()
        {

        }
    }

    /// <summary>
    /// The ELP contract for server id 1. Like the other id 1 contracts, it sends an empty invoke
    /// value.
    /// </summary>
    [ComVisible(false)]
    public class ELP_ProductionContract : IServerContract, IDisposable
    {
        public string AisType { get; set; } = string.Empty;
        public string AisUrl { get; set; } = string.Empty;
        public string ServerSchema { get; set; } = string.Empty;
        public string ServerHost { get; set; } = string.Empty;
        public string ServerPort { get; set; } = string.Empty;
        public string ServerPath { get; set; } = string.Empty;
        public string AbsoluteUri
        {
            get
            {
                return ServerSchema + "://" + ServerHost + ":" + ServerPort + "/" + ServerPath;
            }
        }
        public string X_VALVIVEX_INVOKE { get; } = "";
        public X509Certificate2 SslCertificate { get; set; }
        public string Authorization { get; set; }
        public string JwtAuthServer { get; set; }

        /// <summary>
        /// True only for ELP with server id 1.
        /// </summary>
        public bool IsMine(ModulesEnum sluzba, int serverId)
        {
            return sluzba == ModulesEnum.ELP && serverId == 1;
        }
        public IServerContract GetContract()
        {
            return this;
        }
        public void Dispose()
        {

        }
    }

    //SZZ
    [ComVisible(false)]
    public class SZZ_CustomContract : IServerContract, IDisposable
    {
        /// <summary>
        /// The SZZ contract for server id 0, built the same way as the DU and ELP pairs.
        /// </summary>
        public string AisType { get; set; } = string.Empty;
        public string AisUrl { get; set; } = string.Empty;
        public string ServerSchema { get; set; } = string.Empty;
        public string ServerHost { get; set; } = string.Empty;
        public string ServerPort { get; set; } = string.Empty;
        public string ServerPath { get; set; } = string.Empty;
        public string AbsoluteUri
        {
            get
            {
                return ServerSchema + "://" + ServerHost + ":" + ServerPort + "/" + ServerPath;
            }
        }
        public string X_VALVIVEX_INVOKE { get; } = "__Vendor_SZZ_Custom";
        public X509Certificate2 SslCertificate { get; set; }
        public string Authorization { get; set; }
        public string JwtAuthServer { get; set; }

        /// <summary>
        /// True only for ModulesEnum.SZZ with server id 0.
        /// </summary>
        public bool IsMine(ModulesEnum sluzba, int serverId)
        {
            return sluzba == ModulesEnum.SZZ && serverId == 0;
        }
        public IServerContract GetContract()
        {
            return this;
        }
        public void Dispose()
        {

        }
    }

    /// <summary>
    /// The SZZ contract for server id 1, with an empty invoke value.
    /// </summary>
    [ComVisible(false)]
    public class SZZ_ProductionContract : IServerContract, IDisposable
    {
        public string AisType { get; set; } = string.Empty;
        public string AisUrl { get; set; } = string.Empty;
        public string ServerSchema { get; set; } = string.Empty;
        public string ServerHost { get; set; } = string.Empty;
        public string ServerPort { get; set; } = string.Empty;
        public string ServerPath { get; set; } = string.Empty;
        public string AbsoluteUri
        {
            get
            {
                return ServerSchema + "://" + ServerHost + ":" + ServerPort + "/" + ServerPath;
            }
        }
        public string X_VALVIVEX_INVOKE { get; } = "";
        public X509Certificate2 SslCertificate { get; set; }
        public string Authorization { get; set; }
        public string JwtAuthServer { get; set; }

        /// <summary>
        /// True only for SZZ with server id 1.
        /// </summary>
        public bool IsMine(ModulesEnum sluzba, int serverId)
        {
            return sluzba == ModulesEnum.SZZ && serverId == 1;
        }
        public IServerContract GetContract()
        {
            return this;
        }
        public void Dispose()
        {

        }
    }
}
