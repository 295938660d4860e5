/*
 * Gathers the cgmserver invoker interfaces, login information and global application configuration
 * into one contract and adds ServerScheme and Modul. ComVisible(false) hides it from COM.
 */
using System;
using valvivex.lib.cgmserver;
using System.Runtime.InteropServices;

namespace valvivex.lib.Distributor
{
    [ComVisible(false)]
    public interface IDistributorContract : ICgmserverInvokerCore4, ICgmserverInvokerCore3, ICgmserverInvokerCore2, ICgmserverInvokerCore,
        valvivex.lib.service.ILoginInfo, valvivex.lib.service.ILoginInfoGlobal, IGlobalApplicationConfiguration,
        ICgmserverInvokerExtendedCore1, ICgmserverInvokerExtendedCore2, ICgmserverInvokerExtendedCore3, ICgmserverInvokerExtendedCore4, IDisposable
    {
        string ServerScheme { get; }

        string Modul { get; }
    }
}
