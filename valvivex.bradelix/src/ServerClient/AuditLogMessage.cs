/*
 * Holds one audited server exchange and turns it into JSON. The constructor records the server,
 * the user and the target URI. The write-only Data property is set first with the request body
 * and, once ResultCode is assigned, with the response body. Newtonsoft.Json then writes both
 * bodies in Base64. The order of calls matters: ResultCode decides which body Data fills, and the
 * request write also stamps the UTC timestamp.
 */
using Newtonsoft.Json;
using System;
using System.Runtime.InteropServices;
using valvivex.bradelix.Helpers;
using valvivex.bradelix.logger;

namespace valvivex.bradelix.ServerClient
{
    [System.Runtime.InteropServices.ComVisible(false)]
    class AuditLogMessage : IDisposable
    {
        [JsonProperty("timestamp", NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? Timestamp { get; private set; }
        [JsonProperty("serverId", NullValueHandling = NullValueHandling.Ignore)]
        public int ServerId { get; private set; } = 1;
        [JsonProperty("module", NullValueHandling = NullValueHandling.Ignore)]
        public Uri Uri { get; set; }
        [JsonProperty("userId", NullValueHandling = NullValueHandling.Ignore)]
        public int UserId { get; set; }
        [JsonProperty("collectionId", Required = Required.Always)]
        public string CollerationId { get; private set; } = Guid.NewGuid().ToString();

        [JsonProperty("traceId", NullValueHandling = NullValueHandling.Ignore)]
        public string Traceparent { get; set; }

        string _request;
        string _response;

        [JsonIgnore]
        public string Data
        {
            set
            {
                // While ResultCode is null the value counts as the request and the timestamp is
                // captured; afterwards every write replaces the response. Only the exact
                // Environment.NewLine sequence is removed, so on Windows "a\r\nb" becomes "ab" but
                // a lone "\n" stays.
                if (ResultCode == null)
                {
                    Timestamp = DateTime.UtcNow;
                    _request = value?.Replace(Environment.NewLine, "");
                }
                else
                {
                    _response = value?.Replace(Environment.NewLine, "");
                }
            }
        }
        [JsonProperty("request", NullValueHandling = NullValueHandling.Ignore)]
        public string RequestAsBase64
        {
            get { return _request.ToBase64(); }
        }
        [JsonIgnore]
        public string Request
        {
            get { return _request; }
        }
        [JsonIgnore]
        public string Response
        {
            get { return _response; }
        }
        [JsonProperty("response", NullValueHandling = NullValueHandling.Ignore)]

        public string ResponseAsBase64
        {
            get { return _response?.ToBase64(); }
        }
        [JsonProperty("status", NullValueHandling = NullValueHandling.Ignore)]

        public int? ResultCode { get; set; }
        public AuditLogMessage(string url, int serverId)
            : this(url, serverId, 0)
        {
        }
        public AuditLogMessage(string url, int serverId, int? userId)
        {
            try
            {
                ServerId = serverId;
                UserId = userId ?? 0;
                // A relative or malformed URL throws here and the catch leaves Uri null, while
                // ServerId and UserId, set just before, keep their values.
                Uri = url.IsNotNullOrEmpty() ? new Uri(url) : null;
            }
            catch
            {
                Uri = null;
            }
        }

        #region Implementation of IDisposable
        public void Dispose()
        {
            Uri = null;
        }
        #endregion
    }
}
