/*
 * A static logging facade that records entries about the calling method, its parameters, supplied
 * name/value pairs, exceptions, and HTTP requests and responses. Each line goes to the console,
 * and also to a trace listener when the matching settings flag is on. Most public entry points
 * find their caller by walking the stack through GetSourceMethod, then pass everything to
 * LogWrite. LogWrite loads LoggerSettings through Init on first use, builds a header of assembly
 * name, version, timestamp and entry type, and writes the entry under a shared lock. Method
 * returns a start time that the Result(DateTime) overloads turn into a duration entry. Release
 * drops the cached settings, so the next log call loads them again.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Xml;
using valvivex.nia;

namespace valvivex.nia.logger {
    /// <summary>
    /// Hidden from COM, so COM clients cannot reach these members directly.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public static class Logger {
        /// <summary>
        /// Serializes the lines of one LogWrite entry so entries from concurrent threads do not
        /// interleave; Hint writes without taking it.
        /// </summary>
        private static object _lock = new object();

        /// <summary>
        /// Přepínač zapnutí protokolování.
        /// </summary>
        public static BooleanSwitch ssLoggerEnabled = new BooleanSwitch(typeof(Logger).Name.ToLowerInvariant(), $"Protokoluje se rozhraní {typeof(Logger)}", "1");

        /// <summary>
        /// Once logging is found to be off it stays off for the life of the process.
        /// </summary>
        static bool _logoff { get; set; } = false;

        /// <summary>
        /// Zda logovat nic
        /// </summary>
        public static bool LoggerOff {
            // Sticky flag: once it turns true, the switch and the config value are never read
            // again. A config value of exactly "1" for "LoggerOff", or a disabled switch, turns it
            // on.
            get {
                if (!_logoff)
                    _logoff = !ssLoggerEnabled.Enabled || ConfigHelper.LoadString("LoggerOff", "0") == "1";
                return _logoff;
            }
        }

        /// <summary>
        /// Created at type initialization; every Write call with its flag set sends the formatted
        /// line here.
        /// </summary>
        private static LoggerTraceListener listener = new LoggerTraceListener();
        /// <summary>
        /// Cached reference to the settings singleton. Null means not initialized yet: LogWrite,
        /// WriteInfo and Hint call Init when it is null, and Release sets it back to null.
        /// </summary>
        private static LoggerSettings logger = null;
        private static LoggerTraceListener Listener {
            get { return listener; }
            set { listener = value; }
        }

        /// <summary>
        /// Inicializálja a Logger osztályt
        /// </summary>
        private static void Init() {
            // Settings must be loaded before they are cached and read. Old log compression runs
            // only here, so it happens once per initialization, and the cleaner is disposed by the
            // using block.
            LoggerSettings.Settings.Load();
            logger = LoggerSettings.Settings;
            if (LoggerSettings.Settings.CompressLog) {
                using (LoggerCleaner cleaner = new LoggerCleaner()) {
                    cleaner.FindAndCompressOldLog();
                }
            }
        }

        /// <summary>
        /// Console output always happens; writeToLog decides only whether the method and variable
        /// lines reach the listener. Separator and exception lines use their own settings flags.
        /// </summary>
        private static void LogWrite(bool writeToLog, string methodType, Exception exc, MethodBase methodBase, params LoggerParams[] param) {
            if (logger == null) Logger.Init();

            // Header in the form "[AssemblyName Version]|yyyyMMdd HH:mm:ss.ffff|Type", with a
            // 24-hour clock. Every line of the entry starts with it.
            string methodTypeName = string.Format("[{0} {1}]|{2}|{3}", Assembly.GetExecutingAssembly().GetName().Name,
                                                                       Assembly.GetExecutingAssembly().GetName().Version.ToString(),
                                                                       DateTime.Now.ToString("yyyyMMdd HH:mm:ss.ffff"),
                                                                       methodType);

            // Used when no method is supplied, for example by Params.
            string methodName = "MethodLogger";

            if (methodBase != null) {
                methodName = getMethodName(methodBase);
            }

            string methodParams = "";
            // Builds a signature text from the reflected parameters. For (int a, out string b) it
            // yields "System.Int32 a, out System.String& b", because an out parameter's type is
            // the by-ref type. A comma is added unless the position is the last index.
            if (methodBase != null && methodBase.GetParameters().Count() > 0) {
                foreach (var paramInfo in methodBase.GetParameters()) {
                    if (paramInfo.IsOut) methodParams += "out ";
                    if (paramInfo.IsRetval) methodParams += "ref ";

                    methodParams += paramInfo.ParameterType?.ToString() + " " + paramInfo.Name;

                    if (paramInfo.Position != methodBase.GetParameters().Count() - 1) {
                        methodParams += ", ";
                    }
                }
            }

            // Ha több szálon fut a program
            lock (_lock) {
                // The separator line is gated by its own setting, not by writeToLog.
                Write(LoggerSettings.Settings.LoggedSeparator, string.Format("{0}|-----------: --------------------------------------------------------------------------------------------------------", methodTypeName));

                // Null or empty when no caller line could be read, which selects the shorter
                // format below.
                string num = GetNumberLine();
                string memory = "";

                // UsedMemory updates the shared previous reading; calling it inside the lock keeps
                // the reported change consistent between threads.
                if (LoggerSettings.Settings.LoggedMemory)
                {
                    memory = ", memory: " + UsedMemory();
                }

                if (string.IsNullOrEmpty(num))
                    Write(writeToLog, "{0}|Method name:\t{1}({2}) {3}", methodTypeName, methodName, methodParams, memory);
                else
                    Write(writeToLog, "{0}|Method name:\t{1}({2}) {3}, line: {4}", methodTypeName, methodName, methodParams, memory, num);

                // Null array items are skipped. Newlines in a value are removed so each variable
                // stays on one log line, and a null value prints as >>null<<.
                if (param != null) {
                    foreach (LoggerParams p in param) {
                        if (p != null) {
                            if (p.value != null)
                                Write(writeToLog, string.Format("{0}|Variable:\t\t{1}: >>{2}<<", methodTypeName, p.name, p.value.ToString().Replace(Environment.NewLine, "")));
                            else
                                Write(writeToLog, string.Format("{0}|Variable:\t\t{1}: >>null<<", methodTypeName, p.name));
                        }
                    }
                }

                // Exception lines follow LoggedException rather than writeToLog. Each newline in
                // the stack trace is followed by the header and "Trace" label again, so every
                // trace line carries the entry prefix. A "*" line then goes to Trace.
                if (exc != null) {
                    Write(LoggerSettings.Settings.LoggedException, "{0}|Source\t\t: {1}", methodTypeName, exc.Source?.ToString().Trim());
                    Write(LoggerSettings.Settings.LoggedException, "{0}|Method\t\t: {1}", methodTypeName, exc.TargetSite?.Name);
                    Write(LoggerSettings.Settings.LoggedException, "{0}|Errors\t\t: {1}", methodTypeName, exc.Message);
                    Write(LoggerSettings.Settings.LoggedException, "{0}|Trace\t\t: {1}", methodTypeName, exc.StackTrace?.ToString().Replace(Environment.NewLine, Environment.NewLine + string.Format("{0}|Trace\t\t: ", methodTypeName)));

                    WriteToTrace(methodName, "*", exc.Message);
                }
            }
        }

        /// <summary>
        /// Builds "[AssemblyName]|&lt;marker&gt;&lt;method&gt;|&lt;sortable timestamp&gt;|message"
        /// and writes it to System.Diagnostics.Trace, not to Listener. Callers pass "+" on entry,
        /// "-" on exit and "*" for an exception.
        /// </summary>
        private static void WriteToTrace(string methodName, string type, string message = "") {
            StringBuilder messagesb = new StringBuilder();
            messagesb.Append("[").Append(Assembly.GetExecutingAssembly().GetName().Name).Append("]")
                    .Append("|").Append(type).Append(methodName)
                    .Append("|").Append(DateTime.Now.ToString("s"))
                    .Append("|").Append(message);

            Trace.WriteLine(messagesb.ToString());
        }

        /// <summary>
        /// Walks the frames, with file info, from the innermost one. It stops at the first frame
        /// whose text lacks "Logger.cs" and keeps the fifth ':'-separated piece of that text. Any
        /// exception, such as too few pieces, gives null. If every frame mentions Logger.cs, the
        /// last frame's full text is returned.
        /// </summary>
        private static string GetNumberLine() {
            StackTrace st = new StackTrace(true);
            bool found = false;
            string data = string.Empty;
            try {
                for (int i = 0; i < st.FrameCount; i++) {
                    if (found) break;
                    data = st.GetFrame(i).ToString();
                    if (!data.Contains("Logger.cs")) {
                        found = true;
                        data = data.Split(':')[4];
                    }
                }
            } catch {
                data = null;
            }
            return data;
        }

        /// <summary>
        /// Console always; listener only when writeToLog is true. The message is written verbatim,
        /// so braces in it are never treated as format items.
        /// </summary>
        private static void Write(bool writeToLog, string messageToLog) {
            System.Console.WriteLine(messageToLog);
            if (writeToLog) Listener.WriteLine(messageToLog);
        }

        /// <summary>
        /// Formats with args for both outputs, so the message must be a valid composite format
        /// string.
        /// </summary>
        private static void Write(bool writeToLog, string messageToLog, params object[] args) {
            System.Console.WriteLine(messageToLog, args);
            if (writeToLog) Listener.WriteLine(string.Format(messageToLog, args));
        }

        /// <summary>
        /// Turns an optional message into a leading "Message" variable and logs an "Info" entry
        /// gated by LoggedInfo.
        /// </summary>
        private static void WriteInfo(MethodBase methodBase, string message, LoggerParams[] inParams = null) {
            if (logger == null) Init();

            string methodTypeName = string.Format("[{0} {1}]|{2}|{3}|", Assembly.GetExecutingAssembly().GetName().Name.ToString(),
                                                                       Assembly.GetExecutingAssembly().GetName().Version.ToString(),
                                                                       DateTime.Now.ToString("yyyyMMdd hh:mm:ss.ffff"),
                                                                       "Info");
            if (methodBase != null) {
                methodTypeName += getMethodName(methodBase);
            }

            // With parameters, a non-empty message is put first: message "x" plus two pairs gives
            // three variables, Message first. Without parameters, only the message, or nothing, is
            // logged.
            if (inParams != null && inParams.Count() > 0) {
                if (!string.IsNullOrEmpty(message)) {
                    inParams = new LoggerParams[] { new LoggerParams("Message", message) }.Concat(inParams).ToArray();
                }

                if (methodBase != null) {
                    LogWrite(LoggerSettings.Settings.LoggedInfo, "Info", exc: null, methodBase: methodBase, param: inParams);
                    return;
                }
                LogWrite(LoggerSettings.Settings.LoggedInfo, "Info", exc: null, methodBase: null, param: inParams);
            } else {
                if (!string.IsNullOrEmpty(message)) {
                    LogWrite(LoggerSettings.Settings.LoggedInfo, "Info", exc: null, methodBase: methodBase, new LoggerParams[] { new LoggerParams("Message", message) });
                } else {
                    LogWrite(LoggerSettings.Settings.LoggedInfo, "Info", exc: null, methodBase: methodBase, new LoggerParams[] { });
                }
            }
        }

        /// <summary>
        /// Runs only after initialization, because before that no settings have been loaded.
        /// </summary>
        public static void ReleaseWatchers() {
            if (logger != null) {
                LoggerSettings.Settings.ReleaseWatches();
            }
        }

        /// <summary>
        /// Minden erőforrást felszabadít
        /// </summary>
        public static void Release() {
            // Logs the call to Release before teardown. ReleaseWatchers must run before logger is
            // cleared, because it checks that field; afterwards the next log call runs Init again.
            Logger.Method();

            ReleaseWatchers();

            LoggerSettings.Release();
            logger = null;
        }

        /// <summary>
        /// Megnyitja a log könyvtárst
        /// </summary>
        public static void OpenFolderLogs() {
            // Does nothing when no log path is configured or the folder does not exist.
            if (string.IsNullOrEmpty(LoggerSettings.Settings.PathLog))
                return;

            if (Directory.Exists(LoggerSettings.Settings.PathLog))
                System.Diagnostics.Process.Start("explorer.exe", LoggerSettings.Settings.PathLog);
        }

        /// <summary>
        /// Has the FileSystemEventHandler shape. Only a Changed event reloads settings; created,
        /// deleted and renamed events are ignored.
        /// </summary>
        public static void ConfigChanged(object sender, FileSystemEventArgs e) {
            if (e.ChangeType == WatcherChangeTypes.Changed) {
                LoggerSettings.Settings.Load();
            }
        }

        #region ... és a log magjai! ...
        /// <summary>
        /// Writes one line gated by LoggedHint directly, without LogWrite, so it uses no lock, no
        /// separator and no memory text. The header ends with "|Class.Method" of the caller.
        /// </summary>
        public static void Hint(string message) {
            if (logger == null) Init();

            string methodTypeName = string.Format("[{0} {1}]|{2}|{3}|", Assembly.GetExecutingAssembly().GetName().Name.ToString(),
                                                                       Assembly.GetExecutingAssembly().GetName().Version.ToString(),
                                                                       DateTime.Now.ToString("yyyyMMdd hh:mm:ss.ffff"),
                                                                       "Hint");
            // Called from inside Hint, so frame 2 is Hint's caller.
            MethodBase methodBase = Logger.GetSourceMethod();
            methodTypeName += getMethodName(methodBase);

            string num = GetNumberLine();
            if (string.IsNullOrEmpty(num))
                Write(LoggerSettings.Settings.LoggedHint, string.Format("{0}|Hint\t: {1}", methodTypeName, message));
            else
                Write(LoggerSettings.Settings.LoggedHint, string.Format("{0}|Hint({2})\t: {1}", methodTypeName, message, num));
        }

        /// <summary>
        /// GetSourceMethod must be called here, in the public method, so that frame 2 is the
        /// application caller.
        /// </summary>
        public static void Info(params LoggerParams[] inParams) {
            WriteInfo(methodBase: GetSourceMethod(), message: null, inParams: inParams);
        }

        public static void Info(string message, params LoggerParams[] inParams) {
            if (inParams != null) {
                WriteInfo(methodBase: GetSourceMethod(), message: message, inParams: inParams);
            } else {
                WriteInfo(methodBase: GetSourceMethod(), message: message, inParams: null);
            }
        }

        /// <summary>
        /// A null array logs the bare method entry with no variables.
        /// </summary>
        public static void Warning(params LoggerParams[] inParams) {
            if (inParams != null) {
                LogWrite(LoggerSettings.Settings.LoggedWarning, methodType: "Warning", exc: null, methodBase: GetSourceMethod(), param: inParams);
            } else {
                LogWrite(LoggerSettings.Settings.LoggedWarning, methodType: "Warning", exc: null, methodBase: GetSourceMethod());
            }
        }

        public static void Warning(string message, params LoggerParams[] inParams) {
            // The message becomes the first variable, ahead of the supplied pairs.
            inParams = new LoggerParams[] { new LoggerParams("Message", message) }.Concat(inParams).ToArray();

            LogWrite(LoggerSettings.Settings.LoggedWarning, methodType: "Warning", exc: null, methodBase: GetSourceMethod(), param: inParams);
        }

        /// <summary>
        /// Frame 0 is this method, frame 1 the public Logger method and frame 2 that method's
        /// caller. Calling it through an extra helper shifts the frames and reports the wrong
        /// method.
        /// </summary>
        private static MethodBase GetSourceMethod(int level = 2) {
            return new StackTrace().GetFrame(level).GetMethod();
        }

        /// <summary>
        /// The time is taken before logging, so the logging cost counts toward the duration
        /// measured by Result(DateTime).
        /// </summary>
        public static DateTime Method() {
            DateTime startTime = DateTime.Now;

            LogWrite(LoggerSettings.Settings.LoggedInputMethod, "Method", exc: null, methodBase: GetSourceMethod());
            return startTime;
        }

        /// <summary>
        /// Also writes a "+" entry line to Trace before the time is taken.
        /// </summary>
        public static DateTime MethodAndTrace() {
            WriteToTrace(GetSourceMethod().Name, "+");
            DateTime startTime = DateTime.Now;

            LogWrite(LoggerSettings.Settings.LoggedInputMethod, "Method", exc: null, methodBase: GetSourceMethod());
            return startTime;
        }

        public static DateTime Method(params LoggerParams[] inParams) {
            DateTime startTime = DateTime.Now;

            LogWrite(LoggerSettings.Settings.LoggedInputMethod, "Method", exc: null, methodBase: GetSourceMethod(), param: inParams);
            return startTime;
        }

        public static DateTime MethodAndTrace(params LoggerParams[] inParams) {
            WriteToTrace(GetSourceMethod().Name, "+");
            DateTime startTime = DateTime.Now;

            LogWrite(LoggerSettings.Settings.LoggedInputMethod, "Method", exc: null, methodBase: GetSourceMethod(), param: inParams);
            return startTime;
        }

        /// <summary>
        /// Result entries are gated by LoggedResultMethod; the "AndTrace" variants first write a
        /// "-" line to Trace.
        /// </summary>
        public static void Result() {
            LogWrite(LoggerSettings.Settings.LoggedResultMethod, "Result", exc: null, methodBase: GetSourceMethod());
        }

        public static void ResultAndTrace() {
            WriteToTrace(GetSourceMethod().Name, "-");
            LogWrite(LoggerSettings.Settings.LoggedResultMethod, "Result", exc: null, methodBase: GetSourceMethod());
        }

        /// <summary>
        /// Adds one variable named "Class.Method.Duration (ms)". A start 1.5 s earlier gives
        /// "1500", formatted with the current culture.
        /// </summary>
        public static void Result(DateTime startTime) {
            LoggerParams[] inParams = new LoggerParams[] { };
            inParams = Duration(getMethodName(GetSourceMethod()), startTime, inParams: inParams);

            LogWrite(LoggerSettings.Settings.LoggedResultMethod, "Result", exc: null, methodBase: GetSourceMethod(), param: inParams);
        }

        public static void ResultAndTrace(DateTime startTime) {
            WriteToTrace(GetSourceMethod().Name, "-");
            LoggerParams[] inParams = new LoggerParams[] { };
            inParams = Duration(getMethodName(GetSourceMethod()), startTime, inParams: inParams);

            LogWrite(LoggerSettings.Settings.LoggedResultMethod, "Result", exc: null, methodBase: GetSourceMethod(), param: inParams);
        }

        public static void Result(params LoggerParams[] inParams) {
            LogWrite(LoggerSettings.Settings.LoggedResultMethod, "Result", exc: null, methodBase: GetSourceMethod(), param: inParams);
        }

        public static void ResultAndTrace(params LoggerParams[] inParams) {
            WriteToTrace(GetSourceMethod().Name, "-");
            LogWrite(LoggerSettings.Settings.LoggedResultMethod, "Result", exc: null, methodBase: GetSourceMethod(), param: inParams);
        }

        public static void Result(DateTime startTime, params LoggerParams[] inParams) {
            inParams = Duration(getMethodName(GetSourceMethod()), startTime, inParams: inParams);

            LogWrite(LoggerSettings.Settings.LoggedResultMethod, "Result", exc: null, methodBase: GetSourceMethod(), param: inParams);
        }

        /// <summary>
        /// Gives "DeclaringType.Name" plus the method name with its dots removed, so a constructor
        /// ".ctor" shows as "Class.ctor". A null method gives an empty string.
        /// </summary>
        private static string getMethodName(MethodBase methodBase) {
            if (methodBase != null) {
                return methodBase.DeclaringType.Name + "." + methodBase.Name.Replace(".", "");
            }
            return "";
        }

        public static void ResultAndTrace(DateTime startTime, params LoggerParams[] inParams) {
            WriteToTrace(GetSourceMethod().Name, "-");
            inParams = Duration(getMethodName(GetSourceMethod()), startTime, inParams: inParams);

            LogWrite(LoggerSettings.Settings.LoggedResultMethod, "Result", exc: null, methodBase: GetSourceMethod(), param: inParams);
        }

        /// <summary>
        /// Puts the elapsed milliseconds in front of the existing pairs and returns a new array;
        /// the input array is not changed.
        /// </summary>
        private static LoggerParams[] Duration(string source, DateTime startTime, params LoggerParams[] inParams) {
            TimeSpan ts = DateTime.Now - startTime;
            LoggerParams param = new LoggerParams(source + ".Duration (ms)", ts.TotalMilliseconds.ToString());

            return new LoggerParams[] { param }.Concat(inParams).ToArray();
        }

        /// <summary>
        /// The name goes into the header's type field, because no method is passed and LogWrite
        /// falls back to "MethodLogger". A null or empty name becomes "Params".
        /// </summary>
        public static void Params(string methodName, params LoggerParams[] inParams) {
            if (string.IsNullOrEmpty(methodName)) { methodName = "Params"; }
            LogWrite(LoggerSettings.Settings.LoggedParams, methodName, exc: null, methodBase: null, param: inParams);
        }

        public static void Params(params LoggerParams[] inParams) {
            Logger.Params("Params", inParams);
        }

        /// <summary>
        /// Hiba log
        /// </summary>
        /// <param name="exc"></param>
        /// <param name="showErrorOrThrow">Ha a nia globális showError false, ez felülírja, ha true, akkor lesz általa showError.</param>
        public static void Exception(Exception exc, bool showErrorOrThrow = false) {
            // Logs the exception first. If ShowErrorRequested and the flag are both true, it goes
            // to FailException; if the flag is true but showing is off, it is rethrown. With the
            // flag false, it is only logged.
            MethodBase methodBase = GetSourceMethod();

            LogWrite(LoggerSettings.Settings.LoggedException, methodType: "Exception", exc: exc, methodBase: methodBase);

            if (valvivex.nia.ComStarter.ShowErrorRequested && showErrorOrThrow)
            {
                try
                {
                    valvivex.lib.ValvivexContainer.FailException(exc, getMethodName(Logger.GetSourceMethod()), new StackTrace(true));
                }
                catch (Exception)
                {
                    throw;
                }
            }

            if (false == valvivex.nia.ComStarter.ShowErrorRequested && showErrorOrThrow)
                throw exc;
        }

        /// <summary>
        /// Hiba log
        /// </summary>
        /// <param name="exc"></param>
        /// <param name="inParams"></param>
        public static void Exception(Exception exc, params LoggerParams[] inParams) {
            // Unlike the flag overloads, this one never returns normally after logging: it either
            // calls FailException or rethrows the exception.
            MethodBase methodBase = GetSourceMethod();

            LogWrite(LoggerSettings.Settings.LoggedException, methodType: "Exception", exc: exc, methodBase: methodBase, param: inParams);

            if (valvivex.nia.ComStarter.ShowErrorRequested)
            {
                try
                {
                    valvivex.lib.ValvivexContainer.FailException(exc, getMethodName(Logger.GetSourceMethod()), new StackTrace(true));
                }
                catch (Exception)
                {
                    throw;
                }
            }
            else
                throw exc;
        }

        /// <summary>
        /// Hiba log
        /// </summary>
        /// <param name="exc"></param>
        /// <param name="showErrorOrThrow">Ha a nia globális showError false, ez felülírja, ha true, akkor lesz általa showError.</param>
        /// <param name="inParams"></param>
        public static void Exception(Exception exc, bool showErrorOrThrow, params LoggerParams[] inParams) {
            // Same choice as the bool-only overload, but with extra variables logged, and
            // FailException is called outside a try block before returning.
            MethodBase methodBase = GetSourceMethod();

            LogWrite(LoggerSettings.Settings.LoggedException, methodType: "Exception", exc: exc, methodBase: methodBase, param: inParams);

            if (valvivex.nia.ComStarter.ShowErrorRequested && showErrorOrThrow)
            {
                valvivex.lib.ValvivexContainer.FailException(exc, getMethodName(Logger.GetSourceMethod()), new StackTrace(true));
                return;
            }
            
            if (false == valvivex.nia.ComStarter.ShowErrorRequested && showErrorOrThrow)
            {
                throw exc;
            }
        }

        /// <summary>
        /// Uses a fixed 100-slot array; unfilled slots stay null and LogWrite skips them. Headers
        /// whose key contains "Authorization" are left out. The returned time is meant as the
        /// startTime for HttpResponse.
        /// </summary>
        public static DateTime HttpRequest(WebRequest request, byte[] data) {
            int cnt = 0;
            LoggerParams[] par = new LoggerParams[100];

            void AddParams(string key, string value) {
                par[cnt] = new LoggerParams(key, value);
                cnt++;
            }

            AddParams("-->Request.Timeout", request.Timeout.ToString());
            AddParams("-->Request.Method", request.Method.ToString());
            AddParams("-->Request.AuthenticationLevel", request.AuthenticationLevel.ToString());
            if (request.ContentType != null)
                AddParams("-->Request.ContentType", request.ContentType.ToString());
            if (request.ContentType != null)
                AddParams("-->Reqeust.ContentLength", request.ContentLength.ToString());
            AddParams("-->Request.Uri", request.RequestUri.ToString());

            foreach (string key in request.Headers.AllKeys) {
                if (!key.Contains("Authorization"))
                    AddParams("-->Request.Headers." + key, request.Headers[key].ToString());
            }

            // The body is decoded as UTF-8 whatever ContentType says. A null data array is
            // logged as null.
            AddParams("-->Reqeust.Data", data == null ? null : System.Text.Encoding.UTF8.GetString(data));

            LogWrite(LoggerSettings.Settings.LoggedHttpRequest, "WebRequest", exc: null, methodBase: GetSourceMethod(), param: par);

            return DateTime.Now;
        }

        /// <summary>
        /// A null response returns status -1 with a null body and logs nothing.
        /// </summary>
        public static SenderResponse HttpResponse(HttpWebResponse response, DateTime? startTime = default(DateTime?)) {
            string responsData = null;
            int cnt = 0;
            if (response == null) {
                return new SenderResponse(-1, responsData);
            }

            // Sized for the headers plus up to six fixed entries and the body. The header loop
            // also stops once 100 entries are filled.
            LoggerParams[] par = new LoggerParams[response.Headers.Count + 11];

            void AddParams(string key, string value) {
                par[cnt] = new LoggerParams(key, value);
                cnt++;
            }
            if (startTime.HasValue) {
                TimeSpan ts = DateTime.Now - startTime.Value;
                AddParams("-->Response.Duration", ts.TotalMilliseconds + " ms");
            }
            AddParams("-->Response.StatuscCode", ((int)response.StatusCode).ToString());
            AddParams("<--Response.ContentLength", response.ContentLength.ToString());
            AddParams("<--Response.ContentType", response.ContentType.ToString());
            AddParams("<--Response.ResponseUri", response.ResponseUri.ToString());
            AddParams("<--Response.IsFromCache", response.IsFromCache.ToString());

            foreach (string key in response.Headers.AllKeys) {
                if (!key.Contains("Authorization")) {
                    AddParams("<--Response.Headers." + key, response.Headers[key].ToString());
                    if (cnt == 100)
                        break;
                }
            }
            // The body is read as UTF-8. The finally block logs the entry even when reading
            // throws, and that exception still propagates after the log.
            try {
                using (StreamReader sr = new StreamReader(response.GetResponseStream(), Encoding.UTF8)) {
                    responsData = sr.ReadToEnd();
                }
            }
            finally {
                if (responsData != null) {
                    AddParams("<--Response.Data", responsData);
                }

                LogWrite(LoggerSettings.Settings.LoggedHttpResponse, methodType: "WebResponse", exc: null, methodBase: GetSourceMethod(), param: par);
            }

            // Returns the numeric status code and the body text read above.
            return new SenderResponse((int)response.StatusCode, responsData);
        }

        /// <summary>
        /// Reads and logs the response through HttpResponse and hands back its status and body.
        /// </summary>
        public static ResponseData HttpResponseData(HttpWebResponse response, DateTime? startTime = default(DateTime?)) {
            // A null response yields ResponseCode -1 and a null body, passed through from
            // HttpResponse.
            SenderResponse read = HttpResponse(response, startTime);
            return new ResponseData { ResponseCode = read.StatusCode, ResponseBody = read.Message };
        }

        /// <summary>
        /// Copies the whole body into a MemoryStream and rewinds it to position 0, so the caller
        /// reads from the start. The caller owns the returned stream; a null response returns null.
        /// </summary>
        public static MemoryStream HttpResponseBinary(WebResponse response, bool loggerResponseContent) {
            MemoryStream ms = new MemoryStream();

            if (response == null) {
                return null;
            }

            int cnt = 0;
            // Sized for the headers plus four fixed entries, the size and the optional content.
            LoggerParams[] par = new LoggerParams[response.Headers.Count + 10];

            void AddParams(string key, string value) {
                par[cnt] = new LoggerParams(key, value);
                cnt++;
            }

            AddParams("<--Response.ContentLength", response.ContentLength.ToString());
            AddParams("<--Response.ContentType", response.ContentType.ToString());
            AddParams("<--Response.ResponseUri", response.ResponseUri.ToString());
            AddParams("<--Response.IsFromCache", response.IsFromCache.ToString());

            foreach (string key in response.Headers.AllKeys) {
                AddParams("<--Response.Headers." + key, response.Headers[key].ToString());
            }

            try {
                response.GetResponseStream().CopyTo(ms);
                ms.Position = 0;
            }
            finally {
                // Runs even if copying fails, so the partial size is logged. GetBuffer with Length
                // decodes the bytes without copying the buffer and ignores its unused capacity.
                AddParams("<--Response.Stream.Size", ms.Length.ToString());
                if (loggerResponseContent) {
                    AddParams("<--Response.Data", Encoding.UTF8.GetString(ms.GetBuffer(), 0, (int)ms.Length));
                }

                LogWrite(LoggerSettings.Settings.LoggedHttpResponse, "WebResponse", exc: null, methodBase: GetSourceMethod(), param: par);
            }

            return ms;
        }

        /// <summary>
        /// Previous private memory reading, used for the "Change" figure; it starts at 0, so the
        /// first change equals the full current value.
        /// </summary>
        private static long lastUsingMemoryValue = 0;

        private static string UsedMemory()
        {
            Process process = Process.GetCurrentProcess();

            // The comma before " K" scales by 1000, so 123456789 bytes prints as "123,457 K", with
            // culture-specific grouping.
            string message = string.Format("Current: {0}, Change: {1}", string.Format("{0:#,0, K}", process.PrivateMemorySize64), string.Format("{0:#,0, K}", process.PrivateMemorySize64 - lastUsingMemoryValue));
            lastUsingMemoryValue = process.PrivateMemorySize64;

            process = null;

            return message;
        }

        /// <summary>
        /// Changes the given document in place and returns the same instance. Only the first node
        /// matching each XPath has its text replaced with asterisks, and a path matching nothing is
        /// ignored.
        /// </summary>
        public static XmlDocument SafeXml(XmlDocument sourceXml, params string[] pathForHiden) {
            foreach (string path in pathForHiden) {
                if (sourceXml.SelectSingleNode(path) != null)
                    sourceXml.SelectSingleNode(path).InnerText = "**************";
            }

            return sourceXml;
        }

        /// <summary>
        /// XmlResolver is set to null so no external resources are fetched while loading. A null or
        /// empty string gives an empty document.
        /// </summary>
        public static XmlDocument SafeXml(string sourceXml, params string[] pathForHiden) {
            XmlDocument xml = new XmlDocument();
            xml.XmlResolver = null;

            try {
                if (!string.IsNullOrEmpty(sourceXml))
                    xml.LoadXml(sourceXml);

                return SafeXml(xml, pathForHiden);
            }
            catch (Exception e) {
                // This overload only logs, so a parse or XPath failure returns the document as it
                // stands, with any earlier masks already applied.
                Logger.Exception(e, false);
                return xml;
            }
        }
        #endregion
    }
}
