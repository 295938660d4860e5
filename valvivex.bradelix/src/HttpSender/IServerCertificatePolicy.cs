/*
 * COM-visible contract with a fixed GUID for server certificate handling: a bypass switch, a way
 * to add trusted thumbprints, and the last server certificate received.
 */
using System;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Runtime.InteropServices;

namespace valvivex.bradelix.HttpSender
{
    [ComVisible(true)]
    [Guid("95BE9365-E24A-4543-8A0F-69BEA165AA96")]
    interface IServerCertificatePolicy
    {
        bool BypassCertificateValidation { get; set; }
        void AddTrustedCertThumbprint(string thumbprint);
        X509Certificate LastServerCertificate { get; }
    }
}
