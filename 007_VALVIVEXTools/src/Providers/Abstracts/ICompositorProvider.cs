using VALVIVEX.Tools.Log.EventReporting.Abstracts;

namespace VALVIVEX.Tools.Providers.Abstracts
{
    /// <summary>
    /// Contract for resolving a compositor by composition type.
    /// </summary>
    public interface ICompositorProvider: IProvider
    {
        TCompositor GetCompositor<TCompositor>(CompositionType compositionType) where TCompositor:ICompositor;
    }
}
