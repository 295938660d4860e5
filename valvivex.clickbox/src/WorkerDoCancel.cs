/*
 * Event data with no members beyond EventArgs; the type itself is the signal.
 */
using System;
using System.Windows.Forms;

namespace valvivex.clickbox {

    [System.Runtime.InteropServices.ComVisible(false)]
    public class WorkerDoCancel : EventArgs {
        public WorkerDoCancel() {
        }
    }
}
