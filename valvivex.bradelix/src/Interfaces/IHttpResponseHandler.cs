using valvivex.lib;
using System;
using System.Runtime.InteropServices;

namespace valvivex.bradelix.Interfaces
{
    /// <summary>
    /// Response z HttpWebResponse.
    /// Přiděluje response typově oddelené do properties
    /// </summary>
    [ComVisible(false)]
    public interface IHttpResponseHandler : IHttpResponseData, IDisposable
    {
        /// <summary>
        /// JSON and XML bodies are both parsed into the same typed properties.
        /// </summary>
        void ParseJson(string jsonAsString);
        void ParseXml(string xmlAsString);
        /// <summary>
        /// Takes over the state of another response data object.
        /// </summary>
        void FromResponseData(IHttpResponseData data);
        event EventHandler<ExceptionMessageEvent> OnExceptionHandler;
    }
}
