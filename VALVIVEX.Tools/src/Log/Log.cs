/*
 * Wraps a TraceSource that writes events of every level to a text file named after the log, with a
 * date-time stamp on each entry. Convenience overloads fill in an event id derived from the
 * severity. The source is closed at process exit or by Close.
 */
using System;
using System.Diagnostics;

namespace VALVIVEX.Tools.Log
{
    public class Log
    {
        #region Fields

        private TraceSource _traceSource;
        private string _name;

        #endregion

        #region Methods

        public Log(string name)
        {
            // Only null and empty names are rejected, and an empty name also gets
            // ArgumentNullException; a whitespace name passes.
            if (string.IsNullOrEmpty(name))
                throw new ArgumentNullException(nameof(name));

            _name = name;
            _traceSource = new TraceSource(_name);
            // The listener is named "text" so the next line can look it up. The file is the name
            // plus ".log", for example "Audit.log" for "Audit".
            _traceSource.Listeners.Add(new TextWriterTraceListener(_name + ".log", "text"));
            _traceSource.Listeners["text"].TraceOutputOptions = TraceOptions.DateTime;
            _traceSource.Switch.Level = SourceLevels.All;
            // Closes the source at process exit so that buffered listener output is flushed.
            AppDomain.CurrentDomain.ProcessExit += (sender, e) => Close();
        }

        #endregion

        #region Properties

        private TraceSource ModuleTraceSource => _traceSource;

        #endregion

        #region Implementations

        public void Close()
        {
            if (_traceSource != null)
                _traceSource.Close();
            // After Close the source is null, so any later write call dereferences null and
            // throws. Close itself can be called again safely.
            _traceSource = null;
        }

        public void WriteEvent(string message, TraceEventType severity, int id)
        {
            ModuleTraceSource.TraceEvent(severity, id, message ?? string.Empty);
        }

        public void WriteEvent(string message, TraceEventType severity)
        {
            WriteEvent(message ?? string.Empty, severity, SeverityToId(severity));
        }

        public void WriteInfo(string message)
        {
            WriteEvent(message, TraceEventType.Information);
        }

        public void WriteException(Exception ex)
        {
            if (ex == null)
                throw new ArgumentNullException(nameof(ex));

            WriteEvent(ex.Message, TraceEventType.Error);
        }

        public void WriteData(TraceEventType severity, int id, object data)
        {
            ModuleTraceSource.TraceData(severity, id, data);
        }

        public void WriteData(TraceEventType severity, int id, params object[] data)
        {
            ModuleTraceSource.TraceData(severity, id, data);
        }

        public void WriteData(TraceEventType severity, object data)
        {
            WriteData(severity, SeverityToId(severity), data);
        }

        public void WriteData(TraceEventType severity, object[] data)
        {
            // An object[] argument binds to the params overload, so its items are traced as
            // separate data.
            WriteData(severity, SeverityToId(severity), data);
        }

        private int SeverityToId(TraceEventType severity)
        {
            // The ids follow this list's own order, not the numeric values of TraceEventType. Any
            // unlisted value maps to 0, the same as Information.
            switch (severity)
            {
                case TraceEventType.Information:
                    return 0;
                case TraceEventType.Warning:
                    return 1;
                case TraceEventType.Error:
                    return 2;
                case TraceEventType.Critical:
                    return 3;
                case TraceEventType.Start:
                    return 4;
                case TraceEventType.Stop:
                    return 5;
                case TraceEventType.Suspend:
                    return 6;
                case TraceEventType.Resume:
                    return 7;
                case TraceEventType.Verbose:
                    return 8;
                case TraceEventType.Transfer:
                    return 9;
                default:
                    return 0;
            }
        }

        #endregion
    }
}
