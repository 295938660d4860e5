/*
 * Resolves the client certificate for an SSL request at construction time, using the selection in
 * ServerSettings.SslClientCertificate and looking it up through CertStore. When no certificate is
 * selected, the constructor throws. When a selected certificate is not found, it throws for server
 * IDs 1 and -1 and otherwise keeps null. AppendSslCertificate returns whatever was found. Although
 * the class derives from X509Certificate, the certificate it returns is the separately held inner
 * one.
 */
using valvivex.isin.logger;
using System;
using System.Diagnostics;
using System.Net;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;


namespace valvivex.isin
{
    [ComVisible(false), Guid("74ECC20F-D6E0-4AB9-BD16-ABC4F30605AB")]
    public class SslCertificateFaktory : X509Certificate, IDisposable
    {
        /// <summary>
        /// Null when the lookup failed for a server other than 1 or -1; Senders then sends the
        /// request without a client certificate.
        /// </summary>
        private X509Certificate inner;

        public bool Disposing { get; private set; }
        internal static BooleanSwitch ssIntf = new BooleanSwitch(typeof(SslCertificateFaktory).Name.ToLowerInvariant(), $"Protokoluje rozhraní {typeof(SslCertificateFaktory)}", "1");
        public SslCertificateFaktory(IServerSettings serverSettings, WebRequest request)
        {
            Logger.Method(ssIntf);
            if (serverSettings.SslClientCertificate == null)
                throw new ApplicationException("Není vybrán certifikát pro navázání SSL spojení.");
            Logger.Info(ssIntf, "SSL certificate from store");

            CertStore CertStore = new CertStore();
            // CertStore searches its in-memory ExternalStore first and then the current user's
            // personal store, matching by hash or by issuer and serial.
            this.inner = CertStore.GetCertificateFromStore(serverSettings.SslClientCertificate);
            if (null == this.inner)
            {
                if (serverSettings.ServerID == 1 || serverSettings.ServerID == -1)
                {
                    // The message names the certificate by hash when one is set, otherwise by
                    // issuer and serial number, mirroring how it was searched.
                    string x = string.IsNullOrEmpty(serverSettings.SslClientCertificate.HashString) ?
                        $" / {serverSettings.SslClientCertificate.Issuer} / {serverSettings.SslClientCertificate.SerialNumber}" :
                        $", hash:  {serverSettings.SslClientCertificate.HashString}";

                    ApplicationException e = new ApplicationException("Nebyl nalezen SSL certifikát " + x + ".");
                    Logger.Exception(e, false);
                    throw e;
                }
            }
            Logger.Result(ssIntf);
        }
        public void Dispose()
        {
            if (Disposing) return;
            Disposing = true;
            // Only the reference is dropped; the inner certificate object is not disposed here.
            inner = null;
            base.Dispose();
            Logger.Result(ssIntf);
        }

        /// <summary>
        /// Vrátí certifikát pro navázání komunikace
        /// </summary>
        /// <returns></returns>
        public X509Certificate AppendSslCertificate()
        {
            return this.inner;
        }
    }
}
