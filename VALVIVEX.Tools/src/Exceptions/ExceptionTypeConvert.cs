/*
 * Stores an exception with a type name for it: the short type name for a Win32Exception and the
 * namespace-qualified name otherwise. Dispose clears only the exception reference, not
 * ExceptionType.
 */
using System;
using System.ComponentModel;

namespace VALVIVEX.Tools.Exceptions
{
    public class ExceptionTypeConvert : IDisposable
    {
        public string ExceptionType { get; private set; }
        public Exception Exception { get; private set; }
        public bool Disposing { get; private set; }

        public ExceptionTypeConvert(Exception exception)
        {
            this.Exception = exception;
            // A null exception throws here, because GetType is called on it.
            ExceptionType = Exception is Win32Exception 
                ? (Exception as Win32Exception).GetType()?.Name ?? "Win32Exception" 
                : Exception.GetType().ToString();
        }

        public void Dispose()
        {
            if (Disposing)
                return;

            Disposing = true;
            Exception = null;
        }
    }
}
