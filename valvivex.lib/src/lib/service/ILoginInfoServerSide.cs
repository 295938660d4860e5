/*
 * Server view of login info, adding connection id and SOAPAction.
 */
namespace valvivex.lib.service
{
    public interface ILoginInfoServerSide : ILoginInfo
    {        
        string ClientVer { get; }
        string ConnectionId { get; }
        string SOAPAction { get; }
    }
}
