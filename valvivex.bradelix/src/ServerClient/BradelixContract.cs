/*
 * Base server contract holding the address parts, certificate, module and server id of one remote
 * server. It is both the IServerClient that ServerManager probes and the IServerContract it
 * returns: GetContract stores the configuration and returns the same instance. Subclasses override
 * the address parts, module and id.
 */
using valvivex.bradelix.certificate;
using valvivex.bradelix.Helpers;
using valvivex.bradelix.interfaces;
using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;

namespace valvivex.bradelix.ServerClient
{
    [ComVisible(false)]
    public class BradelixContract : IServerContract, IDisposable, IServerClient
    {
        #region Server Properties

        public string AisType { get; set; }
        public string AisUrl { get; set; }
        public virtual string ServerSchema { get; set; }
        public virtual string ServerHost { get; set; }
        public virtual string ServerPort { get; set; }
        public virtual string ServerPath { get; set; }
        public virtual string FixPath { get; set; }
        public virtual int InternalServerId { get; set; }
        public virtual string AbsoluteUri { get => $"{ServerSchema}://{ServerHost}:{ServerPort}/{ServerPath}"; }
        public virtual string X_VALVIVEX_INVOKE { get; }

        private X509Certificate2 _sslCertificate;
        public virtual X509Certificate2 SslCertificate
        {
            get
            {
                // Looked up in the certificate store on first read and then cached. Config must
                // already be set, and a lookup is tried only with a hash or with both issuer and
                // serial number. A null result is not cached, so the store is searched again on
                // the next read.
                if (_sslCertificate == null && Config.SslCertificate != null)
                {
                    if (Helper.IsNotNullOrEmpty(Config.SslCertificate.Hash)
                        || (Helper.IsNotNullOrEmpty(Config.SslCertificate.Issuer) && Helper.IsNotNullOrEmpty(Config.SslCertificate.SerialNumber)))
                    {
                        var ci = new CertificateInfo() { HashString = Config.SslCertificate.Hash, Issuer = Config.SslCertificate.Issuer, SerialNumber = Config.SslCertificate.SerialNumber };
                        var store = new CertStore();
                        _sslCertificate = store.GetCertificateFromStore(ci);
                    }
                }
                return _sslCertificate;
            }
            set
            {
                _sslCertificate = value;
            }
        }

        public virtual string Authorization { get; set; }

        public virtual string JwtAuthServer { get; set; }

        public virtual IContractConfig Config { get; protected set; }

        public virtual int ServerId { get; set; }

        public virtual ModulesEnum Module { get; protected set; }
        public virtual bool AuditLogRequired { get; set; }

        #endregion

        #region IServerContract


        public void Dispose()
        {
            Config = null;
            SslCertificate = null;
        }

        public virtual bool IsMine(ModulesEnum sluzba, int serverId)
        {
            // Both the module and the server id must match.
            return sluzba == this.Module && serverId == this.ServerId;
        }

        public virtual IServerContract GetContract(IContractConfig config)
        {
            Config = config;

            // The base version takes host and port from ComStarterCore, replacing the current
            // values, and returns this instance rather than a new contract.
            ServerPort = ComStarterCore.ValvivexServerPort;
            ServerHost = ComStarterCore.ValvivexServerName;
            return this;
        }

        #endregion
    }
}
