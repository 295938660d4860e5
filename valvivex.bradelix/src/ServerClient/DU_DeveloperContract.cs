/*
 * Defines the developer-side server contracts for DU, ELP, SZZ and TERMIX. IsMine matches each one
 * only for its module with server id -1, alongside the id 0 and id 1 contracts of
 * DU_CustomContract.cs. These classes differ from those in two ways: Authorization starts as an
 * empty string instead of null, and each carries its own fixed X_VALVIVEX_INVOKE value.
 * AbsoluteUri is rebuilt from the parts on every read, GetContract returns the instance itself and
 * Dispose is empty.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using valvivex.bradelix.interfaces;

namespace valvivex.bradelix.ServerClient
{
    /// <summary>
    /// The DU contract for server id -1.
    /// </summary>
    [ComVisible(false)]
    public class DU_DeveloperContract : IServerContract, IDisposable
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
        public string X_VALVIVEX_INVOKE { get;  } = "__Vendor_DU_Dev";
        /// <summary>
        /// Defaults to an empty string, so readers get empty text rather than null when nothing was
        /// assigned.
        /// </summary>
        public string Authorization { get; set; } = string.Empty;
        public X509Certificate2 SslCertificate { get; set; }
        public string JwtAuthServer { get; set; }

        /// <summary>
        /// Accepts only DU with id -1. DU ids 0 and 1 are answered by DU_CustomContract and
        /// DU_ProductionContract.
        /// </summary>
        public bool IsMine(ModulesEnum sluzba, int serverId)
        {
            return sluzba == ModulesEnum.DU && serverId == -1;
        }
        /// <summary>
        /// Returns this instance itself, not a copy.
        /// </summary>
        public IServerContract GetContract()
        {
            return this;
        }
        public void Dispose()
        {

        }
    }
    /// <summary>
    /// The ELP contract for server id -1.
    /// </summary>
    [ComVisible(false)]
    public class ELP_DeveloperContract : IServerContract, IDisposable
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
        public string X_VALVIVEX_INVOKE { get; } = "__Vendor_ELP_Dev";
        public string Authorization { get; set; } = string.Empty;
        public X509Certificate2 SslCertificate { get; set; }
        public string JwtAuthServer { get; set; }

        /// <summary>
        /// True only for ModulesEnum.ELP with server id -1.
        /// </summary>
        public bool IsMine(ModulesEnum sluzba, int serverId)
        {
            return sluzba == ModulesEnum.ELP && serverId == -1;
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
    /// The SZZ contract for server id -1.
    /// </summary>
    [ComVisible(false)]
    public class SZZ_DeveloperContract : IServerContract, IDisposable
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
        public string X_VALVIVEX_INVOKE { get; } = "__Vendor_SZZ_Dev";
        public string Authorization { get; set; } = string.Empty;
        public X509Certificate2 SslCertificate { get; set; }
        public string JwtAuthServer { get; set; }

        /// <summary>
        /// True only for ModulesEnum.SZZ with server id -1.
        /// </summary>
        public bool IsMine(ModulesEnum sluzba, int serverId)
        {
            return sluzba == ModulesEnum.SZZ && serverId == -1;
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
    /// The TERMIX contract for server id -1, built the same way as the other developer contracts.
    /// </summary>
    [ComVisible(false)]
    public class TERMIX_DeveloperContract : IServerContract, IDisposable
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
        public string X_VALVIVEX_INVOKE { get; } = "__Vendor_TERMIX_Dev";
        public string Authorization { get; set; } = string.Empty;
        public X509Certificate2 SslCertificate { get; set; }
        public string JwtAuthServer { get; set; }

        /// <summary>
        /// True only for ModulesEnum.TERMIX with server id -1. Any other module or id returns
        /// false.
        /// </summary>
        public bool IsMine(ModulesEnum sluzba, int serverId)
        {
            return sluzba == ModulesEnum.TERMIX && serverId == -1;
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
