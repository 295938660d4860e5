using System;
using System.Threading;

namespace VALVIVEX.Tools.ADEL
{
    /// <summary>
    /// Argumenty události oznamující zahájení běhu žádostí o internet
    /// </summary>
    public class EventRequestStart : EventArgs
    {
        /// <summary>
        /// Token ukončení běhu žádostí o internet
        /// </summary>
        public CancellationTokenSource CancellationTokenSource;

        /// <summary>
        /// Argumenty události oznamující zahájení běhu žádostí o internet
        /// </summary>
        public EventRequestStart()
        {
            // Each event made without an argument gets its own cancellation source.
            CancellationTokenSource = new CancellationTokenSource();
        }

        /// <summary>
        /// Argumenty události oznamující zahájení běhu žádostí o internet
        /// </summary>
        /// <param name="cancellationTokenSource">Token ukončení běhu žádostí o internet</param>
        public EventRequestStart(CancellationTokenSource cancellationTokenSource)
        {
            // The given source is shared with the caller, who keeps ownership of it.
            CancellationTokenSource = cancellationTokenSource;
        }
    }
}
