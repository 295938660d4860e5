/*
 * Event data carrying a tarif number and any number of ico strings; the params array lets callers
 * list the ico values directly.
 */
using System;
using System.Windows.Forms;

namespace valvivex.clickbox {

    [System.Runtime.InteropServices.ComVisible(false)]
    public class TarifCheckArgs : EventArgs {
        public TarifCheckArgs(int tarif, params string[] ico) {
            Ico = ico;
            Tarif = tarif;
        }

        public string[] Ico { get; set; }

        public int Tarif { get; set; }
    }
}
