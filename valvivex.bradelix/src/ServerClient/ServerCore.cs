using System.Runtime.InteropServices;
using valvivex.lib.cgmserver;

namespace valvivex.bradelix.ServerClient
{
    /// <summary>
    /// Prepares the host's server core service for one call of the vendor server: content type and
    /// HTTP method of the request.
    /// </summary>
    [ComVisible(false)]
    internal static class ServerCore
    {
        public static ICgmserverInvokerCore Create(IServerCoreService coreService, string contentType, string httpMethod)
        {
            coreService.ContentType = contentType;
            coreService.HttpMethod = httpMethod;
            return coreService;
        }
    }
}
