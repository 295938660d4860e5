using VALVIVEX.Tools.Log.EventReporting.Abstracts;

namespace VALVIVEX.Tools.Providers.Abstracts
{
    /// <summary>
    /// One selector value is shared by the compositor and decomposer providers.
    /// </summary>
    public enum CompositionType
    {
        Undefined = 0,
        Default = 1,
        KeyNameFormat = 2,
        CachedFileName = 3,
        JsonFormat = 4
    }

    /// <summary>
    /// Contract for resolving a compositor by composition type.
    /// Returns the compositor registered for the given composition type, cast to TCompositor.
    /// </summary>
    public interface ICompositorProvider: IProvider
    {
        TCompositor GetCompositor<TCompositor>(CompositionType compositionType) where TCompositor:ICompositor;
    }
}
