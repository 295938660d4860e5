/*
 * Event data carrying the Alive result of a finished asynchronous alive call; the property stays
 * writable after construction.
 */
using System;
using System.Windows.Forms;
using valvivex.clickbox.dto;

namespace valvivex.clickbox {

    [System.Runtime.InteropServices.ComVisible(false)]
    public class AsyncAliveFinishedArgs : EventArgs {
        public AsyncAliveFinishedArgs(Alive alive) {
            Alive = alive;
        }
        public Alive Alive { get; set; }
    }
}
