/*
 * Formats trace lines as [assembly][version][switch display name]|ident|time|args, with a bar
 * after each argument. The plain overload writes only when the switch is enabled, and the
 * exception overload writes always. A call whose third argument is an Exception binds to the
 * exception overload.
 */
using System;
using System.Diagnostics;
using System.Reflection;

namespace valvivex.servercorelib
{
    public class Logger
    {
        static string assemblyName = Assembly.GetExecutingAssembly().GetName().Name;
        static string assemblyVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
        public static void WriteToLog(BooleanSwitch ssIntf, string ident, params object[] args)
        {
           string concatedArgs = "";
            foreach (var arg in args)
            {
                concatedArgs += $"{arg}|";
            }
            // Example: WriteToLog(sw, "+Commit", 7) with switch dbupdater writes
            // "[name][version][dbupdater]|+Commit|<sortable local time>|7|".
            Trace.WriteLineIf(ssIntf.Enabled, $"[{assemblyName}][{assemblyVersion}][{ssIntf.DisplayName}]|{ident}|{DateTime.Now.ToString("s")}|{concatedArgs}");
        }
        
        /// <summary>
        /// Writes regardless of the switch's state; the ident gets a * prefix and the args follow the time.
        /// </summary>
        public static void WriteToLog(BooleanSwitch ssIntf, string ident, Exception exc, params object[] args)
        {
            string concatedArgs = "";
            foreach (var arg in args)
            {
                concatedArgs += $"{arg}|";
            }
            Trace.WriteLine($"[{assemblyName}][{assemblyVersion}][{ssIntf.DisplayName}]|*{ident}|EXCEPTION|{exc}|{DateTime.Now.ToString("s")}|{concatedArgs}");
        }
    }
}
