using System;
using System.Diagnostics;
using valvivex.lib;

namespace VALVIVEX.Tools
{
    /// <summary>
    /// The exception logger that ValvivexContainer.LogException creates: logs the exception with the
    /// context of this process (product, serial number, machine, module) through
    /// ExceptionContextInfo.LogException, which sends the report and writes the trace and module logs.
    /// </summary>
    public class DefaultValvivexExceptionLogger : IValvivexExceptionLogger
    {
        public void LogException(Exception ex, string detailMessage, StackTrace sourceStack, string[] trackLines)
        {
            ExceptionContextInfo.LogException(ex, detailMessage, sourceStack, trackLines ?? new string[0],
                ExceptionContextInfo.Create(), ExceptionContextInfo.ExceptionHandlingType.Suppressed);
        }
    }
}
