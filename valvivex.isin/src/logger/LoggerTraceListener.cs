using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;

namespace valvivex.isin.logger
{
    [ComVisible(false)]
    internal class LoggerTraceListener : IDisposable
    {
        private LoggerStream circularStream;

        /// <summary>
        /// Kontroluje rotaci log souboru v závislosti na velikosti, nebo datu otevření
        /// </summary>
        private bool DetermineOverQuota()
        {
            bool rotateLogs = false;

            // implementation of rotating log files with quota protection and data recycling

            if (circularStream.IsOverQuota)
            {
                circularStream.Flush();
                circularStream.SwitchFiles(true);
                rotateLogs = true;
            }
            else if (circularStream.Opened != DateTime.Today)
            {
                circularStream.Flush();
                circularStream.SwitchFiles(true);
                rotateLogs = true;
            }

            return rotateLogs;
        }

        public string DefaultTraceFile { get; private set; } = "{0}.log";

        public LoggerTraceListener(string file)
        {
            bool isNewFile = !System.IO.File.Exists(LoggerStream.GetTodayLogPath(file));

            circularStream = new LoggerStream(file);
            circularStream.SwitchFiles(false);

            if (isNewFile)
            {
                LoggerCleaner cleaner = new LoggerCleaner();

                cleaner.FindAndCompressOldLog(() =>
                {
                    cleaner.Dispose();
                });
            }
        }

        /// <summary>
        /// Konstruktor s čtením cesty ze souborů *.config
        /// </summary>
        public LoggerTraceListener()
        {
            if (Logger.LoggerOff) { return; };

            string filePath = string.Format(DefaultTraceFile, Assembly.GetExecutingAssembly().GetName().Name.Replace(".", "_"));

            bool isNewFile = !System.IO.File.Exists(LoggerStream.GetTodayLogPath(filePath));

            circularStream = new LoggerStream(filePath);

            circularStream.SwitchFiles(false);

            if (isNewFile)
            {
                LoggerCleaner cleaner = new LoggerCleaner();

                cleaner.FindAndCompressOldLog(() =>
                {
                    cleaner.Dispose();
                });
            }
        }

        private void WriteToStream(string message, bool newLine = true)
        {
            if (Logger.LoggerOff) { return; }

            byte[] bytes;

            if (newLine)
                bytes = Encoding.Default.GetBytes(message + Environment.NewLine);
            else
                bytes = Encoding.Default.GetBytes(message);

            circularStream.Write(bytes, 0, bytes.Length);

            DetermineOverQuota();
        }

        public void WriteLine(object o)
        {
            WriteLine(o.GetType().Name + "," + o.ToString());
        }

        public void WriteFormat(string message, params object[] args)
        {
            var msg = string.Format(message, args);
            WriteLine(msg);
        }

        public void Write(string message)
        {
            WriteToStream(message, false);
        }

        public void WriteLine(string message)
        {
            WriteToStream(message);
        }

        public new void Flush()
        {
            circularStream?.Flush();
        }

        public void Dispose()
        {
            circularStream?.Dispose();
        }

    }
}
