/*
 * Carries the details of a failed request to event handlers: the exception, an optional response
 * body, an optional request Guid and, only when the four-argument constructor is used, an HTTP
 * error code.
 */
using System;

namespace VALVIVEX.Tools.ADEL
{
    public class EventRequestFailed : EventArgs
    {
        public Exception Exception { get; private set; }
        public string Body { get; private set; }
        public Guid? Uuid { get; private set; }
        /// <summary>
        /// Stays null unless the four-argument constructor set it, so handlers must check HasValue
        /// before reading it.
        /// </summary>
        public int? ErrorCode { get; private set; }

        public EventRequestFailed(Exception exception, Guid? uuid)
        {
            Exception = exception;
            Uuid = uuid;
        }

        public EventRequestFailed(Exception exception, string body, Guid? uuid)
        {
            Exception = exception;
            Body = body;
            Uuid = uuid;
        }

        public EventRequestFailed(Exception exception, string body, int errorCode, Guid? uuid)
        {
            Exception = exception;
            Body = body;
            Uuid = uuid;
            ErrorCode = errorCode;
        }
    }
}
