/*
 * Event data that wraps one Alive object for handlers of an alive check; handlers can replace it
 * through the property.
 */
using System;
using System.Windows.Forms;
using valvivex.clickbox.dto;

namespace valvivex.clickbox {

    [System.Runtime.InteropServices.ComVisible(false)]
    public class AliveCheckArgs : EventArgs {
        public AliveCheckArgs(Alive alive) {
            Alive = alive;
        }

        public Alive Alive { get; set; }
    }
}
