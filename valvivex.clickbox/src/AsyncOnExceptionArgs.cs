/*
 * Event data pairing a result code with a message; the constructor takes the code first, stores
 * the message as XmlMessage, and both stay read-only.
 */
using System;
using System.Windows.Forms;

using Newtonsoft.Json.Linq;

namespace valvivex.clickbox {

    [System.Runtime.InteropServices.ComVisible(false)]
    public class AsyncOnExceptionArgs : EventArgs {
        public AsyncOnExceptionArgs(int resultCode, string message) {
            XmlMessage = message;
            ResultCode = resultCode;
        }

        public string XmlMessage { get; }

        public int ResultCode { get; }
    }
}
