using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using valvivex.lib.cgmserver;

namespace BradelixExample
{
    /// <summary>
    /// The host's server core service (the practice software hands its own to the library): where
    /// the vendor server runs and who is signed in. The library fills the request parts and reads
    /// AbsoluteUri.
    /// </summary>
    public class HostServerCore : IServerCoreService
    {
        public string ServerName { get; set; } = "127.0.0.1";
        public string ServerPort { get; set; } = "12343";
        public string ServerSchema { get; set; } = "http";
        public string ServerPath { get; set; } = "";
        public string AbsoluteUri => $"{ServerSchema}://{ServerName}:{ServerPort}/{ServerPath?.TrimStart('/')}";
        public string AisAuthUserId { get; set; } = "lekar1";
        public Guid AisDbId { get; set; } = Guid.Parse("6f1d2c3b-4a59-4e61-8d7c-0a1b2c3d4e5f");
        public int AisUserId { get; set; } = 1;
        public string ClientId { get; set; } = "example-client";
        public string CompName => Environment.MachineName;
        public string G2ExtendedInfo { get; set; } = "";
        public string ClientVer { get; set; } = "1.0";
        public string BaseAuthorization { get; set; }
        public string HttpMethod { get; set; } = "POST";
        public string AisType { get; set; } = "EXAMPLE";
        public string AisUrl { get; set; } = "http://127.0.0.1/ais";
        public int Timeout { get; set; } = 30000;
        public IDictionary<string, string> Headers { get; set; } = new Dictionary<string, string>();
        public string ContentType { get; set; } = "application/json";
        public string ResponseAccept { get; set; } = "application/json";
        public string WebExceptionResponseBody { get; set; }
        public X509Certificate2 SslCertificate { get; set; }
        public X509Certificate2 SignCertificate { get; set; }
        public CancellationTokenSource CancellationTokenSource { get; set; }
    }
}
