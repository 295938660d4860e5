using System;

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
    /// raldezo.Init("localhost","4444")
    /// </code>
    /// </example>
    public interface IClient : IDisposable
    {

        /// <summary>
        /// Init takes the server name and port as strings.
        /// </summary>
        void Init(string serverName, string serverPort);
        /// <summary>
        /// InitAis sets the AIS type and url.
        /// </summary>
        void InitAis(string aisType, string aisUrl);
    }
}
