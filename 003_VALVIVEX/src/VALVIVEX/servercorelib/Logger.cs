using System;
using System.Diagnostics;
using System.Reflection;

namespace valvivex.servercorelib
{
    class Logger
    {
        static string assemblyName = Assembly.GetExecutingAssembly().GetName().Name;
        static string assemblyVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
        /// <summary>
        /// Writes one pipe-separated line only when the switch is enabled:
        /// [assembly][version][switch]|ident|time|arg1|arg2|...
        /// </summary>
        internal static void WriteToLog(BooleanSwitch ssIntf, string ident, params object[] args)
        {
           string concatedArgs = "";
            foreach (var arg in args)
            {
                concatedArgs += $"{arg}|";
            }
            Trace.WriteLineIf(ssIntf.Enabled, $"[{assemblyName}][{assemblyVersion}][{ssIntf.DisplayName}]|{ident}|{DateTime.Now.ToString("s")}|{concatedArgs}");
        }
        
        /// <summary>
        /// Writes regardless of the switch's state and ignores args; the ident gets a * prefix.
        /// </summary>
        internal static void WriteToLog(BooleanSwitch ssIntf, string ident, Exception exc, params object[] args)
        {
            string concatedArgs = "";
            foreach (var arg in args)
            {
                concatedArgs += $"{arg}|";
            }
            Trace.WriteLine($"[{assemblyName}][{assemblyVersion}][{ssIntf.DisplayName}]|*{ident}|EXCEPTION|{exc}|{DateTime.Now.ToString("s")}");
        }
    }
}
