/*
 * Collects diagnostic lines from the rest of the program and writes them, pipe-separated and
 * tagged with assembly name, version, timestamp and entry kind, to the console and, when the
 * matching LoggerSettings flag allows, to a LoggerTraceListener. Most public overloads check
 * LoggerSettings.Disposed and an allowWrite flag or BooleanSwitch, find the calling method by
 * walking the stack in GetSourceMethod, and pass named LoggerParams values to LogWrite. LogWrite
 * runs Init on first use (while the cached settings field is null) and, under one lock, writes a
 * separator, the caller's signature, each parameter and any exception details. Both Write
 * overloads shorten very long text for the console. Method and HttpRequest return a start time
 * that the Result and HttpResponse overloads turn into a duration entry, and Release clears the
 * cached settings so the next write initializes again.
 */
using System;
using System.Data.Common;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml;
using valvivex.isin.Tools;
using valvivex.lib;
using valvivex.isin;

namespace valvivex.isin.logger
{
    /// <summary>
    /// Static and hidden from COM; all its state is shared process-wide, and only the block inside
    /// LogWrite is serialized, so other writers such as Hint and WriteToTrace can interleave with
    /// it.
    /// </summary>
    [ComVisible(false)]
    public static class Logger
    {
        /// <summary>
        /// Raised with the path of a file that could not be deleted; handlers run synchronously on
        /// the thread that raises it.
        /// </summary>
        public static event Action<string> OnFileDeleteFailed;

        /// <summary>
        /// A C# event can only be invoked from its declaring type, so this internal method is how
        /// other code in the assembly triggers OnFileDeleteFailed.
        /// </summary>
        internal static void RaiseFileDeleteFailed(string filePath)
        {
            // With no subscribers the null-conditional call does nothing, so raising is harmless
            // when nobody listens.
            OnFileDeleteFailed?.Invoke(filePath);
        }

        #region Atributes

        /// <summary>
        /// Přepínač zapnutí protokolování.
        /// </summary>
        public static BooleanSwitch ssLoggerEnabled = new BooleanSwitch(typeof(Logger).Name.ToLowerInvariant(), $"Protokoluje se rozhraní {typeof(Logger)}", "1");
        
        /// <summary>
        /// Guards the multi-line output of LogWrite so that the separator, signature, variable and
        /// exception lines of one entry stay together when several threads log at once.
        /// </summary>
        private static object _lock = new object();

        /// <summary>
        /// Decides what Exception and WebException do when the caller asks to show or throw. When
        /// true, the error goes to ValvivexContainer.FailException. When false, the exception is
        /// thrown again.
        /// </summary>
        public static bool ShowErrorRequested = true;
        
        /// <summary>
        /// Receives the lines whose writeToLog flag is true; the console receives every line from
        /// Write regardless of that flag.
        /// </summary>
        static LoggerTraceListener Listener { get; set; } = new LoggerTraceListener();

        /// <summary>
        /// Cached result of LoggerOff; once it becomes true it is never re-evaluated, so logging
        /// stays off for the rest of the process.
        /// </summary>
        static bool _logoff { get; set; } = false;

        /// <summary>
        /// Zda logovat nic
        /// </summary>
        public static bool LoggerOff
        {
            // While the cached value is false the switch and configuration are read on every
            // access, so turning logging off later takes effect, but turning it back on does not.
            get
            {
                // Logging counts as off when the BooleanSwitch is disabled or the configuration
                // value LoggerOff equals "1"; a missing key defaults to "0".
                if (!_logoff)
                    _logoff = !ssLoggerEnabled.Enabled || ConfigHelper.LoadString("LoggerOff", "0") == "1";
                return _logoff;
            }
        }
        
        /// <summary>
        /// Cached settings instance; null means Init has not yet succeeded or Release has run, and
        /// LogWrite, WriteInfo, Hint and Fulllog call Init when they see null.
        /// </summary>
        static LoggerSettings logger { get; set; } = null;
        
        #endregion

        #region private
        /// <summary>
        /// Private memory reported by the previous UsedMemory call; it starts at 0, so the first
        /// report's Change equals its Current value.
        /// </summary>
        static long lastUsingMemoryValue = 0;

        /// <summary>
        /// Central writer used by nearly every public entry; writeToLog decides whether lines also
        /// reach the listener, methodType becomes the third header field, and a null methodBase
        /// yields the placeholder name and no signature.
        /// </summary>
        private static void LogWrite(bool writeToLog, string methodType, Exception exc, MethodBase methodBase, params LoggerParams[] param)
        {
            // After the settings are disposed nothing is written, not even to the console, and
            // Init is not retried.
            if (LoggerSettings.Disposed)
                return;

            //nutný zapsat řidlič
            if (logger == null)
                if (!Init())
                    return;
            // Majitel|datetime|type
            var rLogHeader = $"[{Assembly.GetExecutingAssembly().GetName().Name} {Assembly.GetExecutingAssembly().GetName().Version}]|{DateTime.Now.ToString("yyyyMMdd HH:mm:ss.ffff")}|{methodType}";
            // Placeholder used by Params and other callers that pass no method, so the signature
            // field is never empty.
            var methodName = "MethodLogger";
            // Dots are removed from the member name, so a constructor named ".ctor" is written as
            // "ctor" and the header keeps its "Type.Member" shape.
            if (methodBase != null)
                methodName = methodBase.DeclaringType.Name + "." + methodBase.Name.Replace(".", "");

            // Signature text is built from reflection metadata rather than the caller's actual
            // argument values, which go in separate Variable lines.
            var methodParams = "";
            if (methodBase != null)
            {
                foreach (var par in methodBase.GetParameters())
                {
                    // Output parameters get an "out " prefix; parameters that report IsRetval get
                    // a "ref " prefix.
                    if (par.IsOut) methodParams += "out ";
                    if (par.IsRetval) methodParams += "ref ";

                    // For a method (string a, int b) the result is "System.String a, System.Int32
                    // b"; the comma is skipped after the parameter whose Position is the last
                    // index.
                    methodParams += par.ParameterType?.ToString() + " " + par.Name;
                    if (par.Position != methodBase.GetParameters().Count() - 1) methodParams += ", ";
                }
            }

            // Everything below runs under _lock; Init above is outside it, so two threads can both
            // see a null logger and both run Init.
            lock (_lock)
            {
                // The separator goes to the console every time and to the listener only when
                // LoggedSeparator is set; missing settings count as false.
                Write((LoggerSettings.Settings?.LoggedSeparator ?? false), $"{rLogHeader}|-----------: --------------------------------------------------------------------------------------------------------");
                // Looked up inside the lock so the line number belongs to the same entry as the
                // signature printed next.
                var numberLine = GetNumberLine();
                string useMem = "";
                // Memory figures are added only when LoggedMemory is on, because UsedMemory also
                // updates lastUsingMemoryValue and so changes the next Change figure.
                if (LoggerSettings.Settings?.LoggedMemory ?? false)
                    useMem = ", memory: " + UsedMemory();
                // A null or empty line number, which happens when the stack has no file
                // information, selects the shorter format without the line field.
                if (string.IsNullOrEmpty(numberLine))
                    Write(writeToLog, "{0}|Method name:\t{1}({2}) {3}", rLogHeader, methodName, methodParams, useMem);
                else
                    Write(writeToLog, "{0}|Method name:\t{1}({2}) {3}, line: {4}", rLogHeader, methodName, methodParams, useMem, numberLine);

                //Param
                if (param != null)
                    foreach (var p in param)
                        if (p != null)
                            if (p.value != null)
                                Write(writeToLog, $"{rLogHeader}|Variable:\t\t{p.name}: >>{p.value.ToString().Replace(Environment.NewLine, "")}<<");
                            else
                                Write(writeToLog, $"{rLogHeader}|Variable:\t\t{p.name}: >>null<<");

                // Exception details are written only when an exception was passed; the Info,
                // Warning, Method, Result and Http entries pass null and skip this block.
                if (exc != null)
                {
                    // Wraps the exception to obtain the response URI, error code and response
                    // content that the following lines print.
                    WebExceptionInfo exceptionInfo = new WebExceptionInfo(exc);
                    
                    // Each detail line reaches the listener only when LoggedException is set,
                    // which defaults to true when no settings exist; the console receives every
                    // line regardless.
                    Write(LoggerSettings.Settings?.LoggedException ?? true, "{0}|Response.Source\t: {1}", rLogHeader, exc.Source?.ToString().Trim());
                    // The URI line is kept out of the listener when the exception carries no
                    // response URI, but Write still prints it to the console.
                    Write((LoggerSettings.Settings?.LoggedException ?? true) && exceptionInfo.ResponseUri().IsNotNullOrEmpty(), "{0}|Response.Uri\t\t: {1}", rLogHeader, exceptionInfo.ResponseUri());
                    Write(LoggerSettings.Settings?.LoggedException ?? true, "{0}|Response.Method\t: {1}", rLogHeader, exc.TargetSite?.Name);
                    Write(LoggerSettings.Settings?.LoggedException ?? true, "{0}|Response.ErrorCode\t: {1}", rLogHeader, exceptionInfo.ErrorCode);
                    Write(LoggerSettings.Settings?.LoggedException ?? true, "{0}|Response.Errors\t: {1}", rLogHeader, exc.Message);
                    Write(LoggerSettings.Settings?.LoggedException ?? true, "{0}|Response.Content\t: {1}", rLogHeader, exceptionInfo.ExceptionContent);
                    // Each newline in the stack trace is replaced by a new header plus a Trace
                    // label, so every frame becomes a separate tagged line in the log.
                    Write(LoggerSettings.Settings?.LoggedException ?? true, "{0}|Response.Trace\t\t\t: {1}", rLogHeader, exc.StackTrace?.ToString().Replace(Environment.NewLine, Environment.NewLine + $"{rLogHeader}|Trace\t\t: "));
                    // Also emits a short line to System.Diagnostics.Trace with the "*" marker, so
                    // exceptions are visible to trace listeners even when the log file is off.
                    WriteToTrace(methodName, "*", exc.Message);
                }
            }
        }
        
        /// <summary>
        /// Writes one line to System.Diagnostics.Trace as
        /// "[assembly]|{type}{method}|{time}|{message}"; type is a one-character marker such as
        /// "+", "-" or "*" that is placed directly before the method name, for example
        /// "+Order.Save".
        /// </summary>
        private static void WriteToTrace(string methodName, string type, string message = "")
        {
            StringBuilder traceLine = new StringBuilder();
            try
            {
                traceLine.Append("[").Append(Assembly.GetExecutingAssembly().GetName().Name).Append("]")
                    .Append("|").Append(type).Append(methodName).Append("|")
                    .Append(DateTime.Now.ToString("s")).Append("|")
                    .Append(message);
                System.Diagnostics.Trace.WriteLine(traceLine.ToString());
            }
            catch (Exception Err)
            {
                // If building or writing the line fails, a fallback line carrying the failure
                // message is written instead, so a trace call never throws to its caller.
                System.Diagnostics.Trace.WriteLine($"[{Assembly.GetExecutingAssembly().GetName().Name}]|*|{Err.Message}|{DateTime.Now.ToString("s")}|");
            }
            finally
            {
                // Clearing in finally runs on both the normal and the failure path.
                traceLine.Clear();
            }
        }

        /// <summary>
        /// Bude fungovat pouze v debugu
        /// </summary>
        /// <returns></returns>
        private static string GetNumberLine()
        {
            // The true argument asks for file and line information, which exists only when symbol
            // files are available.
            StackTrace frame = new StackTrace(true);
            // Set on the first frame outside this file; the loop checks it at the start of the
            // next pass and stops, so the value from that frame is kept.
            bool logFrame = false;
            string lineNumber = string.Empty;
            try
            {
                // Frames are read from the innermost outward, so the first one whose text lacks
                // "Logger.cs" is the nearest caller outside this class; if every frame contains
                // that name, the text of the last frame is returned unchanged.
                for (int i = 0; i < frame.FrameCount; i++)
                {
                    if (logFrame)
                        break;
                    lineNumber = frame.GetFrame(i).ToString();
                    if (!lineNumber.Contains("Logger.cs"))
                    {
                        logFrame = true;
                        // Takes the fifth colon-separated segment of the frame text; when that
                        // segment does not exist the exception is caught below and null is
                        // returned.
                        lineNumber = lineNumber.Split(':')[4];
                    }
                }
            }
            catch
            {
                // Null is handled by callers the same way as an empty string, choosing the format
                // without a line number.
                lineNumber = null;
            }
            return lineNumber;
        }




        /// <summary>
        /// Zápis zprávy do konzole a případně do logu
        /// </summary>
        /// <param name="messageToLog">Text zprávy</param>
        static void Write(bool writeToLog, string messageToLog)
        {
            // The console gets a shortened copy while the listener gets the original messageToLog,
            // so the full text survives in the log file.
            string messageToLogOut = messageToLog;

            // Shortening applies only when LoggerResponseContentSize is not negative and the
            // message exceeds 5120 characters; for a 6000-character message the console shows the
            // first 1024 characters, a marker and the last 1024.
            if (LoggerSettings.Settings.LoggerResponseContentSize > -1 && messageToLogOut.Length > 5120)
            {
                StringBuilder str = new StringBuilder();
                str.Append(messageToLogOut.Substring(0, 1024));
                str.AppendLine("");
                str.AppendLine("");
                str.AppendLine(" ... (zkráceno) ... ");
                str.AppendLine("");
                str.Append(messageToLogOut.Substring(messageToLogOut.Length - 1024, 1024));
                messageToLogOut = str.ToString();
            }
            Console.WriteLine(messageToLogOut);
            if (writeToLog)
                Listener.WriteLine(messageToLog);
        }

        /// <summary>
        /// Zápis zprávy do konzole a případně do logu
        /// </summary>
        /// <param name="messageToLog">Text zprávy</param>
        static void Write(bool writeToLog, string messageToLog, params object[] args)
        {
            // Unlike the single-string overload, this one shortens individual string arguments,
            // not the formatted result, so a long format string with short arguments is printed in
            // full.
            string messageToLogOut = messageToLog;

            // argsOut refers to the same array as args, so replacing an element below also changes
            // what string.Format receives for the listener, and the caller's array too.
            var argsOut = args;

            // Same rule as the other overload: with a negative LoggerResponseContentSize no
            // argument is shortened; otherwise only string arguments longer than 5120 characters
            // are.
            if (LoggerSettings.Settings.LoggerResponseContentSize > -1)
            {
                var argOutIdx = 0;
                foreach (var arg in argsOut)
                {
                    if (arg is string messageToLogStr)
                    {
                        if (messageToLogStr.Length > 5120)
                        {
                            StringBuilder str = new StringBuilder();
                            str.Append(messageToLogStr.Substring(0, 1024));
                            str.AppendLine("");
                            str.AppendLine("");
                            str.AppendLine(" ... (zkráceno) ...");
                            str.AppendLine("");
                            str.Append(messageToLogStr.Substring(messageToLogStr.Length - 1024, 1024));

                            argsOut[argOutIdx] = str.ToString();
                        }
                    }

                    // The index advances for every argument, strings or not, so replacements land
                    // in the right slot.
                    argOutIdx++;
                }
            }

            // The console gets the format string with the possibly shortened arguments.
            Console.WriteLine(messageToLogOut, argsOut);
            if (writeToLog)
                Listener.WriteLine(string.Format(messageToLog, args));
        }

        /// <summary>
        /// Zapíše parametr info
        /// </summary>
        /// <param name="message">Text zprávy</param>
        static void WriteInfo(MethodBase methodBase, string message, LoggerParams[] inParams = null)
        {
            // Initializes before building anything, so when logging is off no header or stack work
            // is wasted.
            if (logger == null)
                if (!Init())
                    return;

            // Majitel|datetime|type
            var header = $"[{Assembly.GetExecutingAssembly().GetName().Name} {Assembly.GetExecutingAssembly().GetName().Version}]|{DateTime.Now.ToString("yyyyMMdd hh:mm:ss.ffff")}|Info|";

            if (methodBase != null)
                header += methodBase.DeclaringType.Name + "." + methodBase.Name.Replace(".", "");
            
            // With parameters present, a non-empty message is prepended as a "Message" parameter
            // so it is printed first among the Variable lines.
            if (inParams != null && inParams.Count() > 0)
            {
                if (!string.IsNullOrEmpty(message))
                    inParams = new[] { new LoggerParams("Message", message) }.Concat(inParams).ToArray();
                // Both branches call LogWrite with the same arguments; methodBase may be null and
                // LogWrite then uses its placeholder name.
                if (methodBase != null)
                    LogWrite(LoggerSettings.Settings?.LoggedInfo ?? false, "Info", null, methodBase, inParams);
                else
                    LogWrite(LoggerSettings.Settings?.LoggedInfo ?? false, "Info", null, null, inParams);
            }
            else if (!string.IsNullOrEmpty(message))
                LogWrite(LoggerSettings.Settings?.LoggedInfo ?? false, "Info", null, methodBase, new LoggerParams("Message", message));
            else
                LogWrite(LoggerSettings.Settings?.LoggedInfo ?? false, "Info", null, methodBase);
        }

        /// <summary>
        /// Inicializace
        /// </summary>
        /// <returns></returns>
        private static bool Init()
        {
            // Returns false without touching settings when logging is off, so callers leave the
            // logger field null and the LoggerOff check runs again on the next write.
            if (LoggerOff)
                return false;

            // Settings are loaded unless Core reports one particular AisType; a null Core gives a
            // null AisType, which does not match, so Load runs.
            if (ComMainStarter.Core?.AisType != "MEDICUS")
                LoggerSettings.Settings.Load();

            // Caching marks initialization as done; later writes skip Init until Release clears
            // it.
            logger = LoggerSettings.Settings;
            
            // When compression is enabled, older logs are handed to a cleaner that disposes itself
            // in its completion callback, so this method does not wait for it.
            if (LoggerSettings.Settings.CompressLog)
            {
                LoggerCleaner zipper = new LoggerCleaner();
                zipper.FindAndCompressOldLog(() => { zipper.Dispose(); });
            }
            
            return true;
        }
        #endregion

        /// <summary>
        /// Writes one more Method entry for the caller while the settings are still active, then
        /// releases them; the cleared field makes the next log call run Init again.
        /// </summary>
        public static void Release()
        {
            Logger.Method();
            LoggerSettings.Release();
            logger = null;
        }

        /// <summary>
        /// Opens the log folder in Explorer only when a path is configured and exists; otherwise it
        /// returns silently.
        /// </summary>
        public static void OpenFolderLogs()
        {
            if (string.IsNullOrEmpty(LoggerSettings.Settings.PathLog))
                return;
            
            if (Directory.Exists(LoggerSettings.Settings.PathLog))
                Process.Start("explorer.exe", LoggerSettings.Settings.PathLog);
        }

        /// <summary>
        /// Provede uložení veškerého dosažitelného logu
        /// </summary>
        public static void Fulllog()
        {
            // Needs initialized settings, because FullLog is invoked on the shared settings
            // object.
            if (logger == null)
                if (!Init())
                    return;

            LoggerSettings.Settings.FullLog();
        }

        /// <summary>
        /// Nastaví skrytá pole
        /// </summary>
        /// <param name="sourceXml"></param>
        /// <returns></returns>
        public static XmlDocument SafeXml(XmlDocument sourceXml, params string[] pathForHiden)
        {
            // Each path is an XPath expression; only the first matching node per path is masked,
            // because SelectSingleNode returns one node, and paths that match nothing are skipped.
            foreach (string path in pathForHiden)
            {
                // The document passed in is changed in place and the same instance is returned, so
                // callers must not expect an unmasked copy afterwards.
                if (sourceXml.SelectSingleNode(path) != null)
                    sourceXml.SelectSingleNode(path).InnerText = "**************";
            }
            return sourceXml;
        }

        /// <summary>
        /// Nastaví skrytá pole
        /// </summary>
        /// <param name="sourceXml"></param>
        /// <returns></returns>
        public static XmlDocument SafeXml(string sourceXml, params string[] pathForHiden)
        {
            // Parses the string and delegates to the XmlDocument overload for masking.
            XmlDocument xmlDoc = new XmlDocument();
            // With no resolver, no external resources referenced by the text are fetched while it
            // loads.
            xmlDoc.XmlResolver = null;
            try
            {
                // A null or empty string skips parsing, and the empty document is passed on for
                // masking.
                if (!string.IsNullOrEmpty(sourceXml))
                    xmlDoc.LoadXml(sourceXml);
                return SafeXml(xmlDoc, pathForHiden);
            }
            catch (Exception Err)
            {
                // Parse errors are logged through Exception with showErrorOrThrow false, so
                // nothing is shown or thrown; the stack walk names SafeXml as the source, since it
                // is the frame two above GetSourceMethod.
                Logger.Exception(Err, false);
                // Whatever the document held when parsing failed is returned, so callers receive a
                // document and no exception.
                return xmlDoc;
            }
        }

        /// <summary>
        /// Textový řetězec s aktuálni pamětí
        /// </summary>
        /// <returns></returns>
        private static string UsedMemory()
        {
            // Reports private bytes of the current process and the difference from the previous
            // call.
            Process proc = Process.GetCurrentProcess();
            // The format "#,0," divides by 1000 and groups digits, followed by a literal " K";
            // 123456789 bytes print as "123,457 K" in a culture using commas for grouping.
            string info = $"Current: {string.Format("{0:#,0, K}", proc.PrivateMemorySize64)}, Change: {string.Format("{0:#,0, K}", proc.PrivateMemorySize64 - lastUsingMemoryValue)}";
            // Stored so the next call's Change figure is measured from this reading.
            lastUsingMemoryValue = proc.PrivateMemorySize64;
            proc = null;
            return info;
        }

        /// <summary>
        /// Vrátí reference na aktuálni metodu
        /// </summary>
        /// <returns></returns>
        private static MethodBase GetSourceMethod(int level = 2)
        {
            // The level counts frames from this method. 0 is GetSourceMethod and 1 is the Logger
            // method that called it, so 2 is that method's caller. A public overload that forwards
            // to another overload of the same name adds a frame, which is skipped here.
            StackTrace stackTrace = new StackTrace();
            // Example: a call to Info("x") forwards to Info(true, "x"), which calls this with
            // level 2; frame 2 is the one-argument Info in Logger with the same name as frame 1,
            // so level becomes 3, the user's method.
            while (stackTrace.GetFrame(level).GetMethod().DeclaringType == typeof(Logger)
                && stackTrace.GetFrame(level).GetMethod().Name == stackTrace.GetFrame(level - 1).GetMethod().Name)
                level++;
            // The frame found after skipping forwarding overloads is the method whose name appears
            // in the log header.
            return stackTrace.GetFrame(level).GetMethod();
        }

        /// <summary>
        /// Used from the catch block in ResultAndTrace, which is one frame deeper than a normal
        /// entry, hence level 3: frame 1 is ModulName and frame 2 is ResultAndTrace.
        /// </summary>
        private static string ModulName()
        {
            MethodBase methodBase = GetSourceMethod(3);
            return methodBase.DeclaringType.Name + "." + methodBase.Name.Replace(".", "");
        }
        #region Duration, Result

        /// <summary>
        /// Dáta o době běhu
        /// </summary>
        static LoggerParams[] Duration(DateTime startTime, params LoggerParams[] inParams)
        {
            // Measures from startTime, usually the value returned by a Method overload, to the
            // moment of the Result call.
            var time = DateTime.Now;
            TimeSpan span = time - startTime;
            // A start at 10:00:00.000 and a call at 10:00:01.250 give "1250"; fractional
            // milliseconds appear with the current culture's decimal separator.
            LoggerParams lp = new LoggerParams("Duration (ms)", span.TotalMilliseconds.ToString());
            // The duration goes first, so it is the first Variable line before the caller's own
            // parameters.
            return new LoggerParams[] { lp }.Concat(inParams).ToArray();
        }

        /// <summary>
        /// Provede přočtení dat z hlavičky webového serveru
        /// </summary>
        private static LoggerParams[] HttpResponseHeaderReader(WebResponse response)
        {
            // An empty array is returned for any response that is not an HttpWebResponse,
            // including null, because the as cast yields null.
            LoggerParams[] logs = new LoggerParams[0];
            try
            {
                var httpResponse = response as HttpWebResponse;
                if (httpResponse == null)
                    return logs;

                // The status code is stored as its number, for example 404 instead of NotFound.
                logs = LoggerEx.Add(logs, "<--Response.StatusCode", (int)httpResponse.StatusCode);
                logs = LoggerEx.Add(logs, "<--Response.ContentLength", response.ContentLength);
                logs = LoggerEx.Add(logs, "<--Response.ContentType", response.ContentType);
                logs = LoggerEx.Add(logs, "<--Response.ResponseUri", response.ResponseUri);
                logs = LoggerEx.Add(logs, "<--Response.IsFromCache", response.IsFromCache);

                // Headers are appended in the order the collection reports them, each under a name
                // prefixed with "<--Response.Headers.".
                foreach (string key in response.Headers.AllKeys)
                {
                    string val = response.Headers[key].ToString();
                    logs = LoggerEx.Add(logs, "<--Response.Headers." + key, val);
                    // Stops when the array reaches 100 entries; the five fixed entries above leave
                    // room for at most 95 headers.
                    if (logs.Length == 100)
                        break;
                }
            }
            catch
            {
                //nic to není
            }
            // When reading fails partway, the catch keeps the entries collected so far and returns
            // them.
            return logs;
        }

        #endregion

        #region Hint

        /// <summary>
        /// Text pro rychlou orientaci
        /// </summary>
        /// <param name="message">Text zprávy</param>
        public static void Hint(bool allowWrite, string message)
        {
            // Hint writes a single line and skips the signature and Variable lines that LogWrite
            // adds.
            if (LoggerSettings.Disposed || !allowWrite)
                return;

            //nutný zapsat řidlič
            if (logger == null)
                if (!Init())
                    return;

            // Same fields as the LogWrite header, but the time uses a 12-hour hour field and the
            // member name is appended after the "Hint" field.
            var log = $"[{Assembly.GetExecutingAssembly().GetName().Name} {Assembly.GetExecutingAssembly().GetName().Version.ToString()}]|{DateTime.Now.ToString("yyyyMMdd hh:mm:ss.ffff")}|Hint|";

            // Level 2 is the caller of this overload. When a call comes through the BooleanSwitch
            // or message-only overloads, GetSourceMethod skips the forwarding overload in Logger.
            MethodBase methodBasis = GetSourceMethod(2);

            // Uses the same dot-removal as LogWrite, so constructors appear as "ctor".
            log = log + methodBasis.DeclaringType.Name + "." + methodBasis.Name.Replace(".", "");
            // When a line number is found it goes in parentheses after the Hint label; otherwise
            // the label stands alone.
            string radek = GetNumberLine();
            // This Write call runs outside _lock, so a Hint line can appear between lines of
            // another thread's LogWrite entry; the listener receives it only when LoggedHint is
            // set.
            if (string.IsNullOrEmpty(radek))
                Write((LoggerSettings.Settings?.LoggedHint ?? false), $"{log}|Hint\t: {message}");
            else
                Write((LoggerSettings.Settings?.LoggedHint ?? false), $"{log}|Hint({radek})\t: {message}");
        }

        /// <summary>
        /// Text pro rychlou orientaci
        /// </summary>
        /// <param name="message">Text zprávy</param>
        public static void Hint(BooleanSwitch switchWrite, string message) { Hint(switchWrite.Enabled, message); }

        /// <summary>
        /// Text pro rychlou orientaci
        /// </summary>
        /// <param name="message">Text zprávy</param>
        public static void Hint(string message) { Hint(true, message); }

        #endregion

        #region Info

        /// <summary>
        /// Bez pojmenovaní parametru
        /// </summary>
        public static void Info(bool allowWrite)
        {
            // The caller is resolved here and passed on; for Info() and Info(BooleanSwitch),
            // GetSourceMethod skips the forwarding Info frame.
            if (allowWrite)
                WriteInfo(GetSourceMethod(2), null);
        }

        public static void Info(BooleanSwitch switchWrite) { Info(switchWrite.Enabled); }

        public static void Info() { Info(true); }

        /// <summary>
        /// Bez textu
        /// </summary>
        /// <param name="inParams">Vstupní parametry metody</param>
        public static void Info(bool allowWrite, params LoggerParams[] inParams)
        {
            // Params are passed without a message, so WriteInfo writes them without a Message
            // line; an empty array is handled like no params.
            if (allowWrite)
                WriteInfo(GetSourceMethod(2), null, inParams);
        }

        public static void Info(BooleanSwitch switchWrite, params LoggerParams[] inParams) { Info(switchWrite.Enabled, inParams); }
        /// <summary>
        /// Bez textu
        /// </summary>
        /// <param name="inParams">Vstupní parametry metody</param>
        public static void Info(params LoggerParams[] inParams) { Info(true, inParams); }

        /// <summary>
        /// Slouží k zápisu informací, které se běžně nepíší do logu
        /// </summary>
        public static void Info(bool allowWrite, string message, params LoggerParams[] inParams)
        {
            // Through params, a caller that passes no LoggerParams gets an empty array, not null,
            // so the first branch runs and WriteInfo treats the empty array as no parameters.
            if (LoggerSettings.Disposed || !allowWrite)
                return;
            if (inParams != null)
                WriteInfo(GetSourceMethod(2), message, inParams);
            else
                WriteInfo(GetSourceMethod(2), message);
        }

        public static void Info(BooleanSwitch switchWrite, string message, params LoggerParams[] inParams) { Info(switchWrite.Enabled, message, inParams); }

        public static void Info(string message, params LoggerParams[] inParams) { Info(true, message, inParams); }

        /// <summary>
        /// Besides the normal Info entry, sends the message and each parameter to
        /// System.Diagnostics.Trace, one line each, so they are visible without the log file.
        /// </summary>
        public static void InfoAndTrace(bool allowWrite, string message, params LoggerParams[] inParams)
        {
            if (LoggerSettings.Disposed || !allowWrite)
                return;
            if (inParams != null)
            {
                // The log entry is written first, then the trace lines; the trace uses only the
                // member name, without the declaring type.
                WriteInfo(GetSourceMethod(2), message, inParams);
                // An empty type marker means these trace lines carry no "+", "-" or "*" prefix
                // before the method name.
                WriteToTrace(GetSourceMethod(2).Name, "", "DebugInfo|Message|" + message);
                // Each parameter becomes its own trace line in the form "DebugInfo|name|value<<";
                // a null value prints as empty.
                foreach (LoggerParams item in inParams)
                    WriteToTrace(GetSourceMethod(2).Name, "", $"DebugInfo|{item.name}|{item.value}<<");
            }
            else
            {
                // With null params only the message goes to both the log and the trace.
                WriteInfo(GetSourceMethod(2), message);
                WriteToTrace(GetSourceMethod(2).Name, "", "DebugInfo|Message|" + message);
            }
        }

        public static void InfoAndTrace(BooleanSwitch switchWrite, string message, params LoggerParams[] inParams) { InfoAndTrace(switchWrite.Enabled, message, inParams); }

        public static void InfoAndTrace(string message, params LoggerParams[] inParams) { InfoAndTrace(true, message, inParams); }

        #endregion

        #region Warning

        /// <summary>
        /// Slouží k zapsaní upozornení na nestandartní průběh metody
        /// </summary>
        public static void Warning(bool allowWrite, params LoggerParams[] inParams)
        {
            // Warning entries reach the listener only when LoggedWarning is set; missing settings
            // count as false.
            if (LoggerSettings.Disposed || !allowWrite)
                return;
            // The conditional passes inParams unchanged in both cases.
            LogWrite((LoggerSettings.Settings?.LoggedWarning ?? false), "Warning", null, GetSourceMethod(2), inParams != null ? inParams : null);
        }

        public static void Warning(BooleanSwitch switchWrite, params LoggerParams[] inParams) { Warning(switchWrite.Enabled, inParams); }

        public static void Warning(params LoggerParams[] inParams) { Warning(true, inParams); }

        /// <summary>
        /// Slouží k zapsaní upozornení na nestandartní průběh metody
        /// </summary>
        /// <param name="message">Text zprávy</param>
        public static void Warning(bool allowWrite, string message, params LoggerParams[] inParams)
        {
            // The message is prepended as the first "Message" parameter before the Disposed and
            // allowWrite checks run.
            inParams = new[] { new LoggerParams("Message", message) }.Concat(inParams).ToArray();
            // The & operator evaluates both operands, so allowWrite is checked even when settings
            // are disposed; both must pass for the entry to be written.
            if (!LoggerSettings.Disposed & allowWrite)
                LogWrite((LoggerSettings.Settings?.LoggedWarning ?? false), "Warning", null, GetSourceMethod(2), inParams);
        }

        public static void Warning(BooleanSwitch switchWrite, string message, params LoggerParams[] inParams) { Warning(switchWrite.Enabled, message, inParams); }

        public static void Warning(string message, params LoggerParams[] inParams) { Warning(true, message, inParams); }

        #endregion

        #region Method

        /// <summary>
        /// Bez názvu parametrů
        /// </summary>
        public static DateTime Method(bool allowWrite)
        {
            // The start time is taken before logging, so the time spent writing this entry counts
            // toward the duration later computed by Result.
            DateTime startTime = DateTime.Now;
            try
            {
                // Entry lines reach the listener only when LoggedInputMethod is set.
                if (!LoggerSettings.Disposed & allowWrite)
                    LogWrite((LoggerSettings.Settings?.LoggedInputMethod ?? false), "Method", null, GetSourceMethod(2));
            }
            catch
            {
                // Any failure while logging is reported as a "*" trace line with "isNull", and the
                // start time is still returned so timing keeps working.
                WriteToTrace(GetSourceMethod(2).Name, "*", "isNull");
            }
            return startTime;
        }

        public static DateTime Method(BooleanSwitch switchWrite) { return Method(switchWrite.Enabled); }

        /// <summary>
        /// Bez názvu parametrů
        /// </summary>
        public static DateTime Method() { return Method(true); }

        /// <summary>
        /// Bez názvu parametrů
        /// </summary>
        public static DateTime MethodAndTrace(bool allowWrite)
        {
            // The "+" trace line is written before the Disposed and allowWrite checks, so it
            // appears even when the log entry is suppressed.
            WriteToTrace(GetSourceMethod(2).Name, "+");
            DateTime startTime = DateTime.Now;
            if (!LoggerSettings.Disposed & allowWrite)
                LogWrite((LoggerSettings.Settings?.LoggedInputMethod ?? false), "Method", null, GetSourceMethod(2));
            return startTime;
        }

        public static DateTime MethodAndTrace(BooleanSwitch switchWrite) { return MethodAndTrace(switchWrite.Enabled); }

        /// <summary>
        /// Bez názvu parametrů
        /// </summary>
        public static DateTime MethodAndTrace() { return MethodAndTrace(true); }

        /// <summary>
        /// Zapíše informace o vstupních podmínkách v metodě
        /// </summary>
        /// <param name="inParams">Vstupní parametry metody</param>
        public static DateTime Method(bool allowWrite, params LoggerParams[] inParams)
        {
            // Same as the parameterless Method, but adds one Variable line per parameter and has
            // no try/catch around the write.
            DateTime startTime = DateTime.Now;
            if (!LoggerSettings.Disposed & allowWrite)
                LogWrite((LoggerSettings.Settings?.LoggedInputMethod ?? false), "Method", null, GetSourceMethod(2), inParams);
            return startTime;
        }

        public static DateTime Method(BooleanSwitch switchWrite, params LoggerParams[] inParams) { return Method(switchWrite.Enabled, inParams); }

        /// <summary>
        /// Zapíše informace o vstupních podmínkách v metodě
        /// </summary>
        /// <param name="inParams">Vstupní parametry metody</param>
        public static DateTime Method(params LoggerParams[] inParams) { return Method(true, inParams); }

        /// <summary>
        /// Zapíše informace o vstupních podmínkách v metodě
        /// </summary>
        /// <param name="inParams">Vstupní parametry metody</param>
        public static DateTime MethodAndTrace(bool allowWrite, params LoggerParams[] inParams)
        {
            // Parameter values are joined with "|", and null values become empty segments; values
            // 5, null and "a" give "5||a".
            var traceLine = String.Join("|", inParams.Select(item => item.value?.ToString()));
            // Unlike the parameterless MethodAndTrace, this trace line includes the declaring type
            // as "Type.Member".
            WriteToTrace(GetSourceMethod(2).DeclaringType.Name + "." + GetSourceMethod(2).Name, "+", traceLine);
            DateTime startTime = DateTime.Now;
            if (!LoggerSettings.Disposed & allowWrite)
                LogWrite((LoggerSettings.Settings?.LoggedInputMethod ?? false), "Method", null, GetSourceMethod(2), inParams);
            return startTime;
        }

        public static DateTime MethodAndTrace(BooleanSwitch switchWrite, params LoggerParams[] inParams) { return MethodAndTrace(switchWrite.Enabled, inParams); }

        /// <summary>
        /// Zapíše informace o vstupních podmínkách v metodě
        /// </summary>
        /// <param name="inParams">Vstupní parametry metody</param>
        public static DateTime MethodAndTrace(params LoggerParams[] inParams) { return MethodAndTrace(true, inParams); }

        #endregion

        #region Result

        /// <summary>
        /// Bez popisek
        /// </summary>
        public static void Result(bool allowWrite)
        {
            // Result entries reach the listener only when LoggedResultMethod is set; null
            // parameters mean no Variable lines.
            if (!LoggerSettings.Disposed & allowWrite)
                LogWrite((LoggerSettings.Settings?.LoggedResultMethod ?? false), "Result", null, GetSourceMethod(2), null);
        }

        public static void Result(BooleanSwitch switchWrite) { Result(switchWrite.Enabled); }

        /// <summary>
        /// Bez popisek
        /// </summary>
        public static void Result() { Result(true); }

        /// <summary>
        /// Bez popisek
        /// </summary>
        public static void ResultAndTrace(bool allowWrite)
        {
            // The "-" trace line pairs with the "+" line of MethodAndTrace and is written even
            // when the log entry is suppressed.
            WriteToTrace(GetSourceMethod(2).DeclaringType.Name + "." + GetSourceMethod(2).Name, "-");
            try
            {
                if (!LoggerSettings.Disposed & allowWrite)
                    LogWrite((LoggerSettings.Settings?.LoggedResultMethod ?? false), "Result", null, GetSourceMethod(2), null);
            }
            catch
            {
                // ModulName supplies the caller's name here, using level 3 because it adds its own
                // frame to the stack.
                WriteToTrace(ModulName(), "*", "isNull");
            }
        }

        public static void ResultAndTrace(BooleanSwitch switchWrite) { ResultAndTrace(switchWrite.Enabled); }

        /// <summary>
        /// Bez popisek
        /// </summary>
        public static void ResultAndTrace() { ResultAndTrace(true); }

        /// <summary>
        /// Na konc volání metody zaloguje dobu běhu metody
        /// </summary>
        public static void Result(bool allowWrite, DateTime startTime)
        {
            if (LoggerSettings.Disposed || !allowWrite)
                return;

            // Duration turns the empty array into a single "Duration (ms)" parameter.
            LoggerParams[] lp = new LoggerParams[0];
            lp = Duration(startTime, lp);
            // This overload reads LoggedResultMethod directly from the settings rather than
            // through a null-conditional with a default.
            LogWrite(LoggerSettings.Settings.LoggedResultMethod, "Result", null, GetSourceMethod(2), lp);
        }

        public static void Result(BooleanSwitch switchWrite, DateTime startTime) { Result(switchWrite.Enabled, startTime); }
        /// <summary>
        /// Na konc volání metody zaloguje dobu běhu metody
        /// </summary>
        public static void Result(DateTime startTime) { Result(true, startTime); }

        /// <summary>
        /// Na konc volání metody zaloguje dobu běhu metody
        /// </summary>
        public static void ResultAndTrace(bool allowWrite, DateTime startTime)
        {
            // Here the trace line comes after the Disposed and allowWrite checks, so nothing at
            // all is emitted when the entry is suppressed.
            if (LoggerSettings.Disposed || !allowWrite)
                return;

            // Written before the duration is computed, so trace output carries no timing.
            WriteToTrace(GetSourceMethod(2).DeclaringType.Name + "." + GetSourceMethod(2).Name, "-");
            LoggerParams[] lp = new LoggerParams[0];
            lp = Duration(startTime, lp);
            LogWrite(LoggerSettings.Settings.LoggedResultMethod, "Result", null, GetSourceMethod(2), lp);
        }

        public static void ResultAndTrace(BooleanSwitch switchWrite, DateTime startTime) { ResultAndTrace(switchWrite.Enabled, startTime); }
        /// <summary>
        /// Na konc volání metody zaloguje dobu běhu metody
        /// </summary>
        public static void ResultAndTrace(DateTime startTime) { ResultAndTrace(true, startTime); }

        /// <summary>
        /// Parametry na konci metody
        /// </summary>
        /// <param name="inParams">Chceme zapsat parametry na konci metody</param>
        public static void Result(bool allowWrite, params LoggerParams[] inParams)
        {
            // Writes the caller's parameters as the result entry without a duration.
            if (LoggerSettings.Disposed || !allowWrite)
                return;

            LogWrite(LoggerSettings.Settings.LoggedResultMethod, "Result", null, GetSourceMethod(2), inParams);
        }

        public static void Result(BooleanSwitch switchWrite, params LoggerParams[] inParams) { Result(switchWrite.Enabled, inParams); }
        /// <summary>
        /// Parametry na konci metody
        /// </summary>
        /// <param name="inParams">Chceme zapsat parametry na konci metody</param>
        public static void Result(params LoggerParams[] inParams) { Result(true, inParams); }

        /// <summary>
        /// Parametry na konci metody
        /// </summary>
        /// <param name="inParams">Chceme zapsat parametry na konci metody</param>
        public static void ResultAndTrace(bool allowWrite, params LoggerParams[] inParams)
        {
            // The trace line with the joined parameter values is written before the Disposed and
            // allowWrite checks.
            var traceLine = String.Join("|", inParams.Select(item => item.value?.ToString()));
            WriteToTrace(GetSourceMethod(2).DeclaringType.Name + "." + GetSourceMethod(2).Name, "-", traceLine);
            if (!LoggerSettings.Disposed & allowWrite)
                LogWrite(LoggerSettings.Settings.LoggedResultMethod, "Result", null, GetSourceMethod(2), inParams);
        }

        public static void ResultAndTrace(BooleanSwitch switchWrite, params LoggerParams[] inParams) { ResultAndTrace(switchWrite.Enabled, inParams); }
        /// <summary>
        /// Parametry na konci metody
        /// </summary>
        /// <param name="inParams">Chceme zapsat parametry na konci metody</param>
        public static void ResultAndTrace(params LoggerParams[] inParams) { ResultAndTrace(true, inParams); }

        /// <summary>
        /// Parametry na konci metody
        /// </summary>
        /// <param name="startTime">Čas nastanku volaní metody při měření času metody</param>
        /// <param name="inParams">Chceme zapsat parametry na konci metody</param>
        public static void Result(bool allowWrite, DateTime startTime, params LoggerParams[] inParams)
        {
            if (LoggerSettings.Disposed || !allowWrite)
                return;

            // The duration becomes the first parameter, followed by the caller's parameters in
            // their original order.
            inParams = Duration(startTime, inParams);
            LogWrite(LoggerSettings.Settings.LoggedResultMethod, "Result", null, GetSourceMethod(2), inParams);
        }

        public static void Result(BooleanSwitch switchWrite, DateTime startTime, params LoggerParams[] inParams) { Result(switchWrite.Enabled, startTime, inParams); }
        /// <summary>
        /// Parametry na konci metody
        /// </summary>
        /// <param name="startTime">Čas nastanku volaní metody při měření času metody</param>
        /// <param name="inParams">Chceme zapsat parametry na konci metody</param>
        public static void Result(DateTime startTime, params LoggerParams[] inParams) { Result(true, startTime, inParams); }

        /// <summary>
        /// Parametry na konci metody
        /// </summary>
        /// <param name="startTime">Čas nastanku volaní metody při měření času metody</param>
        /// <param name="inParams">Chceme zapsat parametry na konci metody</param>
        public static void ResultAndTrace(bool allowWrite, DateTime startTime, params LoggerParams[] inParams)
        {
            // The trace line is built from the parameters before the duration is added, so the
            // trace holds only the caller's values.
            var traceLine = String.Join("|", inParams.Select(item => item.value?.ToString()));
            WriteToTrace(GetSourceMethod(2).DeclaringType.Name + "." + GetSourceMethod(2).Name, "-", traceLine);
            // The duration is added even when the entry is then suppressed.
            inParams = Duration(startTime, inParams);
            if (!LoggerSettings.Disposed & allowWrite)
                LogWrite(LoggerSettings.Settings.LoggedResultMethod, "Result", null, GetSourceMethod(2), inParams);
        }

        public static void ResultAndTrace(BooleanSwitch switchWrite, DateTime startTime, params LoggerParams[] inParams) { ResultAndTrace(switchWrite.Enabled, startTime, inParams); }
        /// <summary>
        /// Parametry na konci metody
        /// </summary>
        /// <param name="startTime">Čas nastanku volaní metody při měření času metody</param>
        /// <param name="inParams">Chceme zapsat parametry na konci metody</param>
        public static void ResultAndTrace(DateTime startTime, params LoggerParams[] inParams) { ResultAndTrace(true, startTime, inParams); }

        #endregion

        #region Params

        /// <summary>
        /// No stack walk: methodName goes into the entry-type field of the header, and the method
        /// field shows LogWrite's placeholder because no MethodBase is passed.
        /// </summary>
        public static void Params(bool allowWrite, string methodName, params LoggerParams[] inParams)
        {
            if (LoggerSettings.Disposed || !allowWrite)
                return;

            // A null or empty name falls back to "Params" as the entry type.
            if (string.IsNullOrEmpty(methodName))
                methodName = "Params";
            // Params entries reach the listener only when LoggedParams is set.
            LogWrite(LoggerSettings.Settings.LoggedParams, methodName, null, null, inParams);
        }

        public static void Params(BooleanSwitch switchWrite, string methodName, params LoggerParams[] inParams) { Params(switchWrite.Enabled, methodName, inParams); }

        public static void Params(string methodName, params LoggerParams[] inParams) { Params(true, methodName, inParams); }

        /// <summary>
        /// Params
        /// </summary>
        public static void Params(bool allowWrite, params LoggerParams[] inParams)
        {
            // allowWrite is checked here; the call then resolves to the (string, params) overload,
            // which forwards with allowWrite true and the name "Params".
            if (!LoggerSettings.Disposed & allowWrite)
                Params("Params", inParams);
        }

        public static void Params(BooleanSwitch switchWrite, params LoggerParams[] inParams) { Params(switchWrite.Enabled, inParams); }

        /// <summary>
        /// Params
        /// </summary>
        public static void Params(params LoggerParams[] inParams) { Params(true, inParams); }

        #endregion

        #region Exception

        /// <summary>
        /// Zapíše výjimku a podle nastavení ji zobrazí nebo znovu vyhodí
        /// </summary>
        /// <param name="exc">Vrací chybu pokud existuje</param>
        public static void Exception(Exception exc, bool showErrorOrThrow = false)
        {
            // Level 2 is the direct caller of Exception; its name also labels the error handed to
            // FailException.
            MethodBase methodBase = GetSourceMethod(2);
            // The exception details are logged first in every case, even when nothing is then
            // shown or thrown.
            LogWrite(LoggerSettings.Settings.LoggedException, "Exception", exc, methodBase);
            // With showErrorOrThrow false the exception is only logged; with true,
            // ShowErrorRequested picks between handing it to FailException and throwing it again.
            if (ShowErrorRequested && showErrorOrThrow)
            {
                try
                {
                    // Passes the source as "Type.Member" and a fresh stack trace with file
                    // information, taken inside this method.
                    ValvivexContainer.FailException(exc, $"{methodBase.DeclaringType.Name}.{methodBase.Name.Replace(".", "")}", new StackTrace(true));
                }
                catch { throw; }
            }
            else if (!ShowErrorRequested && showErrorOrThrow)
                throw exc;
        }

        /// <summary>
        /// Zapíše výjimku s parametry a zobrazí ji nebo znovu vyhodí
        /// </summary>
        /// <param name="exc">Vrací chybu pokud existuje</param>
        public static void Exception(Exception exc, params LoggerParams[] inParams)
        {
            // This overload has no flag: after logging, it hands the exception to FailException
            // when ShowErrorRequested is true and throws it again otherwise.
            MethodBase methodBase = GetSourceMethod(2);
            LogWrite(LoggerSettings.Settings.LoggedException, "Exception", exc, methodBase, inParams);
            if (ShowErrorRequested)
            {
                try
                {
                    // Same source label and stack trace as the flagged overload.
                    ValvivexContainer.FailException(exc, methodBase.DeclaringType.Name + "." + methodBase.Name.Replace(".", ""), new StackTrace(true));
                }
                catch { throw; }
            }
            else
                throw exc;
        }

        /// <summary>
        /// Zapíše výjimku s parametry a podle nastavení ji zobrazí nebo znovu vyhodí
        /// </summary>
        /// <param name="exc">Vrací chybu pokud existuje</param>
        public static void Exception(Exception exc, bool showErrorOrThrow, params LoggerParams[] inParams)
        {
            // Same decision table as the first overload, with the caller's parameters added as
            // Variable lines.
            MethodBase methodBase = GetSourceMethod(2);
            LogWrite(LoggerSettings.Settings.LoggedException, "Exception", exc, methodBase, inParams);
            if (ShowErrorRequested && showErrorOrThrow)
                ValvivexContainer.FailException(exc, methodBase.DeclaringType.Name + "." + methodBase.Name.Replace(".", ""), new StackTrace(true));
            else if (!ShowErrorRequested && showErrorOrThrow)
                throw exc;
        }

        /// <summary>
        /// Zapíše webovou výjimku a podle nastavení ji zobrazí nebo znovu vyhodí
        /// </summary>
        /// <param name="exc">Vrací chybu pokud existuje</param>
        public static void WebException(WebException exc, bool showErrorOrThrow, DateTime? timestamp = null, params LoggerParams[] inParams)
        {
            // The caller is resolved first, before any work that could add frames.
            MethodBase methodBase = GetSourceMethod(2);

            // The inner exception's message is added as a parameter, since LogWrite prints only
            // the outer exception's details.
            if (exc.InnerException != null)
                inParams = LoggerEx.Add(inParams, "InnerException", exc.InnerException.Message);
            // With a timestamp, usually the value returned by HttpRequest, the time elapsed since
            // it is added as "Response.Duration".
            if (timestamp != null)
                inParams = LoggerEx.Add(inParams, "Response.Duration", LoggerEx.Duration(DateTime.Now, timestamp));
            // A null Response yields no entries, because HttpResponseHeaderReader returns an empty
            // array for anything that is not an HttpWebResponse.
            foreach (var p in HttpResponseHeaderReader(exc.Response))
                inParams = LoggerEx.Add(inParams, p.name, p.value);

            // Logged with the entry type "WebException"; the show-or-throw decision below follows
            // the same table as Exception.
            LogWrite(LoggerSettings.Settings.LoggedException, "WebException", exc, methodBase, inParams);
            if (ShowErrorRequested && showErrorOrThrow)
                ValvivexContainer.FailException(exc, methodBase.DeclaringType.Name + "." + methodBase.Name.Replace(".", ""), new StackTrace(true));
            else if (!ShowErrorRequested && showErrorOrThrow)
                throw exc;
        }

        #endregion

        #region WebRequest/WebResponse

        /// <summary>
        /// Odeslání požadavku
        /// </summary>
        /// <param name="request"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public static DateTime HttpRequest(bool allowWrite, WebRequest request, byte[] data)
        {
            // Returned to the caller for passing on to HttpResponse or WebException as their
            // timestamp.
            DateTime startTime = DateTime.Now;

            //Parametry
            LoggerParams[] param = new LoggerParams[0];
            // The parameter list is built whether or not allowWrite is set; only the final write
            // is conditional.
            param = LoggerEx.Add(param, "-->Request.Timeout", request.Timeout);
            param = LoggerEx.Add(param, "-->Request.Method", request.Method);
            param = LoggerEx.Add(param, "-->Request.AuthenticationLevel", request.AuthenticationLevel);
            // The content type is recorded only when the request has one.
            if (request.ContentType != null)
                param = LoggerEx.Add(param, "-->Request.ContentType", request.ContentType);
            if (request.ContentType != null)
                param = LoggerEx.Add(param, "-->Request.ContentLength", request.ContentLength);
            param = LoggerEx.Add(param, "-->Request.Uri", request.RequestUri);

            // Each request header is added under a name prefixed with "-->Request.Headers.",
            // except authorization headers handled below.
            foreach (string key in request.Headers.AllKeys)
            {
                //Bearer **************
                string val = request.Headers[key].ToString();
                // Any header whose name contains "Authorization" keeps only the text before the
                // first space; "Bearer abc123" is logged as "Bearer ***********".
                if (key.Contains("Authorization"))
                {
                    // Without a space IndexOf returns -1, which Math.Max raises to 0, so the value
                    // becomes just " ***********".
                    int spaceIndex = Math.Max(val.IndexOf(' '), 0);
                    // The entry name is fixed, so any matching header is logged under the
                    // "Authorization" label whatever its exact header name.
                    param = LoggerEx.Add(param, "<--Request.Headers.Authorization", val.Substring(0, spaceIndex) + " ***********");
                }
                else
                    param = LoggerEx.Add(param, "-->Request.Headers." + key, val);
            }
            // The whole body is decoded as UTF-8. A null data array is logged as null.
            param = LoggerEx.Add(param, "-->Request.Data", data == null ? null : Encoding.UTF8.GetString(data));

            // Passes writeToLog true, so the request reaches the listener regardless of the
            // per-category settings; LogWrite still drops it when the settings are disposed.
            if (allowWrite)
                LogWrite(true, "WebRequest", null, GetSourceMethod(2), param);

            return startTime;
        }

        /// <summary>
        /// Forwards the switch's Enabled state; GetSourceMethod skips this frame because it shares
        /// the name HttpRequest.
        /// </summary>
        public static DateTime HttpRequest(BooleanSwitch switchWrite, WebRequest request, byte[] data) { return HttpRequest(switchWrite.Enabled, request, data); }

        /// <summary>
        /// Odeslání požadavku
        /// </summary>
        /// <param name="request"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public static DateTime HttpRequest(WebRequest request, byte[] data) { return HttpRequest(true, request, data); }

        /// <summary>
        /// Provede zapsení odpovědí z server
        /// </summary>
        /// <param name="response"></param>
        /// <returns></returns>
        public static string HttpResponse(bool allowWrite, WebResponse response, DateTime? timestamp = null)
        {
            // Null is returned for a null response or disposed settings, and in those cases the
            // body stream is not read.
            string resultData = null;
            if (response == null || LoggerSettings.Disposed)
                return resultData;

            // Header entries come first, so the logged order is status, headers, duration and then
            // the body.
            LoggerParams[] param = HttpResponseHeaderReader(response);

            // LoggerEx.Duration receives the current time and the optional timestamp from
            // HttpRequest.
            param = LoggerEx.Add(param, "<--Response.Duration (ms)", LoggerEx.Duration(DateTime.Now, timestamp));
            try
            {
                // The whole body is decoded as UTF-8 and the reader disposes the response stream
                // when done.
                using (StreamReader streamReader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                {
                    resultData = streamReader.ReadToEnd();
                }
            }
            finally
            {
                // The finally block runs even if reading throws; resultData is then still null, so
                // nothing is logged and the exception propagates to the caller.
                if (allowWrite && resultData != null)
                {
                    string resultDataOut = null;
                    //vyřešit odkláduní dlouhého contentu
                    if (LoggerSettings.Settings.LoggerResponseContentSize < 0 || resultData.Length < LoggerSettings.Settings.LoggerResponseContentSize)
                        resultDataOut = resultData;
                    else
                    {
                        // The logged body keeps half the limit from each end; with a limit of 1000
                        // and a 2500-character body, 500 characters are kept from each end and the
                        // marker reports 1500.
                        int limitSizeHalf = LoggerSettings.Settings.LoggerResponseContentSize / 2;
                        StringBuilder str = new StringBuilder();
                        str.Append(resultData.Substring(0, limitSizeHalf));
                        str.AppendLine("");
                        str.AppendLine(Environment.NewLine);
                        // With a limit of 0 the length test above fails for every body, half
                        // becomes 0, and only the marker remains.
                        str.AppendLine($" <!-- ... (zkráceno o {resultData.Length - limitSizeHalf * 2} B) ... -->");
                        str.AppendLine(Environment.NewLine);
                        str.AppendLine("");
                        str.Append(resultData.Substring(resultData.Length - limitSizeHalf, limitSizeHalf));
                        resultDataOut = str.ToString();
                    }

                    // LogWrite removes newline sequences from each value, so the line breaks added
                    // around the marker do not reach the log.
                    param = LoggerEx.Add(param, "<--Response.Data", resultDataOut);
                    // As in HttpRequest, writeToLog is true, so the response is logged whatever
                    // the per-category settings say.
                    LogWrite(true, "WebResponse", null, GetSourceMethod(2), param);
                }
            }

            // The caller gets the full body; shortening affects only the logged copy.
            return resultData;
        }

        public static string HttpResponse(BooleanSwitch switchWrite, WebResponse response, DateTime? timestamp = null) { return HttpResponse(switchWrite.Enabled, response, timestamp); }

        /// <summary>
        /// Provede zapsení odpovědí z server
        /// </summary>
        /// <param name="response"></param>
        /// <returns></returns>
        public static string HttpResponse(WebResponse response, DateTime? timestamp = null) { return HttpResponse(true, response, timestamp); }

        /// <summary>
        /// Like HttpResponse but returns the body in a LoggerResponseData object, and logs the body
        /// without the size limit.
        /// </summary>
        public static LoggerResponseData HttpResponseData(bool allowWrite, WebResponse response)
        {
            // Null response or disposed settings return null without reading the stream.
            if (response == null || LoggerSettings.Disposed)
                return null;

            var responseData = new LoggerResponseData();
            LoggerParams[] param = HttpResponseHeaderReader(response);

            try
            {
                using (StreamReader streamReader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                {
                    // The body is read as UTF-8 into ResponseBody and the reader disposes the
                    // stream.
                    responseData.ResponseBody = streamReader.ReadToEnd();
                }
            }
            finally
            {
                // Unlike HttpResponse, this entry reaches the listener only when
                // LoggedHttpResponse is set.
                if (allowWrite)
                {
                    if (responseData != null)
                        param = LoggerEx.Add(param, "<--Response.Data", responseData.ResponseBody);
                    // The full body goes into one Variable line; its console copy is still
                    // shortened by Write when longer than 5120 characters.
                    LogWrite(LoggerSettings.Settings.LoggedHttpResponse, "WebResponse", null, GetSourceMethod(2), param);
                }
            }

            return responseData;
        }

        public static LoggerResponseData HttpResponseData(BooleanSwitch switchWrite, WebResponse response) { return HttpResponseData(switchWrite.Enabled, response); }

        public static LoggerResponseData HttpResponseData(WebResponse response) { return HttpResponseData(true, response); }

        /// <summary>
        /// Provede zapsení odpovědí z server
        /// </summary>
        /// <param name="response"></param>
        /// <returns></returns>
        public static MemoryStream HttpResponseBinary(bool allowWrite, WebResponse response, bool loggerResponseContent, DateTime? startTime = null)
        {
            // The target stream is created before the null check, and a null response returns null
            // instead.
            MemoryStream resultData = new MemoryStream();
            if (response == null)
                return null;

            // No duration is logged when startTime is null unless LoggerEx.Duration supplies one;
            // the value stored is TotalMilliseconds.
            LoggerParams[] param = HttpResponseHeaderReader(response);
            param = LoggerEx.Add(param, "<--Response.Duration (ms)", LoggerEx.Duration(DateTime.Now, startTime).TotalMilliseconds);
            try
            {
                // CopyTo leaves the stream positioned at its end, so a caller must set Position to
                // 0 before reading the returned stream.
                response.GetResponseStream().CopyTo(resultData);
            }
            finally
            {
                if (allowWrite)
                {
                    // The byte count is logged whenever allowWrite is set, even when
                    // loggerResponseContent keeps the body itself out of the log.
                    param = LoggerEx.Add(param, "<--Response.Stream.Size", resultData.Length);
                    if (loggerResponseContent)
                    {
                        string resultDataOut = null;
                        //vyřešit odkláduní dlouhého contentu
                        if (LoggerSettings.Settings.LoggerResponseContentSize < 0 || (int)resultData.Length < LoggerSettings.Settings.LoggerResponseContentSize)
                            resultDataOut = Encoding.UTF8.GetString(resultData.GetBuffer(), 0, (int)resultData.Length);
                        else
                        {
                            // GetBuffer avoids copying, and every decode passes an explicit length
                            // because the buffer can be larger than the stream's Length.
                            int limitSizeHalf = LoggerSettings.Settings.LoggerResponseContentSize / 2;
                            StringBuilder str = new StringBuilder();
                            // Half the limit in bytes is decoded from each end; with a limit of
                            // 1000 and 2500 bytes, bytes 0 to 499 and 2000 to 2499 are shown, and
                            // the marker reports 1500.
                            str.Append(Encoding.UTF8.GetString(resultData.GetBuffer(), 0, limitSizeHalf));
                            str.AppendLine("");
                            str.AppendLine(Environment.NewLine);
                            str.AppendLine($" <!-- ... (zkráceno o {(int)resultData.Length - limitSizeHalf * 2} B) ... -->");
                            str.AppendLine(Environment.NewLine);
                            str.AppendLine("");
                            str.Append(Encoding.UTF8.GetString(resultData.GetBuffer(), (int)resultData.Length - limitSizeHalf, limitSizeHalf));
                            resultDataOut = str.ToString();
                        }

                        param = LoggerEx.Add(param, "<--Response.Data", resultDataOut);
                    }
                    // The entry reaches the listener only when LoggedHttpResponse is set, as in
                    // HttpResponseData.
                    LogWrite(LoggerSettings.Settings.LoggedHttpResponse, "WebResponse", null, GetSourceMethod(2), param);
                }
            }

            // Returned whether or not logging happened; the caller owns and disposes the stream.
            return resultData;
        }

        public static MemoryStream HttpResponseBinary(BooleanSwitch switchWrite, WebResponse response, bool loggerResponseContent, DateTime? startTime = null) { return HttpResponseBinary(switchWrite.Enabled, response, loggerResponseContent, startTime); }

        /// <summary>
        /// Provede zapsení odpovědí z server
        /// </summary>
        /// <param name="response"></param>
        /// <returns></returns>
        public static MemoryStream HttpResponseBinary(WebResponse response, bool loggerResponseContent, DateTime? startTime = null) { return HttpResponseBinary(true, response, loggerResponseContent, startTime); }

        #endregion
    }
}
