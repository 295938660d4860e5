/*
 * Wraps a caught exception so it can be passed on under a label: the message and inner exception
 * are copied, the wrapped exception's stack trace text is moved into Source, and StackTrace
 * reports the supplied StackTrace object.
 */
using System;
using System.Diagnostics;

namespace VALVIVEX.Tools.Distributor
{
    internal class DistributorException : Exception
    {
        /// <summary>
        /// Stays "UNDEF" only when the constructor without an ident is called directly.
        /// </summary>
        public string Ident { get; private set; } = "UNDEF";

        public DistributorException(Exception exc, string ident) : this(exc, new StackTrace(exc, true))
        {
            Ident = ident;
        }

        public DistributorException(Exception exc, string ident, StackTrace stackTrace) : this(exc, stackTrace)
        {
            Ident = ident;
        }

        public override string StackTrace => stackTrace.ToString();

        private StackTrace stackTrace { get; set; }
        public DistributorException(Exception exc, StackTrace stackTrace) : base(exc.Message, exc.InnerException)
        {
            Source = exc.StackTrace;
            this.stackTrace = stackTrace;
        }
    }
}
