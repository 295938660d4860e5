using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace VALVIVEX.Tools
{
    /// <summary>
    /// Resolver kriticke vyjimky.
    /// </summary>
    [ComVisible(true)]
    [Guid("E008C6AE-FB01-4c91-8BD1-77917205EF1D")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ICriticalExceptionResolver
    {
        /// <summary>
        /// Zobrazi vyjimku.
        /// </summary>
        /// <param name="dlgOwner">Vlastnik okna.</param>
        /// <param name="e">Kritická výnimka.</param>
        /// <param name="sourceStack">Volací zásobník na místě, kde bude provedeno zachycení kritické výjimky.</param>
        void Resolve(IWin32Window dlgOwner, Exception e, System.Diagnostics.StackTrace sourceStack);
    }
}
