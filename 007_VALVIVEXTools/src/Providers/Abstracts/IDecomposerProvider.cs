using VALVIVEX.Tools.Log.EventReporting.Abstracts;

namespace VALVIVEX.Tools.Providers.Abstracts
{
    /// <summary>
    /// Contract for resolving a decomposer by composition type.
    /// </summary>
    public interface IDecomposerProvider:IProvider
    {
        TDecomposer GetDecomposer<TDecomposer>(CompositionType compositionType) where TDecomposer : IDecomposer;
    }
}
