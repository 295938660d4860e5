namespace VALVIVEX.Tools.Providers.Abstracts
{
    /// <summary>
    /// Common base of the providers that resolve a worker by its type.
    /// </summary>
    public interface IProvider
    {
    }
}
