namespace valvivex.lib.cgmserver
{
    /// <summary>
    /// What every call to the server carries: the server address and the login of the client.
    /// </summary>
    public interface ICgmserverInvokerCore : service.ILoginInfo, service.ILoginInfoGlobal, IGlobalApplicationConfiguration
    {
    }
}
