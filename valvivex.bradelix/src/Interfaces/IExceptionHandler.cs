/*
 * Lets a handler claim an exception event, then rewrite it by ref.
 */
using valvivex.lib;

namespace valvivex.bradelix.Interfaces
{
    internal interface IExceptionHandler
    {
        bool IsMine(ExceptionMessageEvent e);
        void HandleMessage(ref ExceptionMessageEvent e);
    }
}
