using System;
using System.Runtime.InteropServices;

namespace valvivex.lib.Interfaces
{
    /// <summary>
    /// Základní interface konvertorů do FhirBundle.
    /// </summary>
    [ComVisible(false)]
    public interface IFhirConverter : IDisposable
    {
        /// <summary>
        /// ServerId is nullable, so a converter can exist before it is tied to a server and callers
        /// have to handle the unset case.
        /// </summary>
        Nullable<int> ServerId { get; set; }
        /// <summary>
        /// The flag travels with every converter through this base interface, so each
        /// implementation has to honour it the same way.
        /// </summary>
        bool SilentMode { get; set; }
        /// <summary>
        /// LastError is read-only, so callers inspect failures through it rather than by clearing
        /// or replacing the value.
        /// </summary>
        Exception LastError { get; }
    }
}
