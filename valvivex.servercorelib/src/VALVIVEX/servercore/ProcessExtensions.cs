/*
 * Finds a process's parent through the Windows "Process" performance counters. These name
 * instances "name", "name#1", "name#2" and so on for processes that share an executable name.
 */
using System.Diagnostics;


namespace valvivex.servercore
{   
    public static class ProcessExtensions
    {
        public static Process Parent (this Process process)
        {
            return FindPidFromIndexedProcessName(FindIndexedProcessName(process.Id));
        }

        /// <summary>
        /// Tries each instance index and returns the one whose ID Process counter equals pid. If
        /// none matches, it returns the last name tried, or null when no process has that name.
        /// </summary>
        private static string FindIndexedProcessName(int pid)
        {
            var processName = Process.GetProcessById(pid).ProcessName;
            var processesByName = Process.GetProcessesByName(processName);
            string processIndexdName = null;

            for (int index = 0; index < processesByName.Length; index++)
            {
                processIndexdName = index == 0 ? processName : processName + "#" + index;
                var processId = new PerformanceCounter("Process", "ID Process", processIndexdName);
                if ((int)processId.NextValue() == pid)
                {
                    return processIndexdName;
                }
            }

            return processIndexdName;
        }

        /// <summary>
        /// Reads the parent's pid from the Creating Process ID counter. GetProcessById throws if
        /// that parent has already exited.
        /// </summary>
        private static Process FindPidFromIndexedProcessName(string indexedProcessName)
        {
            var parentId = new PerformanceCounter("Process", "Creating Process ID", indexedProcessName);
            return Process.GetProcessById((int)parentId.NextValue());
        }

    }              
   
}
