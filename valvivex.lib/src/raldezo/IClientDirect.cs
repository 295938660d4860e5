using System;
using System.Xml;

namespace raldezo
{
    /// <summary>
    /// Rozhraní pro základní inicializaci a další metody modulu raldezo.dll, při komunikaci s aplikačním serverem.
    /// Zprostředkovává funkce pro aplikace .NET COM a .NET.
    /// </summary>
    /// <example>
    /// <code>
    /// dim raldezo as raldezo.ClientDirect
    /// raldezo = new ClientDirect()
    /// raldezo.Init("localhost", "4444")
    /// </code>
    /// </example>
    public interface IClientDirect : IClient, IDisposable
    {
        /// <summary>
        /// Pomocí aisurl získá informace o AIS.
        ///  Output: ais-manifest, serverName, serverPort, aisDbId
        /// </summary>
        /// <param name="AisManifest"></param>
        /// <param name="ServerName"></param>
        /// <param name="ServerPort"></param>
        /// <param name="AisDbId"></param>
        /// <returns></returns>
        bool AisGetInfoByUrl(out XmlElement AisManifest, out string ServerName, out string ServerPort, out Guid AisDbId);
    }
}
