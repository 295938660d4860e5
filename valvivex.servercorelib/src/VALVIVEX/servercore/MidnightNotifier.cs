/*
 * Raises DayChanged at local midnight from a timer started in the static constructor, which runs
 * the first time the class is touched, for example when a handler subscribes. Handlers get a null
 * sender and null args on a thread-pool thread.
 */
using System;
using System.Security.Principal;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.Timers;
using Microsoft.Win32;

namespace valvivex.servercore
{
    /// <summary>
    /// Implements day changed event notifications. 
    /// Main class.
    /// </summary>
    internal static class MidnightNotifier
    {
        static readonly Timer timer;

        static MidnightNotifier()
        {
            timer = new Timer(GetSleepTime());
            timer.Elapsed += (s, e) =>
            {
                OnDayChanged();
                // Aim past the midnight nearest to now, even if the event fired slightly early.
                var now = DateTime.Now;
                // Fired at 00:00:00.2, now plus 12 h is noon the same day, and that date plus one
                // day is the next midnight, about 24 h away. Fired at 23:59:59.8, it likewise
                // yields the midnight after the next one.
                timer.Interval = (now.AddHours(12).Date.AddDays(1) - now).TotalMilliseconds;
            };
            timer.Start();

            SystemEvents.TimeChanged += OnSystemTimeChanged;
        }

        public static event EventHandler<EventArgs> DayChanged;

        static double GetSleepTime()
        {
            var midnight = DateTime.Today.AddDays(1);
            return (midnight - DateTime.Now).TotalMilliseconds;
        }

        static void OnDayChanged()
        {
            EventHandler<EventArgs> handler = DayChanged;
            if (handler != null) handler(null, null);
        }

        /// <summary>
        /// A clock change reschedules the timer to the next midnight as seen from the new time.
        /// </summary>
        private static void OnSystemTimeChanged(object sender, EventArgs e)
        {
            timer.Interval = GetSleepTime();
        }
    }
}
