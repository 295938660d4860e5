/*
 * Event data carrying a UserControl, which handlers can read or replace through the Control
 * property.
 */
using System;
using System.Windows.Forms;

namespace valvivex.clickbox {

    [System.Runtime.InteropServices.ComVisible(false)]
    public class ControlEventArgs : EventArgs {
        public ControlEventArgs(UserControl control) {
            Control = control;
        }

        public UserControl Control { get; set; }
    }
}
