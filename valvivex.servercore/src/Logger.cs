/*
 * Formats trace lines as "[assembly][version][switch name]|ident|timestamp|args" on
 * System.Diagnostics.Trace, so they reach whatever listeners AuthService.OnStart attached.
 */
using System;
using System.Diagnostics;

namespace valvivex.servercore
{
    internal class Logger
    {
        private static string assemblyName = System.Reflection.Assembly.GetExecutingAssembly().GetName().Name;
        private static string assemblyVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
        
        internal static void WriteToLog(System.Diagnostics.BooleanSwitch ssIntf, string ident, params object[] args)
        {
            string s = "";

            // Every argument is followed by "|", so the arguments ("a", 5) become "a|5|".
            foreach (object i in args)
                s += String.Format("{0}|", i);

            System.Diagnostics.Trace.WriteLineIf(ssIntf.Enabled, String.Format("[{0}][{1}][{2}]|{3}|{4}|{5}", assemblyName, assemblyVersion, ssIntf.DisplayName, ident, System.DateTime.Now.ToString("s"), s));
        }

        internal static void WriteToLog(System.Diagnostics.BooleanSwitch ssIntf, string ident, System.Exception exc, params object[] args)
        {
            string s = "";

            foreach (object i in args)
                s += String.Format("{0}|", i);
            // Unlike the overload above, this writes whether or not the switch is enabled, marks
            // the ident with "*" and puts the exception text before the timestamp.
            System.Diagnostics.Trace.WriteLine(String.Format("[{0}][{1}][{2}]|*{3}|EXCEPTION|{5}|{4}|{6}", assemblyName, assemblyVersion, ssIntf.DisplayName, ident, System.DateTime.Now.ToString("s"), exc, s));
        }
    }
}
