/*
 * Holds the settings that XmlSerializer reads from a <config> root, each property bound to a
 * lowercase element. Elements that are absent keep the initializer defaults, so ServerID stays 1
 * and Timeout stays 30000. ServerContract is not part of the XML and must be assigned afterwards.
 */
using valvivex.bradelix.Interfaces;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace valvivex.bradelix
{
    [System.Serializable]
    [ComVisible(false)]
    [XmlRoot(ElementName = "config")]
    public class ContractConfigServer : IContractConfig
    {
        [XmlElement(ElementName = "ucelzadosti")]
        public string UcelZadosti { get; set; }

        [XmlElement(ElementName = "ico")]
        public string ICO { get; set; }

        [XmlElement(ElementName = "serverid")]
        public int ServerID { get; set; } = 1;

        [XmlElement(ElementName = "timeout")]
        public int Timeout { get; set; } = 30000;

        [XmlElement(ElementName = "jwtauthserver")]
        public string JwtAuthServer { get; set; } = "https://auth-server.example/connect/token";

        /// <summary>
        /// Reads ServerContract, so it needs ServerContract set first and is true only for an
        /// InternalServerId of 3 or -3.
        /// </summary>
        [XmlIgnore]
        public bool IsValvivexServer => ServerContract.InternalServerId == 3 || ServerContract.InternalServerId == -3;

        [XmlElement(ElementName = "sslcertifikat")]
        public ContractSslCertificate SslCertificate { get; set; }

        [XmlElement(ElementName = "waitform")]
        public ContractConfigWaitForm WaitForm { get; set; }

        [XmlIgnore]
        public bool Disposing { get; set; }

        [XmlIgnore]
        public IServerContract ServerContract { get; set; }

        [XmlElement(ElementName = "aisversion")]
        public string AisVersion { get; }

        public void Dispose()
        {
            if (Disposing)
                return;
            Disposing = true;

            // Both child objects are optional in the XML, hence the null checks.
            SslCertificate?.Dispose();
            WaitForm?.Dispose();
        }
    }
}
