/*
 * Static logger that writes pipe-separated blocks about method entry, results, info, warnings,
 * hints, exceptions and HTTP traffic to the console and to a trace listener, and sends short
 * companion lines to System.Diagnostics.Trace. Public calls find their caller by walking the stack
 * and then funnel into LogWrite, or into a single line for Hint. LogWrite lazily runs Init, which
 * loads LoggerSettings and caches them in a static field until Release clears it. Per-category
 * flags in LoggerSettings decide whether a line reaches the listener, while the console gets every
 * line that is built. Method returns a start timestamp that Result(startTime) turns into a logged
 * duration, and the Exception overloads use the shared ShowErrorRequested flag to choose between
 * reporting through ValvivexContainer and rethrowing.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Xml;
using System.Reflection;
using System.Text;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using valvivex.lib;
using valvivex.lib.Helpers;

namespace valvivex.clickbox.logger
{
    /// <summary>
    /// Logger for ClickBox
    /// </summary>
    /// <remarks>
    /// [valvivex.module - version]|log_type|YYYYMMDD HH:MM:SS.ssss|{method name}-{method id} - {action name}(action id)|{result_saved}|{message}
    /// -- valvivex.module - version - verze modulu
    /// -- log_type - "!" errors, "I" info, "-" method
    /// -- TimeStamp - date + time
    /// -- Methodname - "********" used as a filler for good reading
    /// -- result_saved - S .. success with save, D .. success without save, E ... error, W ... warning, "-" ... start of method, "+" - end of method
    /// -- returnCode - return or error code
    /// -- message - log message
    /// </remarks>
    [ComVisible(false)]
    public static class Logger
    {
        #region ........................ publics ........................ 
        /// <summary>
        /// Definuje, zda se bude zapisovat LOG, nebo nebude
        /// </summary>
        public static System.Diagnostics.BooleanSwitch ssLoggerEnabled = new BooleanSwitch(typeof(Logger).Name.ToLowerInvariant(), string.Format("Protokoluje se rozhraní {0}", typeof(Logger)), "1");
        /// <summary>
        /// Definuje, že se zapisuje DistributorController
        /// </summary>
        private static System.Diagnostics.BooleanSwitch ssIntf = new BooleanSwitch("distributorcontroller", "Protokoluje rozhraní DistributorController", "0");
        /// <summary>
        /// Flush
        /// </summary>
        public static void Flush()
        {
            // The listener is flushed only while logging is on.
            if (!LoggerOff)
            {
                Listener.Flush();
            }
        }
        #endregion

        #region ........................ privates ........................ 
        /// <summary>
        /// Held while LogWrite writes a block, so blocks from concurrent LogWrite calls do not
        /// interleave. It also orders the updates of lastUsingMemoryValue made by UsedMemory.
        /// </summary>
        static private object _lock = new object();
        /// <summary>
        /// Trace listener
        /// </summary>
        static private LoggerTraceListener Listener { get; set; } = new LoggerTraceListener();
        /// <summary>
        /// Latched flag: LoggerOff can set it to true but nothing resets it, so once logging goes
        /// off it stays off for the rest of the process.
        /// </summary>
        static private bool _logoff { get; set; } = false;
        /// <summary>
        /// Settings cached by Init. While this is null, every logging call retries Init, and
        /// Release sets it back to null to force a reload.
        /// </summary>
        static private LoggerSettings logger { get; set; } = null;
        /// <summary>
        /// Definuje zda je Loger zapnut
        /// </summary>
        static public bool LoggerOff
        {
            get
            {
                // While the flag is still false, both the switch and the "LoggerOff" config value
                // are read again on each call. Once either one says off, the cached true skips
                // those reads.
                if (!_logoff)
                {
                    _logoff = (!ssLoggerEnabled.Enabled || ConfigHelper.LoadString("LoggerOff", "0") == "1");
                }
                return _logoff;
            }
        }

        /// <summary>
        /// Direct function to write data to the log
        /// </summary>
        /// <param name="methodType">"Exception", "Warning", "+", "-"</param>
        /// <param name="exc"></param>
        /// <param name="param"></param>
        /// <param name="methodBase"></param>
        private static void LogWrite(bool writeToLog, string methodType, Exception exc, MethodBase methodBase, params LoggerParams[] param)
        {
            // While LoggerSettings reports disposed, nothing is written and Init is not attempted.
            if (LoggerSettings.Disposed)
            {
                return;
            }
            // The first call after start, or after Release, loads the settings. If Init fails
            // because logging is off, the call is dropped.
            if (logger == null && !Init()) return;
            // Prefix shared by every line of the block: "[assembly version]|timestamp|type", using
            // a 24-hour clock with four fractional-second digits.
            string Prefix = string.Format("[{0} {1}]|{2}|{3}",
                Assembly.GetExecutingAssembly().GetName().Name,
                Assembly.GetExecutingAssembly().GetName().Version.ToString(),
                 DateTime.Now.ToString("yyyyMMdd HH:mm:ss.ffff"),
                 methodType);
            string methodName = "MethodLogger";
            // Without a MethodBase, as from Params, the block is labelled "MethodLogger".
            // Otherwise dots are removed from the method name, so a constructor ".ctor" on class
            // Foo becomes "Foo.ctor".
            if (methodBase != null)
                methodName = methodBase.DeclaringType.Name + "." +
                methodBase.Name.Replace(".",""); 

            string methodParam = "";

            // The signature is built by reflection from declared parameters, not from argument
            // values: for M(int a, string b) it is "System.Int32 a, System.String b".
            if (methodBase != null)
                foreach (ParameterInfo p in methodBase.GetParameters())
                {
                    if (p.IsOut)
                        methodParam += "out ";

                    if (p.IsRetval)
                        methodParam += "ref ";

                    methodParam = methodParam + p.ParameterType + " " + p.Name;
                    // The separator follows every parameter except the one at the last Position,
                    // so no trailing comma is left.
                    if (p.Position != methodBase.GetParameters().Count() - 1)
                        methodParam += ", ";
                }

            // The separator line depends on LoggedSeparator, which is treated as off when no
            // settings are loaded.
            lock (_lock)
            {
                Write(LoggerSettings.Settings?.LoggedSeparator ?? false, string.Format("{0}|-----------: --------------------------------------------------------------------------------------------------------", Prefix));
                // Gives the caller's source line, or null when it cannot be found. The empty check
                // below then picks the header without a line number.
                string n = GetNumberLine();
                var memory = "";
                // Memory figures are optional because UsedMemory queries the current process once
                // for every block.
                if (LoggerSettings.Settings?.LoggedMemory ?? false)
                {
                    memory = ", memory: " + UsedMemory();
                }

                if (string.IsNullOrEmpty(n))
                {
                    Write(writeToLog, "{0}|Method name:\t{1}({2}) {3}", Prefix, methodName, methodParam, memory);
                }
                else
                {
                    Write(writeToLog, "{0}|Method name:\t{1}({2}) {3}, line: {4}", Prefix, methodName, methodParam, memory, n);
                }

                // Each parameter becomes one "Variable" line. Null entries are skipped, null
                // values print as >>null<<, and line breaks inside a value are removed so the
                // value stays on one line.
                if (param != null)
                    foreach (LoggerParams p in param)
                    {
                        if (p!=null)
                        {
                            if (p.value != null)
                                Write(writeToLog, string.Format("{0}|Variable:\t\t{1}: >>{2}<<", Prefix, p.name, p.value.ToString().Replace(Environment.NewLine, "")));
                            else
                                Write(writeToLog, string.Format("{0}|Variable:\t\t{1}: >>null<<", Prefix, p.name));
                        }
                    }

                // Exception lines are gated by LoggedException, which defaults to true when no
                // settings are loaded, unlike the other flags.
                if (exc != null)
                {
                    Write(LoggerSettings.Settings?.LoggedException ?? true, "{0}|Source\t\t: {1}", Prefix, exc.Source?.ToString().Trim());
                    Write(LoggerSettings.Settings?.LoggedException ?? true, "{0}|Method\t\t: {1}", Prefix, exc.TargetSite?.Name);
                    Write(LoggerSettings.Settings?.LoggedException ?? true, "{0}|Errors\t\t: {1}", Prefix, exc.Message);
                    // Every line break in the stack trace is replaced by a break plus the "Trace"
                    // prefix, so each frame line carries the block prefix.
                    Write(LoggerSettings.Settings?.LoggedException ?? true, "{0}|Trace\t\t: {1}", Prefix, exc.StackTrace?.ToString().Replace(Environment.NewLine, Environment.NewLine + string.Format("{0}|Trace\t\t: ", Prefix)));
                    // A short line with the exception message also goes to Trace with type "*".
                    WriteToTrace(methodName, "*", exc.Message);
                }
            }
        }

        /// <summary>
        /// Zapis do TRACE
        /// </summary>
        /// <param name="methodName"></param>
        /// <param name="type"></param>
        /// <param name="message"></param>
        /// <remarks>
        /// Trace.WriteLine( [valvivex.module]|msgtype|logname|timestamp|message)
        /// </remarks>
        static void WriteToTrace(string methodName, string type, string message = "")
        {
            // The Trace line is "[assembly]|", then the type and method name joined without a
            // separator, then a sortable timestamp and the message. For type "+" and method "Run"
            // it starts "[assembly]|+Run|".
            var sb = new StringBuilder();
            try
            {
                sb.Append("[").Append(Assembly.GetExecutingAssembly().GetName().Name).Append("]").Append("|")
                .Append(type)
                .Append(methodName).Append("|")
                .Append(DateTime.Now.ToString("s")).Append("|")
                .Append(message);
                System.Diagnostics.Trace.WriteLine(sb.ToString());
            }
            catch (Exception e)
            {
                // A failure while building or writing is not propagated. It is reported as a
                // fallback "*" line carrying the exception message.
                System.Diagnostics.Trace.WriteLine("[" + Assembly.GetExecutingAssembly().GetName().Name + "]|*|" + e.Message + "|" + DateTime.Now.ToString("s") + "|");
            }
            finally
            {
                sb.Clear();
            }
        }
        /// <summary>
        /// Captures the stack with file information and walks outward from the innermost frame. It
        /// stops at the first frame whose text does not mention "Logger.cs" and returns the fifth
        /// colon-separated piece of that text, which callers log as the line number.
        /// </summary>
        static private string GetNumberLine()
        {
            StackTrace stackTrace = new StackTrace(true);  // get call stack
            bool needleFind = false;
            string IsLoggerSource = string.Empty;
            try
            {
                for (int i = 0; i < stackTrace.FrameCount; i++)
                {
                    // The break comes on the iteration after a match, so the matched frame's text
                    // is not overwritten by a later frame.
                    if (needleFind) break;

                    IsLoggerSource = stackTrace.GetFrame(i).ToString();
                    if (!IsLoggerSource.Contains("Logger.cs"))
                    {
                        needleFind = true;
                        IsLoggerSource = IsLoggerSource.Split(':')[4];
                    }
                }
            }
            catch
            {
                // Any failure, such as frame text with fewer than five pieces when no file
                // information is available, yields null, and callers then log no line number.
                IsLoggerSource = null;
            }
            return IsLoggerSource;
        }
        /// <summary>
        /// Writes one line to the console and, when writeToLog is true, to the listener. With
        /// LoggerResponseContentSize at zero or above, the console copy of a message longer than
        /// 5120 characters keeps only its first and last 1024 characters around a marker: a
        /// 9000-character message prints as 1024 + marker + 1024.
        /// </summary>
        static private void Write(bool writeToLog, string messageToLog)
        {
            /*
             * Pokud je v LoggerParams a velikost je > 5KB, tak se zkrat
            */
            var variable = messageToLog;
            if (LoggerSettings.Settings.LoggerResponseContentSize > -1 && variable.Length > 5120)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(variable.Substring(0, 1024));
                sb.AppendLine("");
                sb.AppendLine("");
                sb.AppendLine(" ... (zkráceno) ... ");
                sb.AppendLine("");
                sb.Append(variable.Substring(variable.Length - 1024, 1024));
                variable = sb.ToString();
            }

            Console.WriteLine(variable);
            if (writeToLog)
            {
                Listener.WriteLine(messageToLog);
            }
        }
        /// <summary>
        /// Format-string overload used for header and exception lines. After any shortening, the
        /// console and the listener get the same formatted text.
        /// </summary>
        static private void Write(bool writeToLog, string messageToLog, params object[] args)
        {
            /*
             * Pokud je v LoggerParams a velikost je > 5KB, tak se zkrat
            */
            // Only string arguments are shortened, using the same 5120/1024 rule. Other argument
            // types are formatted in full.
            if (LoggerSettings.Settings.LoggerResponseContentSize > -1)
            {
                int icount = 0;
                foreach (object item in args)
                {
                    if (item is string x)
                    {
                        if (x.Length > 5120)
                        {
                            StringBuilder sb = new StringBuilder();
                            sb.Append(x.Substring(0, 1024));
                            sb.AppendLine("");
                            sb.AppendLine("");
                            sb.AppendLine(" ... (zkráceno) ...");
                            sb.AppendLine("");
                            sb.Append(x.Substring(x.Length - 1024, 1024));
                            // The shortened strings replace the caller's arguments in place.
                            args[icount] = sb.ToString();
                        }
                    }
                    icount++;
                }
            }

            // The placeholders in messageToLog must be covered by args, or the formatting throws a
            // FormatException.
            Console.WriteLine(messageToLog, args);
            if (writeToLog)
                Listener.WriteLine(string.Format(messageToLog, args));
        }
        /// <summary>
        /// Turns a message and parameters into a LogWrite block of type "Info", which reaches the
        /// listener only when LoggedInfo is set. A non-empty message becomes a first parameter
        /// named "Message", so Info("x", p1) logs Message and then p1. An empty params array falls
        /// to the else branch just like null.
        /// </summary>
        static private void WriteInfo(MethodBase methodBase, string message, LoggerParams[] inParams = null)
        {
            // Returns silently when settings cannot be initialised because logging is off.
            if (logger == null && !Init()) return;

            string methodIntro = string.Format("[{0} {1}]|{2}|{3}|",
                Assembly.GetExecutingAssembly().GetName().Name
                , Assembly.GetExecutingAssembly().GetName().Version
                , DateTime.Now.ToString("yyyyMMdd hh:mm:ss.ffff")
                , "Info");


            if (methodBase != null)
                methodIntro += methodBase.DeclaringType.Name + "." +
                methodBase.Name.Replace(".", ""); 

            if (inParams != null && inParams.Count() > 0)
            {
                if (!string.IsNullOrEmpty(message))
                    inParams = new LoggerParams[] { new LoggerParams("Message", message) }.Concat(inParams).ToArray();

                if (methodBase != null)
                    LogWrite(LoggerSettings.Settings?.LoggedInfo ?? false, "Info", null, methodBase, inParams);
                else
                    LogWrite(LoggerSettings.Settings?.LoggedInfo ?? false, "Info", null, null, inParams);

            }
            else
            {
                // Without extra parameters the block is only the header plus an optional Message
                // line.
                if (!string.IsNullOrEmpty(message))
                    LogWrite(LoggerSettings.Settings?.LoggedInfo ?? false, "Info", null, methodBase, new LoggerParams("Message", message));
                else
                    LogWrite(LoggerSettings.Settings?.LoggedInfo ?? false, "Info", null, methodBase);
            }
        }
        #endregion

        #region ........................ interňáks ........................ 
        /// <summary>
        /// Prepares logging on first use and returns false only when LoggerOff is true. It loads
        /// settings, caches them so later calls skip Init, and optionally compresses old logs.
        /// </summary>
        static private bool Init()
        {
            if (LoggerOff) return false;

            // Load also runs when Core is null, because the null-conditional yields null, which
            // differs from the compared value. For the matching type, the settings are used as
            // they already are.
            if (ComStarter.Core?.AisType != "MEDICUS")
            {
                LoggerSettings.Settings.Load();
            }
            logger = LoggerSettings.Settings;

            /*
             Připravuji se na datra dervice, proto zde není podmínka pro ComStarter.Core?.AisType, apod...
            */            
                if (LoggerSettings.Settings.CompressLog)
                {
                    // When CompressLog is set, old logs are compressed on every successful Init,
                    // including the one after each Release. The cleaner is disposed right after.
                    using (LoggerCleaner logcl = new LoggerCleaner())
                    {
                        logcl.FindAndCompressOldLog();
                    }
                }
                
            
            return true;
        }

        /// <summary>
        /// Uvolneni
        /// </summary>
        public static void Release()
        {
            //Logování volaní metody
            Method();

            // The call has already been logged by Method() above, while the settings were still
            // loaded.
            LoggerSettings.Release();
            // Clearing the cache makes the next logging call run Init again, which reloads the
            // settings.
            logger = null;
        }

        /// <summary>
        /// Otevře aktuální logovací složku v průzkumníkovi Windows pokud je dostupná
        /// </summary>
        public static void OpenFolderLogs()
        {
            // Nothing happens when no log path is set or the folder does not exist. Otherwise
            // Explorer is started on it, and the call does not wait for it.
            if (string.IsNullOrEmpty(LoggerSettings.Settings.PathLog))
                return;

            if (Directory.Exists(LoggerSettings.Settings.PathLog))
            {
                Process.Start("explorer.exe", LoggerSettings.Settings.PathLog);
            }
        }

        /// <summary>
        /// Fullog
        /// </summary>
        public static void Fulllog()
        {
            // Settings must be initialised before FullLog is applied. With logging off, the call
            // does nothing.
            if (logger == null && !Init()) return;

            LoggerSettings.Settings.FullLog();
        }

        #endregion

        #region ........................ methods ........................ 
        /// <summary>
        /// HINT
        /// </summary>
        /// <param name="message"></param>
        public static void Hint(string message)
        {
            // A hint is a single line written without the separator, the memory figure or the
            // LogWrite lock, and it reaches the listener only when LoggedHint is set.
            if (LoggerSettings.Disposed)
            {
                return;
            }
            if (logger == null && !Init()) return;

            string methodIntro = string.Format("[{0} {1}]|{2}|{3}|",
                Assembly.GetExecutingAssembly().GetName().Name.ToString()
                , Assembly.GetExecutingAssembly().GetName().Version.ToString()
                , DateTime.Now.ToString("yyyyMMdd hh:mm:ss.ffff")
                 , "Hint");

            // Level 2 is the method that called Hint. Its type and name are appended to the intro.
            MethodBase mb = GetSourceMethod(2);
            methodIntro += mb.DeclaringType.Name + "." +
                mb.Name.Replace(".",""); 

            // With a line number the label becomes "Hint(n)", for example "Hint(42)\t: message".
            // Without one it is plain "Hint".
            string lineNumber = GetNumberLine();
            if (string.IsNullOrEmpty(lineNumber))
            {
                Write(LoggerSettings.Settings?.LoggedHint ?? false, string.Format("{0}|Hint\t: {1}", methodIntro, message));
            }
            else
            {
                Write(LoggerSettings.Settings?.LoggedHint ?? false, string.Format("{0}|Hint({2})\t: {1}", methodIntro, message, lineNumber));
            }
        }

        /// <summary>
        /// INFO
        /// </summary>
        public static void Info()
        {
            // With the DistributorController switch on, a bare "DebugInfo|" line also goes to
            // Trace. The logged block is the same in both branches.
            if (ssIntf.Enabled)
            {
                WriteInfo(GetSourceMethod(2), null);
                WriteToTrace(GetSourceMethod(2).Name, "", "DebugInfo|");
            }
            else
            {
                WriteInfo(GetSourceMethod(2), null);
            }
        }

        /// <summary>
        /// INFO
        /// </summary>
        /// <param name="inParams"></param>
        public static void Info(params LoggerParams[] inParams)
        {
            if (ssIntf.Enabled)
            {
                // With the switch on, each parameter also goes to Trace as
                // "DebugInfo|name|value<<".
                if(inParams != null)
                {
                    WriteInfo(GetSourceMethod(2), null, inParams);
                    foreach (var item in inParams)
                    {
                        WriteToTrace(GetSourceMethod(2).Name, "", $"DebugInfo|{item.name}|{item.value}<<");
                    }
                }
                
                WriteInfo(GetSourceMethod(2), null);
                WriteToTrace(GetSourceMethod(2).Name, "", "DebugInfo|");
            }
            WriteInfo(GetSourceMethod(2), null, inParams);
        }
        
        /// <summary>
        /// INFO
        /// </summary>
        /// <param name="message"></param>
        /// <param name="inParams"></param>
        public static void Info(string message, params LoggerParams[] inParams)
        {
            // Returns without logging while settings are disposed.
            if (LoggerSettings.Disposed)
            {
                return;
            }
            // An empty params list is not null, so Info("x") takes the first branch. Only an
            // explicit null array reaches the else branch.
            if (inParams != null)
            {
                WriteInfo(GetSourceMethod(2), message, inParams);
                // Trace copies of the message and of each parameter are sent only when the
                // DistributorController switch is on.
                if (ssIntf.Enabled)
                {
                    WriteToTrace(GetSourceMethod(2).Name, "", $"DebugInfo|Message|{message}");

                    foreach (var item in inParams)
                    {
                        WriteToTrace(GetSourceMethod(2).Name, "", $"DebugInfo|{item.name}|{item.value}<<");
                    }
                }
            }
            else
                WriteInfo(GetSourceMethod(2), message, null);
        }

        /// <summary>
        /// INFO and TRACE
        /// </summary>
        /// <param name="message"></param>
        /// <param name="inParams"></param>
        public static void InfoAndTrace(string message, params LoggerParams[] inParams)
        {
            if (LoggerSettings.Disposed)
            {
                return;
            }
            // Logs the same block as Info(message, ...), but the Trace lines are written whatever
            // the DistributorController switch says.
            if (inParams != null)
            {
                WriteInfo(GetSourceMethod(2), message, inParams);
                WriteToTrace(GetSourceMethod(2).Name, "", $"DebugInfo|Message|{message}");

                foreach (var item in inParams)
                {
                    WriteToTrace(GetSourceMethod(2).Name, "", $"DebugInfo|{item.name}|{item.value}<<");
                }
            }
            else
            {
                WriteInfo(GetSourceMethod(2), message);
                WriteToTrace(GetSourceMethod(2).Name, "", $"DebugInfo|Message|{message}");
            }
        }
        /// <summary>
        /// Warning
        /// </summary>
        /// <param name="inParams"></param>
        public static void Warning(params LoggerParams[] inParams)
        {
            if (LoggerSettings.Disposed)
            {
                return;
            }
            // Warnings are full LogWrite blocks of type "Warning" that reach the listener only
            // when LoggedWarning is set.
            LogWrite(LoggerSettings.Settings?.LoggedWarning ?? false, "Warning", null, GetSourceMethod(2), (inParams != null ? inParams : null));
        }

        /// <summary>
        /// Warning
        /// </summary>
        /// <param name="message"></param>
        /// <param name="inParams"></param>
        public static void Warning(string message, params LoggerParams[] inParams)
        {
            // The message becomes the first parameter, named "Message", so Warning("x", p) logs
            // Message and then p.
            inParams = new LoggerParams[] { new LoggerParams("Message", message) }.Concat(inParams).ToArray();

            if (LoggerSettings.Disposed)
            {
                return;
            }
            LogWrite(LoggerSettings.Settings?.LoggedWarning ?? false, "Warning", null, GetSourceMethod(2), inParams);
        }

        /// <summary>
        /// Frame 0 is this method and frame 1 its direct caller. From a public Logger method, level
        /// 2 is therefore the code that called Logger, and level 3 is one frame further out.
        /// </summary>
        static private MethodBase GetSourceMethod(int level = 2)
        {
            return new StackTrace().GetFrame(level).GetMethod();
        }
        /// <summary>
        /// Metoda
        /// </summary>
        public static DateTime Method()
        {
            // Directly return input timestamp
            DateTime timestamp = System.DateTime.Now;
            // The timestamp is taken before the entry is logged, so a duration computed later by
            // Result(startTime) includes this logging. Any exception from tracing or logging is
            // swallowed and reported as an "isNull" Trace line.
            try
            {
                if (ssIntf.Enabled)
                {
                    // The "+" entry marker goes to Trace only when the DistributorController
                    // switch is on.
                    WriteToTrace(GetSourceMethod(2).Name, "+");
                }
                if (!LoggerSettings.Disposed)
                {
                    LogWrite(LoggerSettings.Settings?.LoggedInputMethod ?? false, "Method", null, GetSourceMethod(2));
                }

            }
            catch
            {

                WriteToTrace(GetSourceMethod(2).Name, "*", "isNull");
            }
            return timestamp;
        }


        /// <summary>
        /// MethodAndTrace
        /// </summary>
        public static DateTime MethodAndTrace()
        {

            // The "+" Trace line is always written, and before the timestamp is taken. Unlike
            // Method(), nothing here catches exceptions.
            WriteToTrace(GetSourceMethod(2).Name, "+");
            // Directly return input timestamp
            DateTime timestamp = System.DateTime.Now;
            if (!LoggerSettings.Disposed)
            {
                LogWrite(LoggerSettings.Settings?.LoggedInputMethod ?? false, "Method", null, GetSourceMethod(2));
            }

            return timestamp;
        }


        /// <summary>
        /// Method
        /// </summary>
        /// <param name="inParams"></param>
        /// <returns></returns>
        public static DateTime Method(params LoggerParams[] inParams)
        {
            // Directly return input timestamp
            DateTime timestamp = System.DateTime.Now;

            if (!LoggerSettings.Disposed)
            {
                LogWrite(LoggerSettings.Settings?.LoggedInputMethod ?? false, "Method", null, GetSourceMethod(2), inParams);
            }

            if (ssIntf.Enabled)
            {
                string _prefixParam = "";
                string _prefixConnector = "";
                // Values are joined with "|" in order, and a null value adds an empty piece:
                // values (null, 5, "a") give "|5|a".
                foreach (var item in inParams)
                {

                    _prefixParam += _prefixConnector + item.value?.ToString();
                    _prefixConnector = "|";
                }
                // This Trace label includes the declaring type, as in "Foo.Run", whereas Method()
                // sends only the method name.
                WriteToTrace(GetSourceMethod(2).DeclaringType.Name + "." + GetSourceMethod(2).Name, "+", _prefixParam);
            }


            return timestamp;
        }


        /// <summary>
        /// MethodAndTrace
        /// </summary>
        /// <param name="inParams"></param>
        /// <returns></returns>
        public static DateTime MethodAndTrace(params LoggerParams[] inParams)
        {

            // Joins values the same way as Method(params), but the Trace line is always written
            // and comes before the timestamp and the log block.
            string _prefixParam = "";
            string _prefixConnector = "";
            foreach (var item in inParams)
            {

                _prefixParam += _prefixConnector + item.value?.ToString();
                _prefixConnector = "|";
            }
            WriteToTrace(GetSourceMethod(2).DeclaringType.Name + "." + GetSourceMethod(2).Name, "+", _prefixParam);

            // Directly return input timestamp
            DateTime timestamp = System.DateTime.Now;
            if (!LoggerSettings.Disposed)
            {
                LogWrite(LoggerSettings.Settings?.LoggedInputMethod ?? false, "Method", null, GetSourceMethod(2), inParams);
            }
            return timestamp;
        }

        /// <summary>
        /// Result
        /// </summary>
        public static void Result()
        {
            // The block reaches the listener only when LoggedResultMethod is set. The "-" exit
            // marker goes to Trace only with the switch on, and only while settings are not
            // disposed.
            if (!LoggerSettings.Disposed)
            {
                LogWrite(LoggerSettings.Settings?.LoggedResultMethod ?? false, "Result", null, GetSourceMethod(2));
                if (ssIntf.Enabled)
                {
                    WriteToTrace(GetSourceMethod(2).DeclaringType.Name + "." + GetSourceMethod(2).Name, "-");
                }
            }
        }


        /// <summary>
        /// ResultAndTrace
        /// </summary>
        public static void ResultAndTrace()
        {
            // The "-" line is written first and always. A failure in the log block is swallowed
            // and reported on Trace under modulName().
            WriteToTrace(GetSourceMethod(2).DeclaringType.Name + "." + GetSourceMethod(2).Name, "-");
            try
            {
                if (!LoggerSettings.Disposed)
                {
                    LogWrite(LoggerSettings.Settings?.LoggedResultMethod ?? false, "Result", null, GetSourceMethod(2));
                }
            }
            catch
            {
                WriteToTrace(modulName(), "*", "isNull");
            }
        }

        /// <summary>
        /// Level 3 skips this helper. When called from ResultAndTrace, it names the caller of
        /// ResultAndTrace as "Type.Method", with dots removed from the method name.
        /// </summary>
        static private string modulName()
        {
            
            MethodBase methodBase = GetSourceMethod(3);
            string methodName = methodBase.DeclaringType.Name + "." +
                methodBase.Name.Replace(".",""); 

            return methodName;
        }

        /// <summary>
        /// Result
        /// </summary>
        /// <param name="startTime"></param>
        public static void Result(DateTime startTime)
        {
            // The exit marker goes to Trace before the block, and only with the switch on.
            if (ssIntf.Enabled)
            {
                WriteToTrace(GetSourceMethod(2).DeclaringType.Name + "." + GetSourceMethod(2).Name, "-");
            }


            // Duration prepends the elapsed time to an empty array, so the block has a single
            // "Duration (ms)" variable.
            LoggerParams[] prm = new LoggerParams[0];
            prm = Duration(startTime, prm);
            LogWrite(LoggerSettings.Settings.LoggedResultMethod, "Result", null, GetSourceMethod(), prm);
        }

        /// <summary>
        /// Result
        /// </summary>
        /// <param name="startTime"></param>
        public static void ResultAndTrace(DateTime startTime)
        {
            // The "-" Trace line is always written, and before the duration is measured.
            WriteToTrace(GetSourceMethod(2).DeclaringType.Name + "." + GetSourceMethod(2).Name, "-");
            LoggerParams[] prm = new LoggerParams[0];
            prm = Duration(startTime, prm);
            LogWrite(LoggerSettings.Settings.LoggedResultMethod, "Result", null, GetSourceMethod(), prm);
        }

        /// <summary>
        /// Result
        /// </summary>

        /// <param name="inParams"></param>
        public static void Result(params LoggerParams[] inParams)
        {
            // Logs the given parameters as a Result block, with no duration and no Trace line.
            LogWrite(LoggerSettings.Settings.LoggedResultMethod, "Result", null, GetSourceMethod(), inParams);
        }

        /// <summary>
        /// ResultAndTrace
        /// </summary>

        /// <param name="inParams"></param>
        public static void ResultAndTrace(params LoggerParams[] inParams)
        {
            // The separator is added only after some text has built up, so leading null or empty
            // values drop out: (null, "a", "b") gives "a|b", where Method(params) would give
            // "|a|b".
            string _prefixParam = "";
            foreach (var item in inParams)
            {
                if (!string.IsNullOrEmpty(_prefixParam))
                {
                    _prefixParam += "|";
                }
                _prefixParam += item.value?.ToString();
            }
            WriteToTrace(GetSourceMethod(2).DeclaringType.Name + "." + GetSourceMethod(2).Name, "-", _prefixParam);
            LogWrite(LoggerSettings.Settings.LoggedResultMethod, "Result", null, GetSourceMethod(), inParams);
        }

        /// <summary>
        /// Result
        /// </summary>
        /// <param name="startTime"></param>
        /// <param name="inParams"></param>
        public static void Result(DateTime startTime, params LoggerParams[] inParams)
        {
            
            // The duration comes first and the caller's parameters follow, so the Trace copy below
            // also starts with the duration value.
            inParams = Duration(startTime, inParams);
            LogWrite(LoggerSettings.Settings.LoggedResultMethod, "Result", null, GetSourceMethod(), inParams);

            if (ssIntf.Enabled)
            {
                string _prefixParam = "";
                string _prefixConnector = "";
                foreach (var item in inParams)
                {

                    _prefixParam += _prefixConnector + item.value?.ToString();
                    _prefixConnector = "|";
                }
                WriteToTrace(GetSourceMethod(2).DeclaringType.Name + "." + GetSourceMethod(2).Name, "-", _prefixParam);
            }
        }

        /// <summary>
        /// ResultAndTrace
        /// </summary>
        /// <param name="startTime"></param>
        /// <param name="inParams"></param>
        public static void ResultAndTrace(DateTime startTime, params LoggerParams[] inParams)
        {
            // The Trace text is built before Duration is added, so it carries only the caller's
            // values, while the log block starts with "Duration (ms)".
            string _prefixParam = "";
            foreach (var item in inParams)
            {
                if (!string.IsNullOrEmpty(_prefixParam))
                {
                    _prefixParam += "|";
                }
                _prefixParam += item.value?.ToString();
            }
            WriteToTrace(GetSourceMethod(2).DeclaringType.Name + "." + GetSourceMethod(2).Name, "-", _prefixParam);
            inParams = Duration(startTime, inParams);
            LogWrite(LoggerSettings.Settings.LoggedResultMethod, "Result", null, GetSourceMethod(), inParams);
        }

        /// <summary>
        /// Returns a new array with "Duration (ms)" first, taken from the local clock difference: a
        /// call 1.5 s after startTime gives "1500". inParams must not be null, because Concat does
        /// not accept it.
        /// </summary>
        static private LoggerParams[] Duration(DateTime startTime, params LoggerParams[] inParams)
        {
            TimeSpan ts = System.DateTime.Now - startTime;
            LoggerParams duration = new LoggerParams("Duration (ms)", ts.TotalMilliseconds.ToString());
            return new LoggerParams[] { duration }.Concat(inParams).ToArray();
        }

        /// <summary>
        /// Params
        /// </summary>
        /// <param name="methodName"></param>
        /// <param name="inParams"></param>
        public static void Params(string methodName, params LoggerParams[] inParams)
        {
            // An empty name falls back to "Params". The name takes the place of the type field in
            // the prefix, and with no MethodBase the header reads "MethodLogger()".
            if (string.IsNullOrEmpty(methodName))
                methodName = "Params";
            LogWrite(LoggerSettings.Settings.LoggedParams, methodName, null, null, inParams);
        }

        /// <summary>
        /// Params
        /// </summary>
        /// <param name="inParams"></param>
        public static void Params(params LoggerParams[] inParams)
        {
            Params("Params", inParams);
        }

        /// <summary>
        /// Exception
        /// </summary>
        /// <param name="exc"></param>
        /// <param name="showErrorOrThrow"></param>
        public static void Exception(Exception exc, bool showErrorOrThrow = false)
        {
            // Level 3 names the method one frame above the caller of Exception. That method is
            // used both in the log header and in the name passed to FailException.
            MethodBase methodBase = GetSourceMethod(3);
            LogWrite(LoggerSettings.Settings.LoggedException, "Exception", exc, methodBase);
            // If both flags are set, the error goes to ValvivexContainer.FailException. If only
            // showErrorOrThrow is set, the exception is rethrown. If showErrorOrThrow is false, it
            // is only logged.
            if (ShowErrorRequested & showErrorOrThrow)
            {
                try
                {
                    ValvivexContainer.FailException(exc, methodBase.DeclaringType.Name + "." + methodBase.Name.Replace(".", ""), new StackTrace(true));
                }
                catch
                {
                    throw;
                }
            }
            if (!ShowErrorRequested & showErrorOrThrow)
            {
                throw exc;
            }
        }

        /// <summary>
        /// Exception
        /// </summary>
        /// <param name="exc"></param>
        /// <param name="inParams"></param>
        public static void Exception(Exception exc, params LoggerParams[] inParams)
        {

            // Same frame choice as the overload above.
            MethodBase methodBase = GetSourceMethod(3);
            LogWrite(LoggerSettings.Settings.LoggedException, "Exception", exc, methodBase, inParams);
            // There is no opt-out flag here: the exception is always either passed to
            // FailException or rethrown, so code after this call runs only if FailException
            // returns.
            if (ShowErrorRequested)
            {
                try
                {
                    ValvivexContainer.FailException(exc, methodBase.DeclaringType.Name + "." + methodBase.Name.Replace(".", ""), new StackTrace(true));
                }
                catch
                {
                    throw;
                }
            }
            else
                throw exc;
        }

        /// <summary>
        /// Result
        /// </summary>
        /// <param name="exc"></param>
        /// <param name="showErrorOrThrow"></param>
        /// <param name="inParams"></param>
        public static void Exception(Exception exc, bool showErrorOrThrow, params LoggerParams[] inParams)
        {
            MethodBase methodBase = GetSourceMethod(3);
            LogWrite(LoggerSettings.Settings.LoggedException, "Exception", exc, methodBase, inParams);
            // Returns right after FailException. With showErrorOrThrow false, the exception is
            // only logged, whatever ShowErrorRequested says.
            if (ShowErrorRequested & showErrorOrThrow)
            {
                ValvivexContainer.FailException(exc, methodBase.DeclaringType.Name + "." + methodBase.Name.Replace(".", ""), new StackTrace(true));
                return;
            }
            if (!ShowErrorRequested & showErrorOrThrow)
            {
                throw exc;
            }
        }

        /// <summary>
        /// Způsob odchvaty a kontroly výjimky bude determinován proměnou ShowErrorRequested
        /// bude zvolen jeden ze dvou postupů
        /// -TRUE ->  Použije se lib.ValvivexContainer.FailException()
        /// -FALSE -> Znovu se hodí exception na proceduru pro další zpracování pro další event manageri na chybu
        /// </summary>
        public static bool ShowErrorRequested = true;

        /// <summary>
        /// Datová struktura pro logování http zprávy REQUEST
        /// </summary>
        /// <param name="request"></param>
        /// <param name="data"></param>
        public static void HttpRequest(WebRequest request, byte[] data)
        {
            // LoggerEx.Add returns the array to continue with, so each result is assigned back to
            // p. Entries appear in the log in this order.
            LoggerParams[] p = new LoggerParams[0];

            p = LoggerEx.Add(p, "-->Request.Timeout", request.Timeout);
            p = LoggerEx.Add(p, "-->Request.Method", request.Method);
            p = LoggerEx.Add(p, "-->Request.AuthenticationLevel", request.AuthenticationLevel);
            if (request.ContentType != null)
                p = LoggerEx.Add(p, "-->Request.ContentType", request.ContentType);
            if (request.ContentType != null)
                p = LoggerEx.Add(p, "-->Request.ContentLength", request.ContentLength);
            p = LoggerEx.Add(p, "-->Request.Uri", request.RequestUri);
            foreach (var h in request.Headers.AllKeys)
            {
                var val = request.Headers[h].ToString();
                // A header whose name contains "Authorization" keeps only the text before the
                // first space: "Bearer abc" becomes "Bearer ***********". A value with no space
                // becomes only asterisks, because Math.Max raises IndexOf's -1 to 0.
                if (h.Contains("Authorization"))
                {
                    int x = Math.Max(val.IndexOf(' '), 0);
                    p = LoggerEx.Add(p, "<--Request.Headers.Authorization", val.Substring(0, x) + " ***********");
                }
                else
                {
                    p = LoggerEx.Add(p, "-->Request.Headers." + h, val);
                }
            }

            // The body is decoded as UTF-8 whatever ContentType says. A null data array is
            // logged as null.
            p = LoggerEx.Add(p, "-->Request.Data", data == null ? null : Encoding.UTF8.GetString(data));
            // Request blocks go to the listener whatever the settings say, and are flushed
            // straight away.
            LogWrite(true, "WebRequest", null, GetSourceMethod(), p);

            Flush();
        }

        /// <summary>
        /// Načtení hlavičky v odpovědi na request
        /// </summary>
        /// <param name="response"></param>
        /// <returns></returns>
        static private LoggerParams[] HttpResponseHeaderReader(WebResponse response)
        {
            // Status and headers are read through HttpWebResponse. For any other WebResponse the
            // cast throws, the catch swallows it, and an empty array is returned. A failure
            // partway keeps the entries added so far.
            LoggerParams[] p = new LoggerParams[0];

            try
            {
                HttpWebResponse httpResponse = (HttpWebResponse)response;
                p = LoggerEx.Add(p, "<--Response.StatusCode", (int)httpResponse.StatusCode);
                p = LoggerEx.Add(p, "<--Response.ContentLength", response.ContentLength);
                p = LoggerEx.Add(p, "<--Response.ContentType", response.ContentType);
                p = LoggerEx.Add(p, "<--Response.ResponseUri", response.ResponseUri);
                p = LoggerEx.Add(p, "<--Response.IsFromCache", response.IsFromCache);
                // The loop stops once the array holds 100 entries, counting the five fixed ones,
                // so at most 95 headers are logged.
                foreach (var h in response.Headers.AllKeys)
                {
                    var val = response.Headers[h].ToString();
                    p = LoggerEx.Add(p, "<--Response.Headers." + h, val);
                    // Max <== HTTP header není typicky víc než jednotky
                    if (p.Length == 100) break;
                }

            }
            catch { }
            return p;
        }

        /// <summary>
        /// Zaloguje a vrátí texovou odpověď
        /// Naučil, že čtení aktivuje toto
        /// https://docs.microsoft.com/cs-cz/dotnet/api/system.net.httpwebresponse.characterset?view=netcore-3.1
        /// </summary>
        /// <param name="response"></param>
        /// <returns></returns>
        static public string HttpResponse(WebResponse response, DateTime? timestamp = null)
        {
            string s = null;
            // A null response returns null and logs nothing.
            if (response == null)
                return s;
            LoggerParams[] prm = HttpResponseHeaderReader(response);

            // The duration is measured from the optional timestamp given by the caller.
            prm = LoggerEx.Add(prm, "<--Response.Duration (ms)", LoggerEx.Duration(DateTime.Now, timestamp));

            try
            {
                // The body is decoded as UTF-8 whatever charset the response declares, and the
                // reader disposes the stream after reading.
                using (StreamReader sr = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                {
                    s = sr.ReadToEnd();
                }
            }
            finally
            {//  https://msdn.microsoft.com/cs-cz/library/246kxz56(v=vs.100).aspx
                // The finally block logs the headers even when reading fails; the read exception
                // still reaches the caller.
                if (s != null)
                {
                    string txt = null;
                    // A negative limit turns shortening off. Otherwise a body at least as long as
                    // the limit keeps limit/2 characters from each end: with a limit of 1000 and a
                    // 5000-character body, the log gets 500 + marker + 500, and the marker reports
                    // 4000.
                    if (LoggerSettings.Settings.LoggerResponseContentSize < 0 || s.Length < LoggerSettings.Settings.LoggerResponseContentSize)
                    {
                        txt = s;
                    }
                    else
                    {
                        int c = LoggerSettings.Settings.LoggerResponseContentSize / 2;
                        System.Text.StringBuilder sb = new System.Text.StringBuilder();
                        sb.Append(s.Substring(0, c));
                        sb.AppendLine("");
                        sb.AppendLine(Environment.NewLine);
                        sb.AppendLine($" <!-- ... (zkráceno o {s.Length - c * 2} B) ... -->");
                        sb.AppendLine(Environment.NewLine);
                        sb.AppendLine("");
                        sb.Append(s.Substring(s.Length - c, c));
                        txt = sb.ToString();
                    }
                    prm = LoggerEx.Add(prm, "<--Response.Data", txt);
                }
                // Blocks from this method reach the listener regardless of LoggedHttpResponse.
                LogWrite(true, "WebResponse", null, GetSourceMethod(), prm);
            }
            // The caller gets the full, unshortened body.
            return s;
        }

        /// <summary>
        /// Strojově čitelná odpovíď
        /// </summary>
        /// <param name="response"></param>
        /// <returns></returns>
        static public ResponseData HttpResponseData(WebResponse response)
        {
            if (response == null)
                return null;

            ResponseData data = new ResponseData();

            LoggerParams[] p = HttpResponseHeaderReader(response);

            try
            {
                // The whole body is stored in ResponseBody and logged in full, without the size
                // limit that HttpResponse applies.
                using (StreamReader sr = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                {
                    data.ResponseBody = sr.ReadToEnd();
                }

            }
            finally
            {//  https://msdn.microsoft.com/cs-cz/library/246kxz56(v=vs.100).aspx
                if (data != null)
                {
                    p = LoggerEx.Add(p, "<--Response.Data", data.ResponseBody);
                }
                // Unlike HttpResponse, this block is gated by LoggedHttpResponse.
                LogWrite(LoggerSettings.Settings.LoggedHttpResponse, "WebResponse", null, GetSourceMethod(), p);
            }
            return data;
        }

        /// <summary>
        /// Vrací jako binární data
        /// </summary>
        /// <param name="response"></param>
        /// <returns></returns>
        static public MemoryStream HttpResponseBinary(WebResponse response, bool loggerResponseContent, DateTime? startTime = null)
        {
            MemoryStream data = new MemoryStream();

            // A null response returns null.
            if (response == null)
                return null;

            LoggerParams[] p = HttpResponseHeaderReader(response);
            p = LoggerEx.Add(p, "<--Response.Duration (ms)", LoggerEx.Duration(DateTime.Now, startTime).TotalMilliseconds);
            
            try
            {
                // CopyTo leaves the stream positioned at its end, so callers must rewind it before
                // reading.
                response.GetResponseStream().CopyTo(data);
            }
            finally
            {//  https://msdn.microsoft.com/cs-cz/library/246kxz56(v=vs.100).aspx
                p = LoggerEx.Add(p, "<--Response.Stream.Size", data.Length);
                // The byte count is always logged, while the body text is added only when the
                // caller asks for it.
                if (loggerResponseContent)
                {
                    string txt = null;
                    // Here the limit counts bytes: with a limit of 1000 and a 5000-byte body, the
                    // first and last 500 bytes are decoded as UTF-8 around a marker reporting
                    // 4000.
                    if (LoggerSettings.Settings.LoggerResponseContentSize < 0 || (int)data.Length < LoggerSettings.Settings.LoggerResponseContentSize)
                    {
                        // GetBuffer exposes the internal array, which can be longer than the data,
                        // so decoding is bounded by Length.
                        txt = Encoding.UTF8.GetString(data.GetBuffer(), 0, (int)data.Length);
                    }
                    else
                    {
                        int c = LoggerSettings.Settings.LoggerResponseContentSize / 2;
                        System.Text.StringBuilder sb = new System.Text.StringBuilder();
                        sb.Append(Encoding.UTF8.GetString(data.GetBuffer(), 0, c));
                        sb.AppendLine("");
                        sb.AppendLine(Environment.NewLine);
                        sb.AppendLine($" <!-- ... (zkráceno o {(int)data.Length - c * 2} B) ... -->");
                        sb.AppendLine(Environment.NewLine);
                        sb.AppendLine("");
                        sb.Append(Encoding.UTF8.GetString(data.GetBuffer(), (int)data.Length - c, c));
                        txt = sb.ToString();
                    }
                    p = LoggerEx.Add(p, "<--Response.Data", txt);
                }
                LogWrite(LoggerSettings.Settings.LoggedHttpResponse, "WebResponse", null, GetSourceMethod(), p);
            }
            return data;
        }

        /// <summary>
        /// Used memory state
        /// </summary>
        /// <returns></returns>
        static private string UsedMemory()
        {


            // Shows private bytes in thousands with group separators and a literal " K":
            // 123,456,789 bytes prints as "123,457 K", with the separator taken from the current
            // culture. Change is measured from the previous call, so the first call reports the
            // full amount.
            Process process = System.Diagnostics.Process.GetCurrentProcess();
            string s = $"Current: {string.Format("{0:#,0, K}", process.PrivateMemorySize64)}, Change: {string.Format("{0:#,0, K}", process.PrivateMemorySize64 - lastUsingMemoryValue)}";
            // LogWrite calls this inside its lock, so reading and storing the previous value
            // happen together for each block.
            lastUsingMemoryValue = process.PrivateMemorySize64;
            process = null;
            return s;
        }
        static long lastUsingMemoryValue = 0;                                     // remembers the last value of used of memory

        /// <summary>
        /// Safe kopie objektu
        /// </summary>
        /// <param name="sourceXml"></param>
        /// <param name="pathForHiden"></param>
        /// <returns></returns>
        static public XmlDocument SafeXml(XmlDocument sourceXml, params string[] pathForHiden)
        {
            // The given document is changed in place and returned. For each XPath only the first
            // matching node is masked, and paths with no match are ignored.
            foreach (string path in pathForHiden)
            {
                if (sourceXml.SelectSingleNode(path) != null)
                {
                    sourceXml.SelectSingleNode(path).InnerText = "**************";
                }

            }

            return sourceXml;
        }

        /// <summary>
        /// SaveXml
        /// </summary>
        /// <param name="sourceXml"></param>
        /// <param name="pathForHiden"></param>
        /// <returns></returns>
        static public XmlDocument SafeXml(string sourceXml, params string[] pathForHiden)
        {

            XmlDocument xd = new XmlDocument();

            try
            {
                // A null or empty string gives an empty document with nothing to mask.
                if (!string.IsNullOrEmpty(sourceXml))
                    xd.LoadXml(sourceXml);

                return SafeXml(xd, pathForHiden);
            }
            catch (Exception ex)
            {
                // With showErrorOrThrow false, a parse error is only logged, and the document is
                // returned without masking.
                Exception(ex, false);
                return xd;
            }
        }

        #endregion

    }



    /// <summary>
    /// Xml kopie odpovědi
    /// </summary>
    [ComVisible(false)]
    public class ResponseData
    {
        /// <summary>
        /// HTTP kód response
        /// </summary>
        public int? ResponseCode { get; set; } = null;
        /// <summary>
        /// Vlastní zpráva v response
        /// </summary>
        public string ResponseBody { get; set; }
    }
}
