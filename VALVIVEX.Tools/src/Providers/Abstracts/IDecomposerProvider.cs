using VALVIVEX.Tools.Log.EventReporting.Abstracts;

namespace VALVIVEX.Tools.Providers.Abstracts
{
    /// <summary>
    /// Contract for resolving a decomposer by composition type.
    /// Uses the same CompositionType as the compositor provider.
    /// </summary>
    public interface IDecomposerProvider:IProvider
    {
        TDecomposer GetDecomposer<TDecomposer>(CompositionType compositionType) where TDecomposer : IDecomposer;
    }
}
