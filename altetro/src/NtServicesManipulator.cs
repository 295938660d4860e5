/*
 * Stops and starts a fixed set of Windows services that use the database, handling each service on
 * its own long-running task. StopServices waits for every service to reach Stopped. If any stop
 * fails, it calls StartServices to bring the services back and then throws the collected errors.
 * StartServices only sends start requests and does not wait for the Running state. Both methods
 * treat a service that is not installed as nothing to do, trace each step to the shared
 * TraceSource, and pass the constructor's cancellation token to every task and wait.
 */
using valvivex.servercore;
using ixberen;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceProcess;
using System.Threading;
using System.Threading.Tasks;
using System.Diagnostics;

namespace altetro
{
    public class NtServicesManipulator
    {
        /// <summary>
        /// Both methods walk this same list, so a name added here is both stopped before and
        /// started after the database work.
        /// </summary>
        private String[] SERVICE_NAMES_USING_DATABASE = new String[]{
            "valvivex.brevir-1",
            "valvivex.ebooking-1",
            "valvivex.ecommunication-1",
            "valvivex.erepository-1",
            "valvivex.etrzby-1"
        };

        /// <summary>
        /// This value is both the per-service WaitForStatus limit and the overall WaitAll limit.
        /// The two run at about the same time, so whichever expires first decides the outcome.
        /// </summary>
        private const int TIMEOUTMILLISECONDS = 30000;

        /// <summary>
        /// Cancelling makes WaitAll throw OperationCanceledException. The outer catch traces and
        /// rethrows it.
        /// </summary>
        private CancellationToken cancellationToken;

        private TraceSource trace;

        public NtServicesManipulator(TraceSource trace, CancellationToken ct)
        {
            this.trace = trace;

            this.cancellationToken = ct;
        }

        internal void StopServices()
        {
            this.trace.TraceEvent(TraceEventType.Information, 0, String.Format(@"+StopServices"));
            try
            {
                // There is one task per service. The queue only collects them for the single
                // WaitAll below.
                Queue<Task<Exception>> tasks = new Queue<Task<Exception>>();

                foreach (var serviceName in SERVICE_NAMES_USING_DATABASE)
                {
                    // Each task returns its exception instead of throwing, so Task.WaitAll never
                    // sees a faulted task; per-service failures are collected after the wait and rethrown.
                    var task = Task.Factory.StartNew<Exception>((state) =>
                    {
                        Exception result = null;
                        try
                        {
                            ServiceController serviceController = null;
                            try
                            {
                                // The constructor throws ArgumentException for an unusable name.
                                // That case is only traced, and the task returns null as if it
                                // succeeded.
                                serviceController = new ServiceController(serviceName);
                            }
                            catch (System.ArgumentException exArg)
                            {
                                trace.TraceEvent(TraceEventType.Information, 0, String.Format("serviceControler not found: {0}", serviceName));
                            }

                            if (serviceController != null)
                            {
                                using (serviceController)
                                {
                                    ServiceControllerStatus? status = null;
                                    try
                                    {
                                        // Reading Status queries the service manager, so a service
                                        // that does not exist shows up here rather than in the
                                        // constructor.
                                        status = serviceController.Status;
                                    }
                                    catch (System.InvalidOperationException exInvOp)
                                    {
                                        System.ComponentModel.Win32Exception exWin32 = exInvOp.InnerException as System.ComponentModel.Win32Exception;
                                        // Native error 1060 leaves status null, so the service is
                                        // skipped. Any other failure is rethrown to the catch
                                        // below and becomes the task's result.
                                        if (exWin32 != null && exWin32.NativeErrorCode == 1060)
                                            status = null;
                                        else
                                            throw;
                                    }

                                    if (status.HasValue)
                                    {
                                        if (status != ServiceControllerStatus.Stopped)
                                        {
                                            trace.TraceEvent(TraceEventType.Information, 0, String.Format("stopping service: {0}", serviceName));

                                            // Stop only sends the request. WaitForStatus below
                                            // blocks until Stopped, or throws
                                            // System.ServiceProcess.TimeoutException after 30
                                            // seconds, which then becomes this task's result.
                                            serviceController.Stop();

                                            var timeout = TimeSpan.FromMilliseconds(TIMEOUTMILLISECONDS);

                                            trace.TraceEvent(TraceEventType.Information, 0, String.Format("waiting for stop: {0}", serviceName));

                                            serviceController.WaitForStatus(ServiceControllerStatus.Stopped, timeout);

                                            trace.TraceEvent(TraceEventType.Information, 0, String.Format("service stopped: {0}", serviceController.ServiceName));

                                        }
                                        else
                                        {
                                            // A service that is already stopped is left alone and
                                            // counts as success.
                                            trace.TraceEvent(TraceEventType.Information, 0, String.Format("serviceControler already stopped: {0}", serviceName));
                                        }
                                    }

                                }
                            }


                        }
                        catch (System.Exception ex)
                        {
                            trace.TraceEvent(TraceEventType.Information, 0, String.Format("exception during stop service: {0}", serviceName));
                            trace.TraceEvent(TraceEventType.Information, 0, ex.ToString());

                            // The exception is returned rather than thrown, so that the cause
                            // reaches the failure check below through Result.
                            result = ex;
                        }
                        return result;
                    }, serviceName, cancellationToken, TaskCreationOptions.LongRunning, TaskScheduler.Default);
                    tasks.Enqueue(task);
                }
                trace.TraceEvent(TraceEventType.Information, 0, "waiting for all tasks");

                var tasksArray = tasks.ToArray();
                // WaitAll returns false on timeout, which leads to the throw below, and it throws
                // by itself on cancellation. Tasks still running keep going in the background
                // either way.
                if (!Task.WaitAll(tasksArray, TIMEOUTMILLISECONDS, cancellationToken))
                {
                    throw new System.ServiceProcess.TimeoutException("Start služeb nebyl dokončen v očekávaném časovém limitu.");
                }
                // Mono has no service control (NotImplementedException): no service is found to stop.
                var failures = tasksArray.Select(t => t.Result).Where(e => e != null && !(e is NotImplementedException)).ToList();
                // Suppose one of five services times out. StartServices then starts every listed
                // service that is not running, and the single TimeoutException is thrown inside an
                // AggregateException. If StartServices itself throws, that exception propagates
                // instead.
                if (failures.Count > 0)
                {
                    // The services that did stop are started again, as the caller does after a restore.
                    StartServices();
                    throw new AggregateException(failures);
                }


            }
            catch (System.Exception ex)
            {
                // Every failure is traced here and rethrown unchanged, including the timeout,
                // cancellation and the aggregate. The closing -StopServices trace is written only
                // on success.
                trace.TraceEvent(TraceEventType.Information, 0, String.Format("exception during StopServices"));
                trace.TraceEvent(TraceEventType.Information, 0, ex.ToString());
                throw;
            }
            this.trace.TraceEvent(TraceEventType.Information, 0, String.Format(@"-StopServices"));
        }

        /// <summary>
        /// Sends a start request to each installed service that is not running, in parallel. It
        /// returns once every request has been sent, or throws when the 30-second WaitAll limit or
        /// cancellation intervenes.
        /// </summary>
        internal void StartServices()
        {
            this.trace.TraceEvent(TraceEventType.Information, 0, String.Format(@"+StartServices"));
            try
            {
                Queue<Task<Exception>> tasks = new Queue<Task<Exception>>();

                foreach (var serviceName in SERVICE_NAMES_USING_DATABASE)
                {
                    var task = Task.Factory.StartNew<Exception>((state) =>
                    {
                        Exception result = null;
                        try
                        {
                            ServiceController serviceController = null;
                            try
                            {
                                serviceController = new ServiceController(serviceName);
                            }
                            catch (System.ArgumentException exArg)
                            {
                                trace.TraceEvent(TraceEventType.Information, 0, String.Format("serviceControler not found: {0}", serviceName));
                            }

                            if (serviceController != null)
                            {
                                using (serviceController)
                                {
                                    ServiceControllerStatus? status = null;
                                    try
                                    {
                                        status = serviceController.Status;
                                    }
                                    catch (System.InvalidOperationException exInvOp)
                                    {
                                        System.ComponentModel.Win32Exception exWin32 = exInvOp.InnerException as System.ComponentModel.Win32Exception;
                                        if (exWin32 != null && exWin32.NativeErrorCode == 1060)
                                            status = null;
                                        else
                                            throw;
                                    }

                                    if (status.HasValue)
                                    {
                                        if (status != ServiceControllerStatus.Running)
                                        {
                                            trace.TraceEvent(TraceEventType.Information, 0, String.Format("starting service: {0}", serviceName));

                                            // Start returns without waiting for Running, unlike
                                            // the stop path. A service may still be starting when
                                            // this method returns.
                                            serviceController.Start();
                                        }
                                        else
                                        {
                                            trace.TraceEvent(TraceEventType.Information, 0, String.Format("serviceControler already running: {0}", serviceName));
                                        }
                                    }
                                }
                            }


                        }
                        catch (System.Exception ex)
                        {
                            trace.TraceEvent(TraceEventType.Information, 0, String.Format("exception during start service: {0}", serviceName));
                            trace.TraceEvent(TraceEventType.Information, 0, ex.ToString());

                            // The exception is kept as the task's result, but nothing after
                            // WaitAll reads the results. Start failures therefore appear only in
                            // the trace.
                            result = ex;
                        }
                        return result;
                    }, serviceName, cancellationToken, TaskCreationOptions.LongRunning, TaskScheduler.Default);
                    tasks.Enqueue(task);
                }
                trace.TraceEvent(TraceEventType.Information, 0, "waiting for all tasks");

                var tasksArray = tasks.ToArray();
                // Timeout and cancellation are handled as in StopServices, but nothing is
                // restarted or aggregated here.
                if (!Task.WaitAll(tasksArray, TIMEOUTMILLISECONDS, cancellationToken))
                {
                    throw new System.ServiceProcess.TimeoutException("Start služeb nebyl dokončen v očekávaném časovém limitu.");
                }


            }
            catch (System.Exception ex)
            {
                trace.TraceEvent(TraceEventType.Information, 0, String.Format("exception during StartServices"));
                trace.TraceEvent(TraceEventType.Information, 0, ex.ToString());
                throw;
            }
            this.trace.TraceEvent(TraceEventType.Information, 0, String.Format(@"-StartServices"));
        }
    }

}
