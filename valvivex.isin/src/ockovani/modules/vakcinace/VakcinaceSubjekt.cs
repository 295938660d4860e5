/*
 * Holds the identity of a submitting subject: an optional numeric company id, a workplace name and
 * the user's full name, all starting null. Clear resets the three values, and Dispose calls Clear
 * once, with later Dispose calls returning at once.
 */
#region Using

using System;
using System.Runtime.InteropServices.ComTypes;
using System.Diagnostics;

using valvivex.Tools;

// Vlastní rozhrani pro tuto knihovnu
using valvivex.isin.ocko;

#endregion

namespace valvivex.isin.ockovani.modules.vakcinace
{
    [System.Runtime.InteropServices.ComVisible(false)] // Tuto tridu nevystavujeme
    public class VakcinaceSubjekt : IDisposable
    {
        #region Fields

        /// <summary>
        /// Trace switch enabled by default via "1"; the constructor, Clear and Dispose log through
        /// it.
        /// </summary>
        internal static BooleanSwitch ssIntf = new BooleanSwitch(
        typeof(VakcinaceSubjekt).Name.ToLowerInvariant(),
        $"Protokoluje rozhraní {typeof(VakcinaceSubjekt)}", "1");

        #endregion

        #region Constructors

        public VakcinaceSubjekt()
        {
            logger.Logger.Method(ssIntf);
        }
        #endregion
        public bool Disposing { get; private set; } = false;

        #region Methods

        public void Dispose()
        {
            if (Disposing) return;
            Disposing = true;
            this.Clear();
            logger.Logger.Result(ssIntf);
        }

        public void Clear()
        {
            logger.Logger.Method(ssIntf);
            this.SubjectIco = null;
            this.NazevPracoviste = null;
            this.JmenoAPrijmeniUzivatele = null;
        }
        #endregion
        /// <summary>
        /// Nullable, so null means no company id was given rather than zero.
        /// </summary>
        public int? SubjectIco { get; set; } = null;

        public string NazevPracoviste { get; set; } = null;

        public string JmenoAPrijmeniUzivatele { get; set; } = null;
            
            
    } // class VakcinaceSubjekt
}
