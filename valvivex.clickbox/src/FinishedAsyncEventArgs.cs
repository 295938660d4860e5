/*
 * Event data for the end of an asynchronous operation: a status code, whether it ended in an
 * exception, and XML output, all set once by the constructor.
 */
using System;
using System.Windows.Forms;

using Newtonsoft.Json.Linq;

namespace valvivex.clickbox {

    [System.Runtime.InteropServices.ComVisible(false)]
    public class FinishedAsyncEventArgs : EventArgs {
        public int StatusCode { get; private set; } = -1;

        public bool IsFinisded = true;

        public FinishedAsyncEventArgs(int statusCode, bool isException, Tools.Xml xmlOutput) {
            StatusCode = statusCode;
            IsException = isException;
            XmlOutput = xmlOutput;
        }

        public bool IsException { get; private set; }

        public Tools.Xml XmlOutput { get; private set; }
    }
}
