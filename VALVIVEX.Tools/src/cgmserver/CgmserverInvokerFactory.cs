/*
 * Creates CgmserverInvoker instances behind ICgmserverInvokerFactory2, returning a new,
 * independent invoker on every call.
 */
using valvivex.lib.cgmserver;
using System.Threading;

namespace VALVIVEX.Tools.cgmserver
{
    class CgmserverInvokerFactory : ICgmserverInvokerFactory2
    {
        public ICgmserverInvoker CreateCgmserverInvoker(int hwnd, ICgmserverInvokerCore input)
        {
            return new CgmserverInvoker(hwnd, input);
        }

        /// <summary>
        /// Passes the verb and cancellation source through; the first overload leaves both at their
        /// defaults.
        /// </summary>
        public ICgmserverInvoker CreateCgmserverInvoker(int hwnd, ICgmserverInvokerCore input, HttpMethod requestMethod, CancellationTokenSource tokenSource = null)
        {
            return new CgmserverInvoker(hwnd, input, requestMethod, tokenSource);
        }
    }
}
