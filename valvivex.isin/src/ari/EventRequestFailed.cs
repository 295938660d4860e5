/*
 * Carries a failed request's exception and Guid to OnError handlers, with optional Body text and
 * error code.
 */
using System;
using System.Runtime.InteropServices;

namespace valvivex.isin.ari
{
    [ComVisible(false)]
    public class EventRequestFailed : EventArgs
    {
        #region Properties
        public Exception Exception { get; private set; }
        public string Body { get; private set; }
        public Guid? Uuid { get; private set; }
        public int? ErrorCode { get; private set; }
        #endregion

        #region Construction
        
        /// <summary>
        /// Body and ErrorCode stay null; AriServices uses this overload when no response JSON was
        /// available.
        /// </summary>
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

        /// <summary>
        /// The only overload that sets ErrorCode; the other two leave it null.
        /// </summary>
        public EventRequestFailed(Exception exception, string body, int errorCode, Guid? uuid)
        {
            Exception = exception;
            Body = body;
            Uuid = uuid;
            ErrorCode = errorCode;
        }
        #endregion
    }
}
