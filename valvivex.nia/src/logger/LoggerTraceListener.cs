/*
 * Formats text messages and appends them to a log file through one LoggerStream shared by every
 * instance, rotating the file on size or on a new day. Each constructor increments a static
 * instance count, replaces the shared stream and reopens it without copying. Every write seeks to
 * the end, appends, then checks whether SwitchFiles is due. The shared stream is disposed only
 * when the last instance is disposed.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace valvivex.nia.logger
{
    [ComVisible(false)]
    internal class LoggerTraceListener : IDisposable
    {
        /// <summary>
        /// Static, so each new constructor replaces the stream used by all existing instances.
        /// </summary>
        public static LoggerStream circularStream;
        private static int listenerCount;
        private bool disposed;
        public string DefaultTraceFile { get; private set; } = "{0}.log";

        public LoggerTraceListener(string file)
        {
            System.Threading.Interlocked.Increment(ref listenerCount);
            circularStream = new LoggerStream(file);
            circularStream.SwitchFiles(compressCurrentFile: false);
        }

        public LoggerTraceListener()
        {
            System.Threading.Interlocked.Increment(ref listenerCount);
            if (!Logger.LoggerOff)
            {
                // The default name is the assembly name with dots turned into underscores plus
                // .log, so valvivex.nia becomes valvivex_nia.log.
                circularStream = new LoggerStream(string.Format(DefaultTraceFile, System.Reflection.Assembly.GetExecutingAssembly().GetName().Name.ToString().Replace(".", "_")));
                circularStream.SwitchFiles(compressCurrentFile: false);//defaultne to nezip.
            }
        }

        /// <summary>
        /// Reads quote limist and if limits are reached, makes switch files
        /// </summary>
        /// <returns></returns>
        private bool DetermineOverQuota()
        {
            bool result = false; // indikuje či sa prepli logy.

            if (circularStream.IsOverQuota)
            {
                circularStream.Flush();
                circularStream.SwitchFiles();
                result = true;
            }
            // Opened differs from today after midnight, or is null when the previous switch could
            // not reopen the file, and either case triggers another switch.
            if (circularStream.Opened != DateTime.Today)
            {
                circularStream.Flush();
                circularStream.SwitchFiles();
                result = true;
            }

            return result;
        }

        private void WriteToStream(string message, bool newLine = true)
        {
            if (Logger.LoggerOff) return;

            byte[] write;
            if (newLine)
            {
                write = Encoding.Default.GetBytes(message + Environment.NewLine);
            }
            else
            {
                write = Encoding.Default.GetBytes(message);
            }

            // Seeking to the end first keeps every write an append, even if Position was moved
            // elsewhere.
            circularStream.Seek(0, System.IO.SeekOrigin.End);
            circularStream.Write(write, 0, write.Length);

            // The quota is checked only after the write, so a file can exceed it by the size of
            // the last message.
            DetermineOverQuota();
        }

        /// <summary>
        /// Output         o.GetType().Name + "," + o.ToString()
        /// </summary>
        /// <param name="o"></param>
        public void WriteLine(object o)
        {
            // A null o throws NullReferenceException here.
            WriteFormat("{0},{1}", o.GetType().Name, o.ToString());
        }

        public void WriteFormat(string message, params object[] args)
        {
            // message is used as a format string, so any literal braces in it must be doubled.
            string buffer = string.Format(message, args);
            WriteLine(buffer);
        }

        public void Write(string message)
        {
            WriteToStream(message, false);
        }

        public void WriteLine(string message)
        {
            WriteToStream(message, true);
        }

        public void Dispose()
        {
            if (disposed) return;
            disposed = true;
            // Only the last instance to be disposed closes the shared stream, and the disposed
            // flag stops one instance from decrementing the count twice.
            if (System.Threading.Interlocked.Decrement(ref listenerCount) == 0 && circularStream != null)
                circularStream.Dispose();
        }
    }
}
