/*
 * Stored source item: its source type plus the unified log it carries.
 */
using VALVIVEX.Tools.Log.EventReporting.Model;

namespace VALVIVEX.Tools.Log.EventReporting.Abstracts
{
    public interface IPersistedSource
    {
        PersistedSourceType PersistedSourceType { get; }

        UnifiedLog UnifiedLog { get; }
    }
}
