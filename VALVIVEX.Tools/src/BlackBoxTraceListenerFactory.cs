using valvivex.lib;
using System.Diagnostics;

namespace VALVIVEX.Tools
{
    public class BlackBoxTraceListenerFactory : IBlackBoxTraceListenerFactory
    {
        #region Consts
        /// <summary>
        /// The factory looks up and registers under this name, not the listener's default
        /// "blackbox", so only listeners created through RegisterTraceListener are found.
        /// </summary>
        private const string LISTENER_NAME = "blacklist";
        #endregion Consts

        /// <summary>
        /// Get the registered blackbox instance
        /// </summary>
        public BlackBoxTraceListener Listener
        {
            get
            {
                return Trace.Listeners[LISTENER_NAME] as BlackBoxTraceListener;
            }
        }

        /// <summary>
        /// Return last messages in string if blackbox exist
        /// </summary>
        /// <returns></returns>
        public string[] GetLastMessages()
        {
            string[] lastMessages = null;

            var blackBoxListener = Listener;
            if (blackBoxListener != null)
            {
                lastMessages = blackBoxListener.TraceHistoryLines;
            }

            return lastMessages;
        }

        /// <summary>
        /// Registruje trace listener pro debug, který je exportovatelný
        /// </summary>
        public void RegisterTraceListener()
        {
            // Registration is skipped when a listener with this name already exists, so repeated
            // calls add no duplicates.
            if (Trace.Listeners[LISTENER_NAME] == null)
            {
                Trace.Listeners.Add(new BlackBoxTraceListener(LISTENER_NAME));
                // AutoFlush makes every trace write flush all listeners immediately.
                Trace.AutoFlush = true;
            }
        }
    }

}
