namespace valvivex.lib.Common
{
    /// <summary>
    /// The base of the core service interfaces that the host hands to the libraries.
    /// </summary>
    public interface ICoreServiceCommon
    {
    }
}
