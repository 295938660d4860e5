/*
 * Describes one server endpoint through settable host, port, path, fixed path, schema and ID, two
 * Ais settings, an SSL certificate and an audit-log flag. The absolute URI, the invoke header
 * value, Authorization and JwtAuthServer can only be read. The contract is disposable and hidden
 * from COM.
 */
using System;
using valvivex.bradelix.Helpers;
using valvivex.bradelix.logger;
using System.Net;
using valvivex.bradelix.HttpSender;
using valvivex.lib;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;

namespace valvivex.bradelix.interfaces
{
    [ComVisible(false)]
    public interface IServerContract: IDisposable
    {
        string AisType { get; set; }
        string AisUrl { get; set; }
        string ServerHost { get; set; }
        string ServerPort { get; set; }
        string ServerPath { get; set; }
        string FixPath { get; set; }
        string ServerSchema { get; set; }
        int ServerId { get; set; }
        string AbsoluteUri { get; }
        /// <summary>
        /// Value for the X-VALVIVEX-INVOKE header.
        /// </summary>
        string X_VALVIVEX_INVOKE { get; }
        X509Certificate2 SslCertificate { get; set; }
        string Authorization { get; }
        string JwtAuthServer { get; }
        bool AuditLogRequired { get; set; }
    }
}
