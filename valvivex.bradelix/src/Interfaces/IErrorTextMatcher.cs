using System.Runtime.InteropServices;

namespace valvivex.bradelix.Interfaces
{
    /// <summary>
    /// Marks an exception handler that recognises a message by its text; ServiceData asks these first.
    /// </summary>
    [ComVisible(false)]
    internal interface IErrorTextMatcher : IExceptionHandler
    {
    }
}
