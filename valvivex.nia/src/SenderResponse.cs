/*
 * Carries a status code and a message in public mutable fields set by the constructor. Dispose
 * does nothing.
 */
using System;
using System.Runtime.InteropServices;

namespace valvivex.nia
{
    [ComVisible(false)]
    public class SenderResponse : IDisposable
    {
        #region structure

        public string Message;

        /// <summary>
        /// Pomocna property
        /// </summary>
        public int StatusCode;

        #endregion
        public SenderResponse(int statusCode, string message)
        {
            Message = message;
            StatusCode = statusCode;
        }

        public void Dispose()
        {
        }
    }
}
