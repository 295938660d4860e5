/*
 * Event data for a contract fetch: an integer status code and the result as a Tools.Xml value,
 * both writable after construction.
 */
using System;
using System.Windows.Forms;

namespace valvivex.clickbox {

    [System.Runtime.InteropServices.ComVisible(false)]
    public class ContractFetchArgs : EventArgs {
        public ContractFetchArgs(int res, Tools.Xml data) {
            StatusCode = res;
            ResultData = data;
        }

        public int StatusCode { get; set; }
        public Tools.Xml ResultData { get; set; }
    }
}
