using System;
using System.Diagnostics;

namespace BuildInstall
{
    /// <summary>
    /// Starts external programs (setup.exe, update.exe, keytool) for the update and server code.
    /// </summary>
    public class Toolkit
    {
        /// <summary>
        /// Runs the program, waits for it and returns what it wrote to its output and error streams.
        /// </summary>
        public static string ExecCMD(string exe, string args)
        {
            var startInfo = new ProcessStartInfo(exe, args)
            {
                UseShellExecute = false,
                CreateNoWindow = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            using (var process = Process.Start(startInfo))
            {
                var error = process.StandardError.ReadToEndAsync();
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return output + error.Result;
            }
        }

        /// <summary>
        /// Starts the program through the shell and returns its process id without waiting.
        /// </summary>
        public static string ShellExecCMDWithoutWaitForExit(string exe, string args)
        {
            using (var process = Process.Start(new ProcessStartInfo(exe, args) { UseShellExecute = true }))
            {
                return process.Id.ToString();
            }
        }

        /// <summary>
        /// Starts the program through the shell; waits for its end when asked and returns its exit code.
        /// </summary>
        public static int ShellExecuteCmd(string exe, string args, bool waitForExit)
        {
            using (var process = Process.Start(new ProcessStartInfo(exe, args) { UseShellExecute = true }))
            {
                if (!waitForExit)
                    return 0;
                process.WaitForExit();
                return process.ExitCode;
            }
        }
    }
}
