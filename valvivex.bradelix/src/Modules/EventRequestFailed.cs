namespace valvivex.bradelix.Modules
{
    using System;
    using System.Linq;
    using System.Runtime.InteropServices;
    /// <summary>
    /// Arguments for failed request.
    /// </summary>
    [ComVisible(false)]
    public class EventRequestFailed : EventArgs
    {
    
        /// <summary>
        /// Exception from failed request.
        /// </summary>
        public Exception Exception { get; private set; }
        /// <summary>
        /// Request Body.
        /// </summary>
        public string Body { get; private set; }
        /// <summary>
        /// Request identifier.
        /// </summary>
        public Guid? Uuid { get; private set; }
        /// <summary>
        /// Returned result .
        /// </summary>
        public int? ErrorCode { get; private set; }
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="exception">Exception from failed request.</param>
        /// <param name="uuid">Request identifier.</param>
        public EventRequestFailed(Exception exception, Guid? uuid)
        {
            // Body and ErrorCode stay null on this path.
            this.Exception = exception;
            this.Uuid = uuid;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="exception">Exception from failed request.</param>
        /// <param name="body">Request body.</param>
        /// <param name="uuid">Request identifier.</param>
        public EventRequestFailed(Exception exception, string body, Guid? uuid)
        {
            this.Exception = exception;
            this.Body = body;
            this.Uuid = uuid;
        }
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="exception">Exception from failed request.</param>
        /// <param name="body">Request body.</param>
        /// <param name="errorCode">Request Error Code.</param>
        /// <param name="uuid">Request identifier.</param>
        public EventRequestFailed(Exception exception, string body, int errorCode, Guid? uuid)
        {
            this.Exception = exception;
            this.Body = body;
            this.Uuid = uuid;
            this.ErrorCode = errorCode;
        }
    }
}
