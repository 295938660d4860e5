/*
 * Holds two string lists, icpList and odbList, passed in together and exposed read-only; the list
 * objects are stored as given, not copied.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace valvivex.clickbox {
    [System.Runtime.InteropServices.ComVisible(false)]
    public class AktualizujSeznamyArgs {
        public List<string> icpList { get; }
        public List<string> odbList { get; }
        public AktualizujSeznamyArgs(List<string> icpList, List<string> odbList) {
            this.icpList = icpList;
            this.odbList = odbList;
        }
    }
}
