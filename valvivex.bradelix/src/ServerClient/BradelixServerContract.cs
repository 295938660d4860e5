/*
 * Describes one server endpoint a module talks to: its address parts, authorization values, the
 * module and server id it serves, and an optional client certificate located through the
 * contract's Config. IsMine tells whether the contract matches a module and server id, and
 * GetContract derives a copy bound to a given configuration. The certificate is looked up lazily
 * on first read and then cached.
 */
using System;
using System.Collections.Concurrent;
using System.Net.Http;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using valvivex.bradelix.certificate;
using valvivex.bradelix.Helpers;
using valvivex.bradelix.Interfaces;
using valvivex.lib;
using Newtonsoft.Json;

namespace valvivex.bradelix.ServerClient
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class BradelixServerContract: IServerContract, IDisposable, IServerClient
    {
        public string AisType { get; set; }
        public string AisUrl { get; set; }

        public virtual string ServerSchema { get; set; }
        public virtual string ServerHost { get; set; }
        public virtual string ServerPort { get; set; }
        public virtual string ServerPath { get; set; }
        public virtual string FixPath { get; set; }
        public virtual int InternalServerId { get; set; }
        public virtual string AbsoluteUri {
            get
            {
                return ServerSchema + "://" + ServerHost + ":" + ServerPort + "/" + ServerPath;
            } 
        }
        public virtual string X_VALVIVEX_INVOKE { get; }
        private X509Certificate2 _sslCertificate = null;
        public virtual X509Certificate2 SslCertificate
        {
            get
            {
                // The lookup runs only while nothing is cached and a certificate section exists; a
                // null result from the store leaves the field null, so the next read tries again.
                if (_sslCertificate == null && Config != null && Config.SslCertificate != null)
                {
                    // && binds tighter than ||, so a hash alone is enough; otherwise issuer and
                    // serial number must both be non-empty.
                    if (Config.SslCertificate.Hash.IsNotNullOrEmpty() ||
                        Config.SslCertificate.Issuer.IsNotNullOrEmpty() &&
                        Config.SslCertificate.SerialNumber.IsNotNullOrEmpty())
                    {
                        var record = new CertificateInfo
                        {
                            HashString = Config.SslCertificate.Hash,
                            Issuer = Config.SslCertificate.Issuer,
                            SerialNumber = Config.SslCertificate.SerialNumber
                        };
                        var store = new CertStore();
                        _sslCertificate = store.GetCertificateFromStore(record);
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

        public void Dispose()
        {
            Config = null;
            SslCertificate = null;
        }

        public virtual bool IsMine(ModulesEnum sluzba, int serverId)
        {
            return sluzba == Module && serverId == ServerId;
        }

        public virtual IServerContract GetContract(IContractConfig config)
        {
            // MemberwiseClone makes a shallow copy, so the clone shares reference-typed values and
            // starts with any certificate this instance already cached; it looks one up from the
            // new Config only while that cache is null.
            var result = (BradelixServerContract)this.MemberwiseClone();
            result.Config = config;
            return result;
        }
    }
}
