/*
 * Declares ServerInvokerFactory, an internal class with no members.
 */
using valvivex.lib.cgmserver;

namespace VALVIVEX.Tools.cgmserver
{
    class ServerInvokerFactory
    {
    }
}
