/*
 * Plain data holders: CachedItems pairs an identifier with an update time, defaulting to
 * Guid.Empty and DateTime.MinValue, and CachedLastDownload holds one such record under GetEnabled.
 */
using System;
using System.Runtime.InteropServices;

namespace VALVIVEX.Tools.ADEL.Distributor
{
    [ComVisible(false)]
    class CachedItems
    {
        public Guid UUID { get; set; } = Guid.Empty;
        public DateTime UpdateDateTime { get; set; } = DateTime.MinValue;
    }

    [ComVisible(false)]
    class CachedLastDownload
    {
        public CachedItems GetEnabled { get; set; } = new CachedItems();
    }
}
