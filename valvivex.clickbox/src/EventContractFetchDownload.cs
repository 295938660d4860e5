/*
 * Event data with the public fields Count and Items, which the raiser fills directly.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace valvivex.clickbox {

    [System.Runtime.InteropServices.ComVisible(false)]
    public class EventContractFetchDownload : EventArgs {
        public int Count;
        public List<string> Items;
    }
}
