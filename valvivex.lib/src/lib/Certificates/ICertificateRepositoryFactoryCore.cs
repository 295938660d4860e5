using valvivex.lib.cgmserver;

namespace valvivex.lib.Certificates
{
    /// <summary>
    /// The server repository calls the server with it, so it carries what a server call needs.
    /// </summary>
    public interface ICertificateRepositoryFactoryCore : ICgmserverInvokerCore
    {
    }
}
