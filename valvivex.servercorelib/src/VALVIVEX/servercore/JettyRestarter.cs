/*
 * Periodically checks three Windows services and restarts, at night, any whose process has run too
 * long or whose service is not reported as running. Monitor is a thread entry point that wakes
 * every few minutes and calls RestartIfNeeded for each service. That method combines
 * IsServiceRunning and GetProcessRuntime, asks IsRestartNeeded, then picks RestartService (stop,
 * then start) or KillAndStartService (kill processes by executable name, then start). Each step
 * logs through the shared switch and catches its own failures, so one broken service does not stop
 * the others or the loop.
 */
using System;
using System.Diagnostics;
using System.ServiceProcess;
using System.Threading;
using valvivex.servercorelib;
using System.Configuration;

namespace valvivex.servercore
{
    public class JettyRestarter
    {
        /// <summary>
        /// Six minutes between checks. Monitor waits on the cancellation handle, so cancellation
        /// cuts the wait short.
        /// </summary>
        const int RETRY_PERIOD = 6 * 60 * 1000;
        /// <summary>
        /// Five minutes for a service to reach Stopped or Running, after which WaitForStatus throws
        /// and the callers log and swallow the exception.
        /// </summary>
        const int SERVICE_CHANGE_STATE_TIMEOUT = 5 * 60 * 1000;
        const int JOIN_TIMEOUT = 500;
        const int LONG_SERVICE_RUN_HOURS = 15;
        const int OUT_OF_OFFICE_HOUR_BEGIN = 22;
        const int OUT_OF_OFFICE_HOUR_END = 6;

        /// <summary>
        /// Named after the class in lower case with default value "1", so logging is on unless
        /// configuration switches it off.
        /// </summary>
        private static BooleanSwitch ssIntf = new BooleanSwitch(typeof(JettyRestarter).Name.ToLowerInvariant(), String.Format("Protokoluje rozhraní {0}", typeof(JettyRestarter)), "1");
        /// <summary>
        /// Both conditions must hold. The night window excludes 22 and 6, so only hours 23 and 0 to
        /// 5 qualify. Runtime must exceed 15 hours strictly: 23:30 with 16 h gives true, 22:45 with
        /// 20 h gives false, and TimeSpan.MaxValue always passes the runtime test.
        /// </summary>
        public static bool IsRestartNeeded(DateTime now, TimeSpan runtime)
        {
            int hour = now.Hour;
            double running = runtime.TotalHours;
                       
            bool isOutOfOfficeHour = (hour > OUT_OF_OFFICE_HOUR_BEGIN || hour < OUT_OF_OFFICE_HOUR_END);
            bool isLongRuntime     = (running > LONG_SERVICE_RUN_HOURS);

            return isOutOfOfficeHour && isLongRuntime;
        }

        public static void KillAndStartService(String exeName, String serviceName)
        {
            Logger.WriteToLog(ssIntf, "+KillAndStartService",exeName,serviceName);

            //loop
            Process[] processes = Process.GetProcessesByName(exeName);
            if (null!= processes)
            {
                foreach (Process p in processes)
                {
                    Logger.WriteToLog(ssIntf, "KillAndStartService","Killing", p.Id);
                    // A failing kill, for example of a process that has already exited, is traced
                    // and the loop moves on. The 200 ms pause follows only a kill that did not
                    // throw.
                    try
                    {
                        p.Kill();
                        Thread.Sleep(200);
                    }
                    catch (Exception e)
                    {
                        Trace.WriteLine(e.ToString());
                    }
                } // next process id
            }

            //init
            ServiceController service = new ServiceController(serviceName);

            //start service
            try
            {
                // Start is attempted even if no process was found or some kills failed. Failing to
                // reach Running within five minutes is logged, not rethrown.
                TimeSpan timeout = TimeSpan.FromMilliseconds(SERVICE_CHANGE_STATE_TIMEOUT);
                Logger.WriteToLog(ssIntf, "KillAndStartService", "Starting service", serviceName);

                //start
                service.Start();
                service.WaitForStatus(ServiceControllerStatus.Running, timeout);
                Logger.WriteToLog(ssIntf, "KillAndStartService", "Service started", serviceName);
            }
            catch (Exception e)
            {
                Logger.WriteToLog(ssIntf, "KillAndStartService", e, "Start service failed", serviceName);
                // NOP
            }

            Logger.WriteToLog(ssIntf, "-KillAndStartService");
        }

        public static void Monitor(Object obj)
        {
            //init       
            
            Logger.WriteToLog(ssIntf, "+Monitor");

            //is restarter disabled
            
            String restarterDisabled = ConfigurationManager.AppSettings["RestarterDisabled"];
            if ("1".Equals(restarterDisabled))
            {
                Logger.WriteToLog(ssIntf, "-Monitor", "Disabled");
                return;
            }
            
            // obj must be a boxed CancellationToken, or this cast throws.
            CancellationToken token = (CancellationToken)obj;
            // Each pass waits first, so the first check comes six minutes after start. If
            // cancellation ends a wait early, the three checks still run once more before the loop
            // exits.
            while (!token.IsCancellationRequested)
            {
                // restart services and daemons, but only and only if needed
                try
                {
                    // retry
                    token.WaitHandle.WaitOne(RETRY_PERIOD);
                    
                    RestartIfNeeded("valvivex.jetty", "valvivex.jetty");
                    RestartIfNeeded("valvivex.ebooking-1", "valvivex.ebooking-1");
                    RestartIfNeeded("valvivex.ecommunication-1", "valvivex.ecommunication-1");
                }
                catch (Exception e)
                {
                    Logger.WriteToLog(ssIntf, "Monitor", e, "Unexpected exception");
                }
            }

            Logger.WriteToLog(ssIntf, "-Monitor");
        }

        /// <summary>
        /// A failed stop, for example of a service that is already stopped, is logged and the start
        /// is still tried on the same controller.
        /// </summary>
        public static void RestartService(String serviceName)
        {
            Logger.WriteToLog(ssIntf, "+RestartService", serviceName);

            //init
            ServiceController service = new ServiceController(serviceName);

            //stop service
            try
            {
                int ts = Environment.TickCount;
                TimeSpan timeout = TimeSpan.FromMilliseconds(SERVICE_CHANGE_STATE_TIMEOUT);
                Logger.WriteToLog(ssIntf, "RestartService", "Stopping service", serviceName);

                //stop
                service.Stop();
                service.WaitForStatus(ServiceControllerStatus.Stopped, timeout);
                Logger.WriteToLog(ssIntf, "RestartService", "Service stopped", serviceName);
            }
            catch (Exception e)
            {
                Logger.WriteToLog(ssIntf, "RestartService", e, "Stop service failed", serviceName);
                // NOP
            }

            //start service
            try
            {
                TimeSpan timeout = TimeSpan.FromMilliseconds(SERVICE_CHANGE_STATE_TIMEOUT);
                Logger.WriteToLog(ssIntf, "RestartService", "Starting service", serviceName);

                //start
                service.Start();
                service.WaitForStatus(ServiceControllerStatus.Running, timeout);
                Logger.WriteToLog(ssIntf, "RestartService", "Service started", serviceName);
            }
            catch (Exception e)
            {
                Logger.WriteToLog(ssIntf, "RestartService", e, "Start service failed", serviceName);
                // NOP
            }

            Logger.WriteToLog(ssIntf, "-RestartService");
        }



        /// <summary>
        /// Returns the age of the last process in the array whose start time can be read, and zero
        /// for an empty array. Win32 error 5 (access denied) skips that process; any other Win32
        /// error reaches RestartIfNeeded's catch.
        /// </summary>
        private static TimeSpan GetProcessRuntime(Process[] processes)
        {
            Logger.WriteToLog(ssIntf, "+GetProcessRuntime");

            //init
            TimeSpan runtime = new TimeSpan();

            //loop
            foreach (Process process in processes)
            {
                try
                {
                    // this closure is vulnerable upon access denied 
                    runtime = DateTime.Now - process.StartTime;
                }
                catch (System.ComponentModel.Win32Exception e)
                {
                    if (e.NativeErrorCode == 5)
                        continue;
                    throw;
                }
            }

            Logger.WriteToLog(ssIntf, "-GetProcessRuntime", runtime.Seconds);

            return runtime;
        }

        /// <summary>
        /// Only Running gives true. Pending states, Stopped, and any failure such as a service name
        /// that is not installed all give false.
        /// </summary>
        private static Boolean IsServiceRunning(String serviceName)
        {
            Logger.WriteToLog(ssIntf, "+IsServiceRunning", serviceName);

            //init
            bool running = false;

            //service status
            try
            {
                ServiceController serviceController = new ServiceController(serviceName);
                running = (ServiceControllerStatus.Running == serviceController.Status);
            }
            catch
            {
                running = false;
            }

            Logger.WriteToLog(ssIntf, "-IsServiceRunning", serviceName, running);

            return running;
        }

        /// <summary>
        /// A service that is not running keeps runtime at TimeSpan.MaxValue, so at night it is
        /// always killed and started, even when no process of that name exists. A running service
        /// is judged by its process runtime and gets RestartService. In daytime hours nothing
        /// happens.
        /// </summary>
        private static void RestartIfNeeded(string exeName, string serviceName)
        {
            Logger.WriteToLog(ssIntf, "-RestartIfNeeded", exeName, serviceName);
            

            try
            {
                //get process in execution
                Process[] processes = Process.GetProcessesByName(exeName);
                if (null != processes)
                {

                    Boolean serviceIsRunning = IsServiceRunning(serviceName);

                    TimeSpan runtime = TimeSpan.MaxValue;

                    //get process runtime                    
                    if (serviceIsRunning) runtime = GetProcessRuntime(processes);

                    //restart if needed
                    if (IsRestartNeeded(DateTime.Now, runtime))
                    {
                        if (serviceIsRunning) RestartService(serviceName);
                        else KillAndStartService(exeName, serviceName);
                    }
                }
            }
            catch (Exception e)
            {
                Logger.WriteToLog(ssIntf, "RestartIfNeeded", e, "Unexpected exception", exeName, serviceName);
            }
            Logger.WriteToLog(ssIntf, "-RestartIfNeeded");
        }
    }
}
