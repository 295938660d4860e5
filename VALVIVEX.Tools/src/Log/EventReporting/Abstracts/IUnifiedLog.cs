using VALVIVEX.Tools.Log.EventReporting.Model;
using VALVIVEX.Tools.Repositories.FileSystem.Abstract;
using System;

namespace VALVIVEX.Tools.Log.EventReporting.Abstracts
{
    /// <summary>
    /// Kajroj zprava do ktorej sa zmapuje <see cref="IPersistedSource"/>
    /// </summary>
    public interface IUnifiedLog
    {
        /// <summary>
        /// Čas generovania udalosti (2021-02-16 07:18:35.6512670 +01:00)
        /// </summary>
        DateTimeOffset DateTimeOffset { get; }

        /// <summary>
        /// Mime typ, typovanie
        /// </summary>
        MimeType MimeType { get; }

        /// <summary>
        /// Skladaný kľúč pre odoslanie
        /// </summary>
        KeyForSending KeyForSending { get; }

        /// <summary>
        /// Informacie o odosielanom súbore
        /// "Examined": {
        ///     "Context": "Undefined",
        ///     "UserId": "admin",
        ///     "ProductName": "Test_Product",
        ///     "SerialNo": "7777",
        ///     "MachineId": "a07d92678536d293df67fa4b3dc18a9867a40e204fd557b898699b1e3d7655f0f380875ddbe691a5540487b65bbd4b18e0b5ea5c36496b43f3b0ab30991a2234",
        ///     "Reason": "Event",
        ///     "Timestamp": "2021-02-16T06:18:35.6512670Z",
        ///     "TimestampOffset": 60
        /// },
        /// </summary>
        Examined Examined { get; }
    }
}
