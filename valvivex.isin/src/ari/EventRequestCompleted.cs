/*
 * Carries the result of a finished asynchronous request: the Guid it was started with and the
 * PickupMessage built from its output.
 */
using System;
using System.Runtime.InteropServices;

namespace valvivex.isin.ari
{
    [ComVisible(false)]
    public class EventRequestCompleted : EventArgs
    {
        #region Properties
        public PickupMessage PickupMessage { get; private set; }
        public bool Success { get; private set; }
        public bool Canceled { get; private set; }
        public Guid? Uuid { get; private set; }
        #endregion

        #region Constructor

        /// <summary>
        /// Sets only Uuid and PickupMessage; Success and Canceled keep their default false.
        /// </summary>
        public EventRequestCompleted(Guid uuid, PickupMessage pickupMessage)
        {
            Uuid = uuid;
            PickupMessage = pickupMessage;
        }
        #endregion
    }
}
