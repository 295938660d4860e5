using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;

namespace valvivex.bradelix.Interfaces
{
    /// <summary>
    /// Describes one server: the parts of its address, its request headers, its certificate and its
    /// audit setting.
    /// </summary>
    [ComVisible(false)]
    public interface IServerContract : IDisposable
    {
        /// <summary>
        /// Typ připojeného systému.
        /// </summary>
        string AisType { get; set; }

        /// <summary>
        /// Název systému.
        /// </summary>
        string AisUrl { get; set; }

        /// <summary>
        /// Server.
        /// </summary>
        string ServerHost { get; set; }

        /// <summary>
        /// Port.
        /// </summary>
        string ServerPort { get; set; }
        /// <summary>
        /// Cesta.
        /// </summary>
        string ServerPath { get; set; }
        /// <summary>
        /// Přídavná cesta (pokud není prázdná začíná znakem "/"). Z exe.config valvivex-client-end-point/ais-contract/ap:fixpath
        /// </summary>
        string FixPath { get; set; }
        /// <summary>
        /// Schema.
        /// </summary>
        string ServerSchema { get; set; }
        /// <summary>
        /// Unikátní id serveru. id v VALVIVEX.Nodes
        /// </summary>
        int ServerId { get; set; }
        /// <summary>
        /// Špecifické systémové ID
        /// </summary>
        int InternalServerId { get; set; }
        /// <summary>
        /// Read-only, unlike the separate address parts above it.
        /// </summary>
        string AbsoluteUri { get; }
        /// <summary>
        /// Hlavička X_VALVIVEX_INVOKE
        /// </summary>
        string X_VALVIVEX_INVOKE { get; }

        /// <summary>
        /// Both readable and writable, so the certificate can be replaced on an existing contract.
        /// </summary>
        X509Certificate2 SslCertificate { get; set; }

        /// <summary>
        /// Hlavička Authorization
        /// </summary>
        string Authorization { get; }

        string JwtAuthServer { get; }
        /// <summary>
        /// Settable per contract, so audit logging can differ from one server to another.
        /// </summary>
        bool AuditLogRequired { get; set; }
    }
}
