/*
 * Declares the same six request events with the same argument types as IServerInvoker, which does
 * not derive from it.
 */
using System;

namespace valvivex.lib.cgmserver
{
    public interface IValvivexServerEvents
    {
        event EventHandler<EventArgs> OnAfterEndGetResponse;
        event EventHandler<EventWebRequest> OnBeginGetResponse;
        event EventHandler<EventArgs> OnCancellation;
        event EventHandler<EventWebException> OnWebException;
        event EventHandler<EventArgs> OnException;        
        event EventHandler<EventArgs> OnTimeoutExpired;
    }
}
