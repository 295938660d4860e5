/*
 * Another IPersistedSource with a settable type and UnifiedLog. Nothing here creates the
 * UnifiedLog, so it starts null.
 */
using VALVIVEX.Tools.Log.EventReporting.Abstracts;

namespace VALVIVEX.Tools.Log.EventReporting.Model
{
    public class ValvivexServerSpyInfoDetail : IPersistedSource
    {
        
        public PersistedSourceType PersistedSourceType { get; set; }

        public UnifiedLog UnifiedLog { get; set; }
    }
}
