/*
 * Adds the AIS type and URL to the server-side login view.
 */
namespace valvivex.lib.service
{
    public interface ILoginInfoServerSide2 : ILoginInfoServerSide
    {
        string AisType { get; }
        string AisUrl { get; }
    }
}
