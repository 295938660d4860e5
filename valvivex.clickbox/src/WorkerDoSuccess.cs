/*
 * Event data for a successful operation, holding one result object of any type; Empty() returns an
 * instance whose object is null.
 */
using System;
using System.Windows.Forms;

namespace valvivex.clickbox {

    [System.Runtime.InteropServices.ComVisible(false)]
    public class WorkerDoSuccess : EventArgs {
        public WorkerDoSuccess(object o) {
            Object = o;
        }

        public object Object { get; set; }

        public static WorkerDoSuccess Empty() {
            return new WorkerDoSuccess(null);
        }
    }
}
