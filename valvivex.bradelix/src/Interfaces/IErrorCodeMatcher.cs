using System.Runtime.InteropServices;

namespace valvivex.bradelix.Interfaces
{
    /// <summary>
    /// Marks an exception handler that recognises a message by its error code; ServiceData asks these after the text matchers.
    /// </summary>
    [ComVisible(false)]
    internal interface IErrorCodeMatcher : IExceptionHandler
    {
    }
}
