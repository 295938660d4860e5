/*
 * Event data for a failed operation: an exception, an optional related object and an optional
 * error code. Each constructor passes its arguments to the three-argument one, with null for a
 * missing object or code and DefaultException() for a missing exception.
 */
using System;
using System.Windows.Forms;

namespace valvivex.clickbox {

    [System.Runtime.InteropServices.ComVisible(false)]
    public class WorkerDoError : EventArgs {
        public WorkerDoError(Exception e): this(e, null, null) {
        }

        public WorkerDoError(Exception e, int errorCode): this(e, null, errorCode) {
        }

        public WorkerDoError(object o) : this(DefaultException(), o, null) {
        }
        
        public WorkerDoError(object o, int errorCode) : this(DefaultException(), o, errorCode) {
        }

        public WorkerDoError(Exception e, object o): this(e,o,null) {
        }

        public WorkerDoError(Exception e, object o, int? errorCode) {
            Exception = e;
            ErrorCode = errorCode;
            Object = o;
        }

        public Exception Exception { get; set; }

        public object Object { get; set; }

        public int? ErrorCode { get; set; }

        /// <summary>
        /// Builds a new generic exception with a fixed message on each call, so no instance is
        /// shared between events.
        /// </summary>
        public static Exception DefaultException() {
            return new Exception("Při zpracování požadavku došlo k chybě. Detailní výpis byl zapsán do programového logu.");
        }
    }
}
