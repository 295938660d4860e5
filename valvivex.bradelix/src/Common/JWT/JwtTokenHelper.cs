using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using Newtonsoft.Json.Linq;
using valvivex.bradelix.Interfaces;

namespace valvivex.bradelix.Common.JWT
{
    /// <summary>
    /// Gets the access token for the direct connection: a client-assertion JWT signed with the
    /// certificate is posted to the module's token endpoint (JwtAuthServer of the server contract),
    /// over the same mutual TLS; the token is kept until shortly before it expires.
    /// </summary>
    internal static class JwtTokenHelper
    {
        private static readonly ConcurrentDictionary<string, KeyValuePair<string, DateTime>> _tokens = new ConcurrentDictionary<string, KeyValuePair<string, DateTime>>();

        public static string GetJWTToken(X509Certificate2 certificate, IContractConfig config, int expirationTimeInSec)
        {
            if (certificate == null)
                throw new InvalidOperationException("Pro přímé připojení k registrům není vybrán certifikát.");
            string authServer = config?.ServerContract?.JwtAuthServer;
            if (string.IsNullOrEmpty(authServer))
                throw new InvalidOperationException("Není nastaven server pro vydání přístupového tokenu.");

            string key = authServer + "|" + certificate.Thumbprint;
            if (_tokens.TryGetValue(key, out var cached) && cached.Value > DateTime.UtcNow)
                return cached.Key;

            var jwt = new JwtToken(authServer, string.IsNullOrEmpty(config.ICO) ? certificate.Thumbprint : config.ICO);
            jwt.GetPayload(expirationTimeInSec);
            string assertion = jwt.GenerateJwtToken(certificate);

            var request = (HttpWebRequest)WebRequest.Create(authServer);
            request.Method = "POST";
            request.ContentType = "application/x-www-form-urlencoded";
            request.ClientCertificates.Add(certificate);
            byte[] body = Encoding.ASCII.GetBytes("grant_type=client_credentials"
                + "&client_assertion_type=" + Uri.EscapeDataString("urn:ietf:params:oauth:client-assertion-type:jwt-bearer")
                + "&client_assertion=" + Uri.EscapeDataString(assertion));
            using (var stream = request.GetRequestStream())
                stream.Write(body, 0, body.Length);

            using (var response = (HttpWebResponse)request.GetResponse())
            using (var reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                JObject answer = JObject.Parse(reader.ReadToEnd());
                string token = (string)answer["access_token"];
                if (string.IsNullOrEmpty(token))
                    throw new InvalidOperationException("Server nevydal přístupový token.");
                int expiresIn = (int?)answer["expires_in"] ?? expirationTimeInSec;
                _tokens[key] = new KeyValuePair<string, DateTime>(token, DateTime.UtcNow.AddSeconds(Math.Max(0, expiresIn - 30)));
                return token;
            }
        }
    }
}
