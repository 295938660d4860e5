/*
 * Event data holding a single message text; Empty() returns a new instance whose message is an
 * empty string on each call.
 */
using System;
using System.Windows.Forms;

namespace valvivex.clickbox {

    [System.Runtime.InteropServices.ComVisible(false)]
    public class MessageEventArgs : EventArgs {
        public MessageEventArgs(string message) {
            Message = message;
        }

        public string Message { get; set; }

        public static MessageEventArgs Empty() {
            return new MessageEventArgs(string.Empty);
        }
    }
}
