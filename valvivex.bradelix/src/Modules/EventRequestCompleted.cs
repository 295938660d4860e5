namespace valvivex.bradelix.Modules
{
    using System;
    using System.Runtime.InteropServices;
    /// <summary>
    /// Arguments for success completed request.
    /// </summary>
    [ComVisible(false)]
    public class EventRequestCompleted : EventArgs
    {
        /// <summary>
        /// True if request success.
        /// </summary>
        public bool Success { get; private set; } = true;
        /// <summary>
        /// Request result data.
        /// </summary>
        public PickupMessage PickupMessage { get; private set; }
        /// <summary>
        /// True if request canceled by user.
        /// </summary>
        public bool Canceled { get; private set; }
        /// <summary>
        /// Request identifier.
        /// </summary>
        public Guid? Uuid { get; private set; }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="uuid">Request identifier.</param>
        /// <param name="pickupMessage">Request result.</param>
        public EventRequestCompleted(Guid uuid, PickupMessage pickupMessage)
        {
            this.Uuid = uuid;
            this.PickupMessage = pickupMessage;
        }
    }
}
