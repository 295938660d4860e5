using VALVIVEX.Tools.Helpers;
using valvivex.lib.service;
using System;
using System.Collections.Generic;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using System.Threading;

namespace VALVIVEX.Tools.ADEL
{
    internal abstract class WebRequestCore : IWebRequestCore, IDisposable
    {     
        #region Properties

        public string ServerName { get; set; }
        public string ServerPort { get; set; }
        public ILoginInfo G2 { get; set; } = new LoginInfo();
        public HttpMethod Method { get; set; }
        public string BaseUrl { get; set; }
        public string RestUrl { get; set; }
        public byte[] Data { get; set; }
        /// <summary>
        /// Every read creates a new CancellationTokenSource, so two reads never return the same
        /// source.
        /// </summary>
        public CancellationTokenSource CancellationTokenSource { get => new CancellationTokenSource(); }
        public IAuthorization Authorization { get; set; } = new AutetificationWrapper();
        public string AisType { get; set; }
        public string AisUrl { get; set; }
        public string Accept { get; set; } = "*/*";
        public string ContentType { get; set; } = "*/*";
        public IDictionary<string, string> Headers { get; set; } = new Dictionary<string, string>();
        public int Timeout { get; set; } = 15000;
        public TransferProtokol Protokol  { get; set; } = TransferProtokol.HTTPS;

        #endregion

        public void Dispose()
        {
            G2 = null;
            Authorization = null;
            Headers.Clear();
            Headers = null;
            Data = null;
            CancellationTokenSource.Dispose();
        }

        /// <summary>
        /// Its signature matches RemoteCertificateValidationCallback, so an override can serve as
        /// that callback; returning true accepts the server certificate.
        /// </summary>
        public abstract bool ValidateServerCertificate(
          object sender,
          X509Certificate certificate,
          X509Chain chain,
          SslPolicyErrors sslPolicyErrors);
    }
}
