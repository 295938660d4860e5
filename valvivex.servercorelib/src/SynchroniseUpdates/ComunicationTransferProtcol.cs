using System.Xml.Serialization;
using System.Security.Cryptography.X509Certificates;
using valvivex.lib;
using valvivex.servercorelib;
using System.Security.Cryptography;

namespace SynchroniseUpdates
{
    /// <summary>
    /// Varianty protokolu pro stahovani aktualizaci
    /// </summary>
    public enum ComunicationTransferProtcol
    {
        /// <summary>
        /// protokol HTTP
        /// </summary>
        http = 0,

        /// <summary>
        /// protokol HTTPS
        /// </summary>
        https = 1
    };
}
