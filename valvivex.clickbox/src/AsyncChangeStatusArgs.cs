/*
 * Event data for one progress step of an asynchronous operation: a status number, a description, a
 * completion flag and optional XML output. isCompleted defaults to false and xmlOutput to null, so
 * a plain status update needs only two arguments.
 */
using System;
using System.Windows.Forms;

namespace valvivex.clickbox {

    [System.Runtime.InteropServices.ComVisible(false)]
    public class AsyncChangeStatusArgs : EventArgs {
        public int Status { get; }
        public string Description { get; }
        public bool IsCompleted { get; }
        public string xmlOutput { get; }

        public AsyncChangeStatusArgs(int status, string description, bool isCompleted = false, string xmlOutput = null) {
            Status = status;
            Description = description;
            IsCompleted = isCompleted;
            this.xmlOutput = xmlOutput;
        }
    }
}
