using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using Newtonsoft.Json;

namespace valvivex.bradelix.Common.JWT
{
    /// <summary>
    /// Client-assertion JWT (RS256) signed with the practice's certificate; the certificate travels
    /// in the x5c header so that the token endpoint can check the signature.
    /// </summary>
    public class JwtToken : IJwtToken_v1
    {
        private readonly string _audience;
        private readonly string _clientId;

        public JwtToken(string audience, string clientId)
        {
            _audience = audience;
            _clientId = clientId;
        }

        public Dictionary<string, object> Header { get; } = new Dictionary<string, object> { { "alg", "RS256" }, { "typ", "JWT" } };

        public Dictionary<string, object> Payload { get; private set; } = new Dictionary<string, object>();

        public Dictionary<string, object> GetPayload(int expirationTimeInSec)
        {
            long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            Payload = new Dictionary<string, object>
            {
                { "iss", _clientId },
                { "sub", _clientId },
                { "aud", _audience },
                { "jti", Guid.NewGuid().ToString() },
                { "iat", now },
                { "nbf", now },
                { "exp", now + expirationTimeInSec },
            };
            return Payload;
        }

        public string GenerateJwtJson()
        {
            return JsonConvert.SerializeObject(new { header = Header, payload = Payload });
        }

        public string GenerateJwtToken(string certPath, string certPass)
        {
            return GenerateJwtToken(new X509Certificate2(certPath, certPass, X509KeyStorageFlags.Exportable));
        }

        public string GenerateJwtToken(X509Certificate2 signCertificate)
        {
            using (RSA rsa = signCertificate.GetRSAPrivateKey())
            {
                if (rsa == null)
                    throw new CryptographicException($"Certifikát '{signCertificate.Subject}' nemá privátní klíč pro podpis tokenu.");

                Header["x5t"] = Base64Url(signCertificate.GetCertHash());
                Header["x5c"] = new[] { Convert.ToBase64String(signCertificate.RawData) };
                string unsigned = Base64Url(Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(Header))) + "."
                    + Base64Url(Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(Payload)));
                byte[] signature = rsa.SignData(Encoding.ASCII.GetBytes(unsigned), HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
                return unsigned + "." + Base64Url(signature);
            }
        }

        private static string Base64Url(byte[] data)
        {
            return Convert.ToBase64String(data).TrimEnd('=').Replace('+', '-').Replace('/', '_');
        }
    }
}
