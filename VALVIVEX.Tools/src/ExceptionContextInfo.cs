using VALVIVEX.Tools.Helpers;
using VALVIVEX.Tools.Log.EventReporting.Abstracts;
using VALVIVEX.Tools.Log.EventReporting.Injectors;
using VALVIVEX.Tools.Log.EventReporting.Model;
using VALVIVEX.Tools.Repositories.FileSystem.Abstract;
using System;
using System.Diagnostics;
using System.IO;
using System.Net;

namespace VALVIVEX.Tools
{
    /// <summary>
    /// Define calling context of exception
    /// </summary>
    public class ExceptionContextInfo
    {
        /// <summary>
        /// Directory where exception should be logged
        /// </summary>
        public string Directory;

        /// <summary>
        /// LKS VALVIVEX machine id (unique machine client identifier)
        /// </summary>
        public string MachineId;

        /// <summary>
        /// Module name of exception source witout path and extension
        /// </summary>
        public string ModuleFileNameWithoutExtension;

        /// <summary>
        /// VALVIVEX product name
        /// </summary>
        public string ProductName;

        /// <summary>
        /// VALVIVEX product version
        /// </summary>
        public string ProductVersion;

        /// <summary>
        /// VALVIVEX product serial No
        /// </summary>
        public string SerialNo;

        /// <summary>
        /// Last messages from blackbox
        /// </summary>
        public string StepsToReplicate;

        /// <summary>
        /// Create new instance of exception conte where are given information of machine environment
        /// </summary>
        /// <returns></returns>
        public static ExceptionContextInfo Create()
        {
            // Each piece of context is filled in its own try block, so a failure in one source
            // leaves that field null and never prevents the others or the return.
            ExceptionContextInfo exInfo = new ExceptionContextInfo();
            try
            {
                ObtainProductNameAndSerialNo(ref exInfo.ProductName, ref exInfo.SerialNo);
            }
            catch { }

            try
            {
                exInfo.StepsToReplicate = ObtainStepsToReplicate();
            }
            catch { }

            try
            {
                exInfo.MachineId = VALVIVEX.Tools.MachineId.ID;
            }
            catch { }

            try
            {
                // The module name is passed by ref, so it keeps its old value (null here) if the
                // process query throws, while directory and version are reset to null.
                ObtainProcessInfo(ref exInfo.ModuleFileNameWithoutExtension, out exInfo.Directory, out exInfo.ProductVersion);
            }
            catch { }

            return exInfo;
        }

        /// <summary>
        /// Log exception + fatal + exinfo
        /// </summary>
        /// <param name="ex">Exception detail to log</param>
        /// <param name="detailMessage">Own detail message to log</param>
        /// <param name="sourceStack">StackTrace where the exception was raised, if null then it is captured </param>
        /// <param name="trackLines">Sequence of last code lines execution, which raised exception</param>
        /// <param name="exInfo">Calling context info</param>
        /// <param name="exHandlingType">Info about exception raising</param>
        public static void LogException(Exception ex, string detailMessage, StackTrace sourceStack, string[] trackLines, ExceptionContextInfo exInfo, ExceptionHandlingType exHandlingType)
        {
            //try to log exception asynchronously
            try
            {
                string productName = string.Empty;
                string serialNo = string.Empty;

                // Product name and serial are looked up again here rather than taken from exInfo,
                // so the persisted source is filled even when exInfo is null or incomplete.
                ObtainProductNameAndSerialNo(ref productName, ref serialNo);

                PersistedSource valvivexSourceInfo = new PersistedSource(PersistedSourceType.ValvivexServerSpyInfoDetail, MimeType.ApplicationJson, productName, serialNo);
                ValvivexServerSpyInfo spyInfo = new ValvivexServerSpyInfo(valvivexSourceInfo, ex, detailMessage, sourceStack, trackLines, exInfo, exHandlingType);
                AsyncMethodCaller caller = new AsyncMethodCaller(ValvivexServerExceptionContextInfoInjector.AnalyzeSpyInfo);
                // BeginInvoke is followed at once by EndInvoke, so the caller blocks until
                // AnalyzeSpyInfo finishes, and any exception it throws comes back here and is
                // caught below.
                IAsyncResult result = caller.BeginInvoke(spyInfo, null, null);
                caller.EndInvoke(result);

            }
            catch (Exception asyncEx)
            {
                // On failure the exception is written to trace here and again by the unconditional
                // trace call at the end, so trace output holds it twice.
                Trace.WriteLine("ASYNCHRONNOUS_INJECT_ERROR: " + asyncEx.Message);
                //On error log exception synchronously
                LogExceptionToTraceListener(ex, detailMessage, sourceStack, trackLines, exInfo, exHandlingType);

            }

            //Log exception to file only for LKS modules
            try
            {
                if (exInfo != null)
                {
                    if (!string.IsNullOrWhiteSpace(exInfo.ModuleFileNameWithoutExtension))
                    {
                        if (!string.IsNullOrWhiteSpace(exInfo.Directory))
                        {
                            // Only the module names listed below get a file log; every other
                            // module gets trace output alone.
                            switch (exInfo.ModuleFileNameWithoutExtension)
                            {
                                case "msmws002":
                                case "doktorproxy":
                                    {
                                        string fileName = exInfo.ModuleFileNameWithoutExtension + "-netexception.log";
                                        string logFilePath = Path.Combine(exInfo.Directory, fileName);
                                        // The file is removed when it was created before today, so
                                        // each file holds one day of entries, and the Append below
                                        // starts a fresh one.
                                        DeleteOldLogIfExist(logFilePath);

                                        // FileShare.ReadWrite lets other processes or threads read
                                        // or append to the same log while this entry is written.
                                        using (FileStream fs = new FileStream(logFilePath, FileMode.Append, FileAccess.Write, FileShare.ReadWrite))
                                        {
                                            using (StreamWriter w = new StreamWriter(fs))
                                            {
                                                LogExceptionToTextWriter(w, ex, detailMessage, sourceStack, trackLines, exInfo, exHandlingType);
                                            }
                                        }

                                        break;
                                    }
                            }
                        }
                    }
                }
            }
            catch
            {
            }

            try
            {
                // This always runs, whether or not the injection above or the file write
                // succeeded.
                LogExceptionToTraceListener(ex, detailMessage, sourceStack, trackLines, exInfo, exHandlingType);
            }
            catch
            {
            }
        }

        /// <summary>
        ///  Obtain main module name, file version and directory from current process
        /// </summary>
        /// <param name="moduleFileNameWithoutExtension">(ref) Module name without extension</param>
        /// <param name="directory">(out) Path to directory where is placed running module</param>
        /// <param name="productVersion">(out) Product version extracted from file</param>
        public static void ObtainProcessInfo(ref string moduleFileNameWithoutExtension, out string directory, out string productVersion)
        {
            try
            {
                ProcessModule module = Process.GetCurrentProcess().MainModule;
                string fileName = module.FileName;
                productVersion = module.FileVersionInfo.FileVersion;

                directory = Path.GetDirectoryName(fileName);
                // The name is lower-cased so it matches the lower-case cases in LogException's
                // switch.
                moduleFileNameWithoutExtension = Path.GetFileNameWithoutExtension(fileName).ToLowerInvariant();
            }
            catch
            {
                // moduleFileNameWithoutExtension is a ref parameter and is left untouched on
                // failure; only the out parameters must be assigned here.
                directory = null;
                productVersion = null;
            }
        }

        /// <summary>
        ///  Давай получим серийный номер и название продукта любыми средствами, потому что от этого может зависить вся дальнейшая работа
        /// </summary>
        /// <param name="foundProductName">(ref) название продукта</param>
        /// <param name="foundSerialNo">(ref) серийный номер продукта</param>
        public static void ObtainProductNameAndSerialNo(ref string foundProductName, ref string foundSerialNo)
        {
            try
            {
                //попытаемся через родные dll тулзы VALVIVEX достать данные об продукте VALVIVEX, то наше предпочтительное решение.
                foundSerialNo = GoblinRawConnector.TryFindSerialVersion(out foundProductName);
                // The blackbox listener's "serial" attribute is used only when the native lookup
                // returns no serial; the product name then keeps whatever TryFindSerialVersion
                // set.
                if (string.IsNullOrWhiteSpace(foundSerialNo))//фоллбек
                {
                    BlackBoxTraceListenerFactory factory = new BlackBoxTraceListenerFactory();
                    var blackBoxListener = factory.Listener;

                    if (blackBoxListener != null)
                    {
                        foundSerialNo = blackBoxListener.Attributes["serial"];
                    }
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Obtains product version from file of current process
        /// </summary>
        /// <returns></returns>
        public static string ObtainProductVersion()
        {
            return Process.GetCurrentProcess().MainModule.FileVersionInfo.FileVersion;
        }

        /// <summary>
        /// Try to obtain last steps from blackbox, that can be used for steps to replicate
        /// </summary>
        /// <returns>Actually blackbox content limited to last 50 messages</returns>
        public static string ObtainStepsToReplicate()
        {
            string stepsToReplicate = null;

            try
            {
                var factory = new BlackBoxTraceListenerFactory(); ;
                string[] lastMessages = factory.GetLastMessages();

                if (lastMessages != null && lastMessages.Length > 0)
                {
                    // Returns null, not an empty string, when no blackbox is registered or it
                    // holds no messages.
                    stepsToReplicate = string.Join("\r\n", lastMessages);
                }
            }
            catch
            { }

            return stepsToReplicate;
        }

        /// <summary>
        /// Delete old log file if exist
        /// </summary>
        /// <param name="logFilePath"></param>
        private static void DeleteOldLogIfExist(string logFilePath)
        {
            try
            {
                DateTime fileCreateDate = File.GetCreationTime(logFilePath);
                // Creation time is compared to today's midnight; for a missing file
                // GetCreationTime gives an early placeholder date, and deleting a missing file is
                // a no-op.
                if (DateTime.Today > fileCreateDate)
                {
                    File.Delete(logFilePath);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Log given exception into text writer
        /// </summary>
        /// <param name="w"></param>
        /// <param name="ex"></param>
        /// <param name="detailMessage"></param>
        /// <param name="sourceStack"></param>
        /// <param name="trackLines"></param>
        /// <param name="exInfo"></param>
        /// <param name="exHandlingType"></param>
        private static void LogExceptionToTextWriter(TextWriter w, Exception ex, string detailMessage, StackTrace sourceStack, string[] trackLines, ExceptionContextInfo exInfo, ExceptionHandlingType exHandlingType)
        {
            // The first token is the handling type in upper case, e.g. "RAISEDEXCEPTION" or
            // "SUPPRESSEDEXCEPTION", followed by an ISO 8601 timestamp.
            w.WriteLine(String.Format(exHandlingType.ToString().ToUpperInvariant() + "EXCEPTION|{0}|{1}", DateTime.Now.ToString("o"), detailMessage));

            if (exInfo != null)
            {
                w.WriteLine(String.Format("FAILEXCEPTION.exceptionInfo|{0}|{1}|{2}|{3}", exInfo.ProductName, exInfo.SerialNo, exInfo.ProductVersion, exInfo.MachineId));
            }

            w.WriteLine(ex.ToString());

            if (ex is WebException)
            {
                WebException webEx = (WebException)ex;
                w.WriteLine(webEx.ToString());
                try
                {
                    // Response is null for failures without an HTTP reply; the resulting exception
                    // is swallowed, so only the status line is lost.
                    using (StreamReader reader = new StreamReader(webEx.Response.GetResponseStream()))
                    {
                        w.WriteLine(String.Format("WEBEXCETION|status:{0}", webEx.Status));
                        w.WriteLine(reader.ReadToEnd());
                    }
                }
                catch
                { }
            }

            w.WriteLine("FAILEXCEPTION.sourceStack");
            // Without a supplied stack, the stack of this logging call is captured, which shows
            // the logger's callers, not the throw site.
            w.WriteLine((sourceStack != null) ? sourceStack.ToString() : (new StackTrace(true)).ToString());

            // Explicit track lines take precedence over the blackbox history in exInfo; only one
            // of the two is written.
            if (trackLines != null)
            {
                w.WriteLine("FAILEXCEPTION.stepsToReplicate");
                var stepsToReplicate = string.Join("\r\n", trackLines);
                w.WriteLine(stepsToReplicate);
            }
            else if (exInfo != null && !string.IsNullOrWhiteSpace(exInfo.StepsToReplicate))
            {
                w.WriteLine("FAILEXCEPTION.stepsToReplicate");
                w.WriteLine(exInfo.StepsToReplicate);
            }

            // The "---" line separates entries in the appended log file.
            w.WriteLine("---");
        }

        /// <summary>
        /// Log given exception into trace listeners
        /// </summary>
        /// <param name="ex"></param>
        /// <param name="detailMessage"></param>
        /// <param name="sourceStack"></param>
        /// <param name="trackLines"></param>
        /// <param name="exInfo"></param>
        /// <param name="exHandlingType"></param>
        private static void LogExceptionToTraceListener(Exception ex, string detailMessage, StackTrace sourceStack, string[] trackLines, ExceptionContextInfo exInfo, ExceptionHandlingType exHandlingType)
        {
            Trace.WriteLine(String.Format(exHandlingType.ToString().ToUpperInvariant() + "EXCEPTION|{0}|{1}", DateTime.Now.ToString("o"), detailMessage));

            if (exInfo != null)
            {
                Trace.WriteLine(String.Format("FAILEXCEPTION.exceptionInfo|{0}|{1}|{2}|{3}", exInfo.ProductName, exInfo.SerialNo, exInfo.ProductVersion, exInfo.MachineId));
            }

            Trace.WriteLine(ex.ToString());
            WebException webEx = ex as WebException;
            if (webEx != null)
            {
                Trace.WriteLine(webEx.ToString());
                try
                {
                    // leaveOpen is true, so the response stream is not closed by this reader.
                    using (StreamReader reader = new StreamReader(webEx.Response.GetResponseStream(), System.Text.Encoding.UTF8, true, 1024, true))
                    {
                        Trace.WriteLine(String.Format("WEBEXCETION|status:{0}", webEx.Status));
                        Trace.WriteLine(reader.ReadToEnd());
                    }
                }
                catch
                { }
            }

            Trace.WriteLine("FAILEXCEPTION.sourceStack");
            Trace.WriteLine((sourceStack != null) ? sourceStack.ToString() : (new StackTrace(true)).ToString());
        }

        public delegate string AsyncMethodCaller(ValvivexServerSpyInfo spyInfo);

        /// <summary>
        /// Exception handling type, when raised then exception is logged with FATAL and DEBUG, when suppressed then only debug
        /// </summary>
        public enum ExceptionHandlingType
        {
            Raised,
            Suppressed
        }
    }
}
