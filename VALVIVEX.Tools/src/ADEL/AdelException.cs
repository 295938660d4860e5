using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;


namespace VALVIVEX.Tools.ADEL
{
    /// <summary>
    /// Exception pro již odchycené výjimky. 
    /// </summary>
    [Serializable]
    [ComVisible(false)]
    [Description("Exception pro již odchycené výjimky.")]
    internal class AdelException : Exception
    {
        /* private members */ 
        private StackTrace stackTrace { get; set; }


        /// <summary>
        /// Konstruktor, do kterého se předávají výjimky pro vnější možnost odchycení. 
        /// </summary>
        /// <param name="exc">Exceptioon</param>
        public AdelException(Exception exc, string ident) : this(exc, new StackTrace(exc, true))
        {
            Ident = ident;
        }

        /// <summary>
        /// Konstruktor pro vnější možnost odchycení. 
        /// </summary>
        /// <param name="exc">Exception</param>
        /// <param name="stackTrace">Trasování</param>
        public AdelException(Exception exc, string ident, StackTrace stackTrace) : this(exc, stackTrace)
        {
            Ident = ident;
        }

        /// <summary>
        /// Identifikace místa odchycení
        /// </summary>
        public string Ident { get; private set; } = "UNDEF";

        /// <summary>
        /// Konstruktor. 
        /// </summary>
        /// <param name="exc">Exception na zpracování. </param>
        /// <param name="stackTrace">stack trace.</param>
        public AdelException(Exception exc, StackTrace stackTrace) : base(exc.Message, exc.InnerException)
        {
            this.stackTrace = stackTrace;
            // Source holds the original stack text, not the name of the throwing assembly as it
            // usually does.
            base.Source = exc.StackTrace;
        }

        /// <summary>
        /// Zdroj zachycené chyby. 
        /// </summary>
        public override string StackTrace
        {
            get
            {
                // Reports the captured trace instead of where this wrapper was thrown.
                return stackTrace.ToString();
            }
        }
    }
}
