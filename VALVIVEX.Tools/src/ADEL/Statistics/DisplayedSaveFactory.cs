/*
 * Saves a record that an intro screen was displayed. Send(IAdelIntroScreen) clears the screen's
 * DisplayedForDay, serializes the screen to a JObject kept in inner, and hands it to the private
 * Send(JObject). That method posts it through a DisplayedSaveService created for that one call.
 * Failures go to starter.ProcessException and yield false; any that it does not handle are
 * rethrown.
 */
using valvivex.lib.Adel;
using Newtonsoft.Json.Linq;
using System;

namespace VALVIVEX.Tools.ADEL.Statistics
{
    class DisplayedSaveFactory : IDisposable
    {
        bool Disposing;
        AdelComStarter _starter;

        JObject inner;

        AdelComStarter starter
        {
            get => _starter;
            set
            {
                // null is accepted only after Dispose has set Disposing.
                if (value == null && !Disposing)
                    throw new ArgumentNullException($"{nameof(DisplayedSaveFactory)}.{nameof(starter)}");
                _starter = value;
            }
        }

        public DisplayedSaveFactory(AdelComStarter starter)
        {
            starter.WriteLog($"+{nameof(DisplayedSaveFactory)}", ".ctor");
            this.starter = starter;
        }

        #region Core
        public void Dispose()
        {
            // Must precede clearing starter, because the setter throws on null otherwise.
            Disposing = true;
            inner = null;
            starter.WriteLog($"-{nameof(DisplayedSaveFactory)}.{nameof(Dispose)}");
            starter = null;
        }
        #endregion

        public bool Send(IAdelIntroScreen data)
        {
            bool success = false;
            starter.WriteLog($"+{nameof(DisplayedSaveFactory)}.{nameof(Send)}(data)");

            starter.ResetLastError();

            if (data == null)
            {
                var ex = new ArgumentNullException(nameof(DisplayedSaveFactory), "V parametru musí být předán objekt typu IntroScreenXmlItem.");
                // If ProcessException handles the null argument, execution continues into the try
                // below. There, reading data.Data throws and is passed to the same handlers.
                if (!starter.ProcessException($"*{nameof(DisplayedSaveFactory)}.SendAsStr.{nameof(ArgumentNullException)}", ex, true))
                    throw ex;
            }

            try
            {
                try
                {

                    // This mutates the caller's object, so the serialized record never carries a
                    // day value.
                    if (data.Data.DisplayedForDay != null)
                        data.Data.DisplayedForDay = null;

                    var o = JObject.FromObject(data);
                    inner = o;
                    success = Send(o);
                }
                catch (Exception e)
                {
                    if (!starter.ProcessException($"*{nameof(DisplayedSaveFactory)}.SendAsStr", e))
                        throw;
                }
            }
            catch (Exception e)
            {
                // An exception the inner handler did not handle lands here and is offered to
                // ProcessException a second time.
                if (!starter.ProcessException($"*{nameof(DisplayedSaveFactory)}.SendAsStr", e))
                    throw;
            }

            starter.WriteLog($"-{nameof(DisplayedSaveFactory)}.SendAsStr");
            return success;
        }

        /// <summary>
        /// The service is disposed after each call. Any exception from it that ProcessException
        /// does not handle is rethrown.
        /// </summary>
        bool Send(JObject data)
        {
            starter.ResetLastError();
            bool success = false;
            try
            {
                using (DisplayedSaveService inner = new DisplayedSaveService(starter, data))
                {
                    success = inner.Send();
                }
            }
            catch (Exception ex)
            {
                if (!starter.ProcessException($"!InformaceOKliknutiFaktory.{nameof(Send)}", ex))
                    throw;
            }
            return success;
        }
    }
}
