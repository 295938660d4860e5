/*
 * Finds and runs the service contract that handles a requested service, either blocking and
 * returning a status code with a response string, or on a background task that hands its result to
 * the pickup wait list. Both paths first require a passed system-time check, then build a server
 * manager for the module and a ServiceManager whose Service is chosen from executor types found by
 * reflection. A failure is turned into XML and a numeric code on the blocking path, or into an
 * "exception" pickup message and an OnError event on the task path. The last exception is stored
 * per thread, not per instance.
 */
namespace valvivex.bradelix.Modules
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using System.Threading.Tasks;

    using valvivex.bradelix.Helpers;
    using valvivex.bradelix.logger;
    using Interfaces;

    using valvivex.bradelix.Common;
    using valvivex.bradelix.ServerClient;

    using valvivex.lib;

    /// <summary>
    /// Manager služeb.
    /// </summary>
    [ComVisible(false)]
    public class ServiceManager : IDisposable
    {
        /// <summary>
        /// Last request exception.
        /// </summary>
        [ThreadStatic]
        private static Exception _lastException = null;
        /// <summary>
        /// Request error event.
        /// </summary>
        public static event EventHandler<EventRequestFailed> OnError;
        /// <summary>
        /// Request complete event.
        /// </summary>
        public static event EventHandler<EventRequestCompleted> OnComplete;
        /// <summary>
        /// Last request exception.
        /// </summary>
        public Exception LastException
        {
            // Backed by a [ThreadStatic] static field, so every ServiceManager on the same thread
            // reads and writes one shared value, and a task on another thread sees its own.
            get { return _lastException; }
            private set { _lastException = value; }
        }
        /// <summary>
        /// Get last exception.
        /// </summary>
        /// <returns></returns>
        public Exception GetException()
        {
            // Same value as LastException; GetContractManager uses it as the exception to throw
            // when no contract is found.
            return this.LastException;
        }
        /// <summary>
        /// Získá konktrétní službu dle kontraktu.
        /// </summary>
        public IServiceContract Service { get; private set; }

        #region IDisposable
        /// <summary>
        /// Dispose.
        /// </summary>
        public void Dispose()
        {
            // Only the contract is disposed; without a matched contract Service is null and
            // nothing happens.
            this.Service?.Dispose();
        }
        #endregion

        /// <summary>
        /// Get contract - service factory.
        /// </summary>
        /// <param name="service"></param>
        /// <param name="serverCore"></param>
        /// <param name="data"></param>
        /// <param name="config"></param>
        /// <returns>
        /// If true -> find sutable service, else contract has benn find -> but LastException has value.
        /// To check whether contrac exist, check if Service has value.
        /// </returns>
        private bool GetAllocationContract(ServicesEnum service, IServerContract serverCore, string data, IContractConfig config)
        {
            // Cleared first so a failed lookup never leaves a contract from an earlier call.
            this.Service = null;

            try
            {
                var list = _serviceFactories.Value;
                // Factories are ordered by type full name, so when several executors claim the
                // service, the first by name always wins.
                foreach (Func<IServiceExecutor> servicefactory in list)
                {
                    // A new executor is built for each factory tried, until one reports IsMain for
                    // the service.
                    IServiceExecutor srv = servicefactory();

                    if (srv.IsMain(service))
                    {
                        this.Service = srv.GetContract(serverCore, data, config);
                        // The executor may report an error even when it returns a contract, so its
                        // exception is copied to the thread-wide slot.
                        this.LastException = srv.LastException;

                        break;
                    }
                    srv = null;
                }
            }
            catch (Exception ex)
            {
                // Errors from building executors or the factory list are only logged; the thread's
                // LastException is left unchanged here.
                Logger.Exception(ex);
                this.Service = null;
                return false;
            }

            // True only when a contract was assigned; false both for no matching executor and for
            // a contract call that returned null.
            return (this.Service != null);
        }

        /// <summary>
        /// Get contract - service factory.
        /// </summary>
        /// <param name="service"></param>
        /// <param name="serverCore"></param>
        /// <param name="data"></param>
        /// <param name="config"></param>
        /// <returns></returns>
        public static ServiceManager GetContractManager(ServicesEnum service, IServerContract serverCore, IStream data, IContractConfig config)
        {
            // Converts the stream to a string and delegates to the string overload.
            return ServiceManager.GetContractManager(service, serverCore, ConverterAdapter.ToString(data), config);
        }
        /// <summary>
        /// Get contract - service factory.
        /// </summary>
        /// <param name="service"></param>
        /// <param name="serverCore"></param>
        /// <param name="data"></param>
        /// <param name="config"></param>
        /// <returns></returns>
        public static ServiceManager GetContractManager(ServicesEnum service, IServerContract serverCore, string data, IContractConfig config)
        {
            ServiceManager m = new ServiceManager();

            // On failure it throws the thread's last exception if one is stored, or otherwise a
            // new InvalidOperationException naming the service.
            if (!m.GetAllocationContract(service, serverCore, data, config))
                throw m.GetException() ??
                    new InvalidOperationException("Chyba při získávání kontraktu služby.", new Exception($"Pro požadovanou službu '{service}' nebyla nalezena žádný odpovídající konfigurace služby."));

            return m;
        }

        /// <summary>
        /// Start new service.
        /// </summary>
        /// <param name="module"></param>
        /// <param name="service"></param>
        /// <param name="config"></param>
        /// <param name="pozadavek"></param>
        /// <param name="response"></param>
        /// <returns></returns>
        internal static Int32 StartService(ModulesEnum module, ServicesEnum service, IStream config, IStream pozadavek, IStream response)
        {
            string res;
            // Config and request streams become strings for the string overload, and its response
            // string is then written into the response stream.
            Int32 i = StartService(module, service, ConverterAdapter.ToString(config), ConverterAdapter.ToString(pozadavek), out res);

            ConverterAdapter.ToIStream(response, res);

            return i;
        }

        /// <summary>
        /// Start new service.
        /// </summary>
        /// <param name="module"></param>
        /// <param name="service"></param>
        /// <param name="config"></param>
        /// <param name="pozadavek"></param>
        /// <param name="response"></param>
        /// <returns></returns>
        internal static Int32 StartService(ModulesEnum module, ServicesEnum service, string config, string pozadavek, out string response)
        {
            Logger.Method(ComStarter.ssIntf, new LoggerParams[] { new LoggerParams("service", service.ToString()), new LoggerParams("module", module.ToString()) });


            Int32 retval = 0;
            response = string.Empty;

            // The time check runs only once it is unchecked; if it fails here, the 602 code and
            // the check's response text are returned without contacting any server.
            if (!NtpTimeValidator.IsChecked && !NtpTimeValidator.Check(new ContractConfig(config), out response))
            {
                retval = 602;
                return retval;
            }

            // Passing the check is not enough: IsCurrent must be exactly true, so null counts as
            // out of range and also gives 602.
            if (NtpTimeValidator.IsCurrent != true)
            {
                response = NtpTimeValidator.DateTimeOutOfRangeMessage();
                retval = 602;
                return retval;
            }

            try
            {
                // The server section of the parsed config is used for the server, the contract
                // lookup and the request itself.
                IContractConfig configInfo = new ContractConfig(config).ConfigServer;

                using (ServerManager serverCore = ServerManager.GetServerManager(module, configInfo))
                {

                    using (ServiceManager manager = ServiceManager.GetContractManager(service, serverCore.Contract, pozadavek, configInfo))
                    {

                        if (configInfo == null)
                            throw new Exception($"Pro službu '{service}' nebyl nalezen řešitel.");

                        configInfo.ServerContract = serverCore.Contract;

                        // This result is replaced on the next line, so the code returned is the
                        // one GetResponse reports through its out parameter.
                        retval = manager.Service.SendRequest(configInfo, manager.Service);

                        response = manager.Service.GetResponse(out retval);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);

                // The exception is rendered as XML for the response; its own error code is used if
                // set, otherwise 600.
                using (IExceptionWriter wrap = new ExceptionWriterWrapper(ex))
                {

                    Logger.Exception(ex);
                    response = wrap.ToXml().OuterXml;
                    retval = wrap.ErrorCode ?? 600;
                }
            }

            return retval;
        }

        /// <summary>
        /// Service async start of a call that sends no request data (code lists).
        /// </summary>
        internal static Guid StartServiceAsync(ModulesEnum module, ServicesEnum service, IStream config)
        {
            // Passes a null request, so the service is called without request data.
            return StartServiceAsync(module, service, ConverterAdapter.ToString(config), null);
        }

        /// <summary>
        /// Service async start of a call that sends no request data (code lists).
        /// </summary>
        internal static Guid StartServiceAsync(ModulesEnum module, ServicesEnum service, string config)
        {
            // The cast to string selects the string overload, which then runs with no request
            // body.
            return StartServiceAsync(module, service, config, (string)null);
        }

        /// <summary>
        /// Service async start.
        /// </summary>
        /// <param name="module"></param>
        /// <param name="service"></param>
        internal static Guid StartServiceAsync(ModulesEnum module, ServicesEnum service, IStream config, IStream pozadavek)
        {
            return StartServiceAsync(module, service, ConverterAdapter.ToString(config), ConverterAdapter.ToString(pozadavek));
        }

        /// <summary>
        /// Service async start.
        /// </summary>
        /// <param name="module"></param>
        /// <param name="service"></param>
        internal static Guid StartServiceAsync(ModulesEnum module, ServicesEnum service, string config, string pozadavek)
        {
            Logger.Method(ComStarter.ssIntf, new LoggerParams[] { new LoggerParams("service", service.ToString()), new LoggerParams("module", module.ToString()) });

            var task = new TaskFactory();
            // The id is created up front and returned at once; the task later files its result
            // under this same id.
            Guid uuid = Guid.NewGuid();

            try
            {
                // The caller does not wait for this task; all results and errors are reported
                // through the pickup wait list and the static events.
                task.StartNew(() =>
                {
                    PickupMessage pm = new PickupMessage();

                    try
                    {
                        // The time-check failures of the blocking path become exceptions here, so
                        // they arrive as "exception" pickup messages carrying only the outer
                        // message.
                        if (!NtpTimeValidator.IsChecked && !NtpTimeValidator.Check(new ContractConfig(config), out var ntpResponse))
                        {
                            throw new Exception($"Systémový datum a čas není aktuální.", new Exception(ntpResponse));
                        }

                        if (NtpTimeValidator.IsCurrent != true)
                        {
                            throw new Exception("Systémové datum a čas není aktuální.", new Exception(NtpTimeValidator.DateTimeOutOfRangeMessage()));
                        }

                        // Per-request copy of the server config; hiding the wait form changes only
                        // this copy.
                        IContractConfig configInfo = new ContractConfig(config).ConfigServer;
                        // disable send request form service, forem wil be start in pickup waitForm call
                        configInfo.WaitForm.Show = false;

                        using (ServerManager serverCore = ServerManager.GetServerManager(module, configInfo))
                        {

                            using (ServiceManager manager = ServiceManager.GetContractManager(service, serverCore.Contract, pozadavek, configInfo))
                            {
                                if (configInfo == null)
                                {
                                    Exception ex = new Exception($"Pro službu '{service}' nebyl nalezen řešitel.");
                                    pm = new PickupMessage(uuid.ToString(), service.ToString(), new ExceptionWriterWrapper(ex).ToXml().OuterXml, null);
                                }
                                else
                                {
                                    configInfo.ServerContract = serverCore.Contract;

                                    manager.Service.SendRequest(configInfo, manager.Service);

                                    string response = manager.Service.GetResponse(out int retval);
                                    // The message type is the service name only for return codes 0
                                    // and 200; for example 404 gives type "exception", while the
                                    // response text is kept either way.
                                    pm = new PickupMessage(uuid.ToString(), ((retval != 0) && (retval != 200)) ? "exception" : service.ToString(), response, null);

                                    // Only when success
                                    OnComplete?.Invoke(null, new EventRequestCompleted(uuid, pm));
                                }

                                // Reqiest has done by pickup object;
                                ComStarter.Pickup.AppendWaitList(uuid.ToString(), pm);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Exception(ex);

                        // Only ex.Message goes into the pickup message; inner exceptions and the
                        // stack are kept only in the log and in the OnError arguments.
                        pm = new PickupMessage(uuid.ToString(), "exception", ex.Message, null);
                        OnError?.Invoke(null, new EventRequestFailed(ex, uuid));

                        // IS MUST ;( needed to complete disable the GUI 
                        ComStarter.Pickup.AppendWaitList(uuid.ToString(), pm);
                    }
                });

            }
            catch (Exception ex)
            {
                // Only a failure to start the task lands here; it is reported by returning
                // Guid.Empty, while errors inside the task never reach this block.
                Logger.Exception(ex);
                uuid = Guid.Empty;
            }

            return uuid;
        }

        /// <summary>
        /// Statický Factory list.
        /// </summary>
        private static readonly Lazy<IReadOnlyList<Func<IServiceExecutor>>> _serviceFactories =
            new Lazy<IReadOnlyList<Func<IServiceExecutor>>>(() =>
            {
                // Built once on first use by Lazy; later lookups reuse the same list of factories.
                var targetInterface = typeof(IServiceExecutor);

                // Every type in this assembly that implements IServiceExecutor gets a factory
                // calling Activator.CreateInstance, which needs a public parameterless
                // constructor; a failure there surfaces inside GetAllocationContract.
                return Assembly.GetExecutingAssembly().GetTypes()
                    .Where(t => t.GetInterfaces().Contains(targetInterface))
                    .OrderBy(t => t.FullName)
                    .Select<Type, Func<IServiceExecutor>>(t => () => (IServiceExecutor)Activator.CreateInstance(t))
                    .ToList()
                    .AsReadOnly();
            });
    }
}
