using System;
using System.Net;

namespace VALVIVEX.Tools.ADEL
{
    /// <summary>
    /// Event informující o tom, že požadavek je připraven a odesílá se na server
    /// </summary>
    public class EventBeforeResponse: EventArgs
    {
        /// <summary>
        /// Data is the same array that was written to the request stream, or null when the request
        /// had no body.
        /// </summary>
        public EventBeforeResponse(WebRequest request, byte[] data) {
            Request = request;
            Data = data;
        }

        public WebRequest Request { get; private set; }
        public byte[] Data { get; private set; }
    }
}
