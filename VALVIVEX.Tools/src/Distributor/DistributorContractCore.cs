/*
 * A plain settings object implementing IDistributorContract that holds the request format (method,
 * content type, accept header, timeout, headers) and caller identity fields, each with a default.
 * It also holds the connection parts (scheme, host, port, module), which
 * DistributorDownloadService joins into the base URL of every download.
 */
namespace VALVIVEX.Tools.Distributor
{
    using VALVIVEX.Tools.Helpers;
    using valvivex.lib;
    using valvivex.lib.cgmserver;
    using valvivex.lib.Distributor;
    using valvivex.lib.service;
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public class DistributorContractCore : IDistributorContract
    {
        public string AisAuthUserId { get; set; } = "";
        public Guid AisDbId { get; set; } = Guid.Empty;
        public string ClientId { get; set; } = "";
        public string ClientVer { get; set; } = "";
        /// <summary>
        /// Evaluated once per instance, so the default is the local machine name with diacritics
        /// stripped by StringHelpers.WithoutDiacritics.
        /// </summary>
        public string CompName { get; set; } = StringHelpers.WithoutDiacritics(Environment.MachineName);
        public string G2ExtendedInfo { get; set; } = "";

        private string bodyResponse;

        public string ServerScheme { get; set; } = "https";

        public string ServerName { get; set; } = "127.0.0.1";

        public string ServerPort { get; set; } = "12343";

        public string ValvivexServerUrl { get; set; } = "";

        public string HttpMethod { get; set; } = "POST";

        public string ContentType { get; set; } = "application/json; charset=utf-8";

        /// <summary>
        /// Backing store for Headers; the public setter replaces the whole dictionary rather than
        /// merging into it.
        /// </summary>
        private IDictionary<string, string> _headers { get; set; } = new Dictionary<string, string>();

        public string ResponseAccept { get; set; } = "application/json";

        public int Timeout { get; set; } = 30000;
        public DistributorContractCore()
        {
        }

        /// <summary>
        /// Nothing to release: the class holds only strings, numbers and a dictionary.
        /// </summary>
        public void Dispose()
        {
            // is no dispose data
        }

        public int AisUserId { get; set; }
        public string AisType { get; set; }
        public string AisUrl { get; set; }
        public IDictionary<string, string> Headers { get => _headers;
            set => _headers = value; }
        /// <summary>
        /// Only stores and returns the bodyResponse field; nothing in this class fills it.
        /// </summary>
        public string WebExceptionResponseBody { get => bodyResponse; set => bodyResponse = value; }
        public string BaseAuthorization { get; set; }
        public string Modul { get; set; }
    }
}
