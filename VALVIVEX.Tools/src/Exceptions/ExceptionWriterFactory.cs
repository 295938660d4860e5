/*
 * Creates ExceptionWriter objects behind the IExceptionWriter interface: each call makes a new
 * writer through the matching constructor overload. It logs its own construction and disposal to
 * Trace under the "exceptionwriterfactory" switch, which is on by default. It keeps no reference
 * to the writers, so each caller disposes what it receives.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using valvivex.lib;

namespace VALVIVEX.Tools.Exceptions
{
    [ComVisible(false)]
    public class ExceptionWriterFactory : IExceptionWriterFactory
    {
        internal static BooleanSwitch ssIntf =
            new BooleanSwitch(typeof(ExceptionWriterFactory).Name.ToLowerInvariant(), $"Protokoluje rozhraní {typeof(ExceptionWriterFactory)}",
                "1");

        public bool Disposing { get; private set; }

        public ExceptionWriterFactory()
        {
            Trace.WriteLineIf(ssIntf.Enabled,
                $"[valvivex.tools.ExceptionWriter.{ssIntf.DisplayName}]|{DateTime.Now:o}|+{nameof(ExceptionWriterFactory)}|.ctor");
        }

        public void Dispose()
        {
            // Repeated Dispose calls return here, so the disposal line is logged only once.
            if (Disposing)
                return;
            Disposing = true;

            Trace.WriteLineIf(ssIntf.Enabled,
               $"[valvivex.tools.ExceptionWriter.{ssIntf.DisplayName}]|{DateTime.Now:o}|-{nameof(ExceptionWriterFactory)}|{nameof(Dispose)}()");
        }

        public IExceptionWriter ExceptionWriter(Exception exception)
        {
            return new ExceptionWriter(exception);
        }

        public IExceptionWriter ExceptionWriter(string exception)
        {
            return new ExceptionWriter(exception);
        }

        public IExceptionWriter ExceptionWriter(string exception, string innerException)
        {
            return new ExceptionWriter(exception, innerException);
        }
    }
}
