using System.ComponentModel;

namespace valvivex.lib.Common
{
    /// <summary>
    /// Typed as object so that raldezo can pass its service without a compile-time reference
    /// to it.
    /// </summary>
    public interface ICoreClient
    {
        /// <summary>
        /// Metoda pomocí které je předán odkaz na ICoreService z cgmclienlib.dll.
        /// </summary>
        [Description("Metoda pomocí které je předán odkaz na ICoreService z cgmclienlib.dll.")]
        void SetCoreService(object coreService);
    }
}
