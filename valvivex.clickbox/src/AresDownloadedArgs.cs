using System;
using valvivex.clickbox.dto.ares;
using System.Runtime.InteropServices;

namespace valvivex.clickbox
{
    /// <summary>
    /// Argumenty předávané při stažení dat z Aresu
    /// </summary>
    [ComVisible(false)]
    public class AresDownloadedArgs : EventArgs
    {
        /// <summary>
        ///  Argumenty předávané při stažení dat z Aresu
        /// </summary>
        public AresDownloadedArgs(Ares.AresZaznam ares)
        {
            // Holds the record the event subscriber receives after an ARES download.
            this.ares = ares;
        }

        /// <summary>
        /// Záznam z výsledku Aresu
        /// </summary>
        public Ares.AresZaznam ares { get; set; }
    }
}
