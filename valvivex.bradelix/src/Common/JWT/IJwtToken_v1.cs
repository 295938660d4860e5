/*
 * Extends IJwtToken with header and payload dictionaries, JSON output, a payload built from an
 * expiration in seconds, and token signing with a certificate given either by path and password or
 * as an object.
 */
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;

namespace valvivex.bradelix.Common.JWT
{
    public interface IJwtToken_v1 : IJwtToken
    {
        Dictionary<string, object> Header { get; }
        Dictionary<string, object> Payload { get; }
        string GenerateJwtJson();
        string GenerateJwtToken(string certPath, string certPass);
        string GenerateJwtToken(X509Certificate2 signCertificate);
        Dictionary<string, object> GetPayload(int expirationTimeInSec);
    }
}
