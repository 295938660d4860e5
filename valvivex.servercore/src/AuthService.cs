/*
 * Runs as a Windows service that hosts WCF endpoints on the loopback address, port 12385, and
 * starts several long-running background jobs. OnStart first attaches a trace listener, then calls
 * Initialize to build and open the ServiceHost, and only then starts the jobs. Every job is bound
 * to one cancellation token, and the continuation of each is queued under a name. OnStop disposes
 * the static Auth.postgresUpgrade and then calls Uninitialize, which cancels the token, waits
 * briefly for the queued tasks, disposes them and tears down the host. One aisUpgradeSubscribers
 * instance is shared by the hosted Auth object, the domain-name resolver job and the hourly update
 * synchronisation.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using VALVIVEX.Tools.Wcf;
using System.ServiceModel.Description;
using System.Net.Sockets;
using System.IO;
using valvivex.tools;
using System.Configuration;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using System.Net;
using System.ServiceProcess;
using System.ComponentModel;
using System.Linq;
using valvivex.servercorelib;
using valvivex.lib;
using SynchroniseUpdates;

namespace valvivex.servercore
{
    public class AuthService : ServiceBase
    {
        /// <summary>
        /// The switch name is the lowercased type name, "authservice", and its default value "1"
        /// keeps it enabled unless configuration overrides it; the non-exception Logger overload
        /// writes only while it is enabled.
        /// </summary>
        private static BooleanSwitch ssIntf = new BooleanSwitch(typeof(AuthService).Name.ToLowerInvariant(), string.Format("Protokoluje rozhraní {0}", typeof(AuthService)), "1");

        private IContainer components;

        public AuthService()
        {
            Logger.WriteToLog(ssIntf, "+AuthService");
            InitializeComponent();     
            Logger.WriteToLog(ssIntf, "-AuthService");
        }

        /// <summary>
        /// Token pro signaling stopu background vlàken
        /// </summary>
        private CancellationToken ct
        {
            get { return cancellationTokenSource.Token; }
        }
        
        /// <summary>
        /// The same instance is passed to the Auth singleton, to
        /// CurrentDomainNameResolver.BackgroudJob and to SynchronizeUpdates, so all three work on
        /// one shared subscriber list.
        /// </summary>
        AisUpgradeSubscribers aisUpgradeSubscribers = new AisUpgradeSubscribers();

        /// <summary>
        /// There is only one source, and it is never replaced, so once Uninitialize cancels it the
        /// ct token stays cancelled for the life of this object.
        /// </summary>
        private CancellationTokenSource cancellationTokenSource = new CancellationTokenSource();

        /// <summary>
        /// Úloky, které se spusti po startu služby
        /// </summary>
        Queue<KeyValuePair<string,Task>> startupTasks = new Queue<KeyValuePair<string, Task>>();

        /// <summary>
        /// Inicializuje službu, vytvori weshost a nastaví mu používaná rozhraní
        /// </summary>
        internal void Initialize()
        {
            Logger.WriteToLog(ssIntf, "+Initialize", "Creating Binding");
            
            Uri wsUri = new Uri(string.Format("http://{0}:12385/servercore/Auth", IPAddress.Loopback.ToString()));
         
            // The host is given an already-built Auth object instead of a type, so every call on
            // every endpoint is served by that one instance and its injected subscriber list.
            _serviceHost = new ServiceHost(new Auth(aisUpgradeSubscribers), new Uri[] { wsUri });

            var basicBinding = new BasicHttpBinding();
            Logger.WriteToLog(ssIntf, "Initialize", "Configuration Binding");
            // TimeSpan.MaxValue on both timeouts means a slow send or an idle receive on the SOAP
            // endpoint is never cut off by the binding.
            basicBinding.SendTimeout = TimeSpan.MaxValue;
            basicBinding.ReceiveTimeout = TimeSpan.MaxValue;
            basicBinding.HostNameComparisonMode = HostNameComparisonMode.Exact;
            // 1024 * 1024 * 1024 = 1073741824 bytes, a 1 GiB cap on one incoming message; the same
            // limit is set on the upgrade and G2 bindings below.
            basicBinding.MaxReceivedMessageSize = 1024 * 1024 * 1024;
            // SOAP messages on /servercore/Auth are sent with no transport or message security.
            basicBinding.Security.Mode = BasicHttpSecurityMode.None;

            EndpointAddress addr = new EndpointAddress(wsUri);
            ContractDescription contractDescription = ContractDescription.GetContract(typeof(IAuth));
            ServiceEndpoint serviceEndpoint = new ServiceEndpoint(contractDescription, basicBinding, addr);
            Logger.WriteToLog(ssIntf, "Initialize", "Undating Description");
            this._serviceHost.Description.Endpoints.Add(serviceEndpoint);

            var upgradeUri = new Uri(String.Format("http://{0}:12385/upgrade", IPAddress.Loopback.ToString()));
            var upgradeAddr = new EndpointAddress(upgradeUri);
            // TransportCredentialOnly means the upgrade endpoint authenticates the HTTP client but
            // the traffic stays plain HTTP, unlike the G2 binding below, which uses no security at
            // all.
            var httpBinding = new WebHttpBinding(WebHttpSecurityMode.TransportCredentialOnly);
            httpBinding.HostNameComparisonMode = HostNameComparisonMode.Exact;
            httpBinding.MaxReceivedMessageSize = 1024 * 1024 * 1024;
            // The clients post text/xml, which Mono reads as raw bytes unless a mapper says XML.
            httpBinding.ContentTypeMapper = new XmlMapper();
            Logger.WriteToLog(ssIntf, "Initialize", "Getting 'upgrade' contract");
            var upgradeContract = ContractDescription.GetContract(typeof(IUpgrade));
            Logger.WriteToLog(ssIntf, "Initialize", "Creating 'upgrade' ServiceEndpoint");
            var upgradeServiceEndpoint = new ServiceEndpoint(upgradeContract, httpBinding, upgradeAddr);

            Logger.WriteToLog(ssIntf, "Initialize", "UpgradeEndpoint 'upgrade' adding behaviour");
            upgradeServiceEndpoint.Behaviors.Add(new WebHttpBehavior());

            var g2Uri = new Uri(String.Format("http://{0}:12385/servercore/G2", IPAddress.Loopback.ToString()));
            var g2Addr = new EndpointAddress(g2Uri);
            var httpBindingG2 = new WebHttpBinding(WebHttpSecurityMode.None);
            // RawMapper makes the G2 endpoint accept request bodies as raw content rather than
            // parsing them as XML or JSON.
            httpBindingG2.ContentTypeMapper = new RawMapper();
            httpBindingG2.HostNameComparisonMode = HostNameComparisonMode.Exact;
            httpBindingG2.MaxReceivedMessageSize = 1024 * 1024 * 1024;
            Logger.WriteToLog(ssIntf, "Initialize", "Getting 'g2' contract");
            var g2Contract = ContractDescription.GetContract(typeof(IG2Server));
            Logger.WriteToLog(ssIntf, "Initialize", "Creating 'g2' ServiceEndpoint");
            var g2ServiceEndpoint = new ServiceEndpoint(g2Contract, httpBindingG2, g2Addr);

            Logger.WriteToLog(ssIntf, "Initialize", "UpgradeEndpoint 'g2' adding behaviour");
            g2ServiceEndpoint.Behaviors.Add(new WebHttpBehavior());

            _serviceHost.Description.Endpoints.Add(upgradeServiceEndpoint);
            _serviceHost.Description.Endpoints.Add(g2ServiceEndpoint);

            Logger.WriteToLog(ssIntf, "Initialize", "Endpoint 'g2' adding ServiceDebugBehavior");
            // Each Find-or-Add block here changes an existing behavior if the description already
            // has one, so the host never holds two behaviors of the same type, which WCF rejects
            // when the host opens.
            ServiceDebugBehavior debugBehavior = _serviceHost.Description.Behaviors.Find<ServiceDebugBehavior>();

            if (debugBehavior != null)
            {
                debugBehavior.IncludeExceptionDetailInFaults = true;
            }
            else
            {
                _serviceHost.Description.Behaviors.Add(new ServiceDebugBehavior() { IncludeExceptionDetailInFaults = true });
            }

            // enable metadata publishing
            Logger.WriteToLog(ssIntf, "Initialize", "Endpoint 'g2' adding ServiceMetadataBehavior");
            ServiceMetadataBehavior serviceMetadataBehavior = _serviceHost.Description.Behaviors.Find<ServiceMetadataBehavior>();

            if (serviceMetadataBehavior != null)
            {
                serviceMetadataBehavior.HttpGetEnabled = true;
            }
            else
            {
                _serviceHost.Description.Behaviors.Add(new ServiceMetadataBehavior() { HttpGetEnabled = true });
            }

            Logger.WriteToLog(ssIntf, "Initialize", "Endpoint 'g2' adding ServiceThrottlingBehavior");
            // The throttle allows at most 32 concurrent calls, 100 service instances and 20
            // sessions across all three endpoints.
            var serviceThrottlingBehavior = _serviceHost.Description.Behaviors.Find<ServiceThrottlingBehavior>();
            if (serviceThrottlingBehavior != null)
            {
                serviceThrottlingBehavior.MaxConcurrentCalls = 32;
                serviceThrottlingBehavior.MaxConcurrentInstances = 100;
                serviceThrottlingBehavior.MaxConcurrentSessions = 20;
            }
            else
            {
                _serviceHost.Description.Behaviors.Add(
                    new ServiceThrottlingBehavior
                    {
                        MaxConcurrentCalls = 32,
                        MaxConcurrentInstances = 100,
                        MaxConcurrentSessions = 20
                    }
                );
            }

            Logger.WriteToLog(ssIntf, "Initialize", "Adding global exception logging");
            // Global exception logging behaviour
            _serviceHost.Description.Behaviors.Add(new ExceptionLoggingServiceBehavior());

            Logger.WriteToLog(ssIntf, "Initialize", "Opening service host (BeginOpen)");
            // Opening asynchronously lets the wait below return early when the service is being
            // stopped, instead of blocking in Open.
            IAsyncResult openResult = _serviceHost.BeginOpen(null, null);

            // WaitAny returns as soon as either the open completes or the cancellation token is
            // signalled, whichever happens first.
            WaitHandle.WaitAny(new WaitHandle[] { openResult.AsyncWaitHandle, ct.WaitHandle });
            // If cancellation was requested, this throws OperationCanceledException even if the
            // open also finished, so EndOpen is skipped and OnStart logs and rethrows.
            ct.ThrowIfCancellationRequested();

            // EndOpen rethrows any failure of the open itself, for example when port 12385 is
            // already taken.
            _serviceHost.EndOpen(openResult);

            Logger.WriteToLog(ssIntf, "-Initialize", "Service host opened");
        }

        /// <summary>
        /// Deinicializuje sluzbu, zabiji connection a zavreme hast
        /// </summary>
        internal void Uninitialize()
        {
            Logger.WriteToLog(ssIntf, "+Uninitialize", "CancelationTokenSource.Cancel");
            // Cancelling first signals every background job through ct and also aborts a pending
            // wait in Initialize.
            cancellationTokenSource.Cancel();
            Logger.WriteToLog(ssIntf, "Uninitialize", "Tasks WaitAll");
            // The queue holds the ContinueWith tasks rather than the jobs themselves, so each one
            // completes only after its job has finished and its status has been logged.
            var tasks = startupTasks.Select(t => t.Value).ToArray();
            
            try
            {
                // WaitAll returns false if any task is still running after 1 second; the wait does
                // not block the stop any longer than that.
                var waitResult = Task.WaitAll(tasks, TimeSpan.FromSeconds(1));
                Logger.WriteToLog(ssIntf, "Uninitialize", "Tasks wait result", waitResult);
            }
            catch(Exception exc)
            {
                Logger.WriteToLog(ssIntf, "Uninitialize", exc);
            }
            
            foreach (var startupTask in startupTasks)
            {
                try
                {
                    // Disposing a task that has not completed throws; that exception is logged for
                    // this task alone and the loop goes on to the next one.
                    startupTask.Value.Dispose();
                }
                catch(Exception exc)
                {
                    Logger.WriteToLog(ssIntf, "Uninitialize", exc, "Failure during", startupTask.Key, "task dispose");
                }
            }

            if (_serviceHost != null)
            {
                try
                {
                    Logger.WriteToLog(ssIntf, "Uninitialize", "Aborting cgmserver web service host ...");
                    // Abort drops open connections at once instead of waiting for calls in
                    // progress to finish.
                    _serviceHost.Abort();
                    Logger.WriteToLog(ssIntf, "Uninitialize", "Aborted cgmserver web service host");
                }
                catch(Exception exc)
                {
                    Logger.WriteToLog(ssIntf, "Uninitialize", exc, "Failure during service host abort");
                }

                Logger.WriteToLog(ssIntf, "Uninitialize", "Closing cgmserver web service host...");
                // Close runs after Abort and outside the try, so an exception here reaches OnStop,
                // which logs and rethrows it.
                _serviceHost.Close();
                Logger.WriteToLog(ssIntf, "Uninitialize", "Closed cgmserver web service host");
                _serviceHost = null;
            }

            Logger.WriteToLog(ssIntf, "-Uninitialize", "");
        }

        /// <summary>
        /// Set in OnStart to the server root directory, which always ends in a backslash; it is
        /// passed to the log rotation job and the startup job.
        /// </summary>
        public string cgmserverPath;

        protected override void OnStart(string[] args)
        {
            try
            {
                Logger.WriteToLog(ssIntf, "+OnStart", "");
                cgmserverPath = getValvivexServerRootDir();

                // When the MsqlLog app setting is present, tracing goes to that file; otherwise
                // Tracer creates the listener in the logs folder under the server root.
                string logFileName = ConfigurationManager.AppSettings["MsqlLog"];

                TraceListener listener = null;
                string logdir = Path.Combine(cgmserverPath, "logs");
                try
                {
                    if (logFileName != null)
                    {
                        // FileMode.Create truncates an existing log on every start,
                        // FileShare.ReadWrite lets other processes read it while the service
                        // writes, and AutoFlush makes each line reach the file at once.
                        var sw = new StreamWriter(new FileStream(logFileName, FileMode.Create, FileAccess.Write, FileShare.ReadWrite));
                        sw.AutoFlush = true;
                        listener = new TextWriterTraceListener(sw, "msql");
                    }
                    else
                    {
                        // The assembly file name without extension becomes the base name for the
                        // Tracer log file, for example "valvivex.servercore" for
                        // valvivex.servercore.exe.
                        string dllbasename = Path.GetFileNameWithoutExtension(typeof(AuthService).Assembly.Location);
                        listener = Tracer.Init(logdir, dllbasename);
                    }
                }
                catch
                {
                }
                
                // Any failure while creating the listener is swallowed, leaving it null so nothing
                // is added; the name check stops a second "msql" listener from being registered if
                // one already exists.
                if (Trace.Listeners["msql"] == null && listener != null)
                {
                    Logger.WriteToLog(ssIntf, "OnStart", "Setting log - done");
                    listener.Name = "msql";
                    Trace.Listeners.Add(listener);
                }
                
                Logger.WriteToLog(ssIntf, "OnStart", "Log initialized", "cgmserverPath", cgmserverPath);
                
                // The endpoints are opened before any background job starts; if Initialize throws,
                // no job is started and the exception reaches the catch below, which logs and
                // rethrows it so the service fails to start.
                Initialize();
                
                Logger.WriteToLog(ssIntf, "OnStart", "Performing logrotate task");

                // Every job is started with TaskCreationOptions.LongRunning, so it gets its own
                // thread rather than a thread-pool slot, and receives ct; a job that has not begun
                // when ct is cancelled never runs, but its logging continuation still does.
                var logRotateTask = Task.Factory.StartNew(Tracer.BackgroudJob,
                     new Tracer.BackgroudJobStarter(ct, cgmserverPath),
                     ct, TaskCreationOptions.LongRunning, TaskScheduler.Default)
                    .ContinueWith((t) =>
                    {
                        Logger.WriteToLog(ssIntf, "OnStart", "Log rotation finished", t.Status);
                    });
                
                // The key only labels the task in the dispose-failure log written by Uninitialize.
                startupTasks.Enqueue(new KeyValuePair<string, Task>("rotateLogsTask",logRotateTask));

                Logger.WriteToLog(ssIntf, "OnStart", "Performing startup task");
                
                var startUpTask = Task.Factory.StartNew(ServerCoreHelper.BackgroudJob, 
                     new ServerCoreHelper.BackgroudJobStarter(ct, cgmserverPath),
                     ct, TaskCreationOptions.LongRunning, TaskScheduler.Default)
                    .ContinueWith((t) => {
                        Logger.WriteToLog(ssIntf, "OnStart", "Startup finished", t.Status);
                    });

                startupTasks.Enqueue(new KeyValuePair<string, Task>("startupTask", startUpTask));

                Logger.WriteToLog(ssIntf, "OnStart", "Performing ad resolver");

                // This job receives the shared subscriber list as its state instead of ct and the
                // root path.
                var adResolverTask = Task.Factory.StartNew(CurrentDomainNameResolver.BackgroudJob,
                     aisUpgradeSubscribers,
                     ct, TaskCreationOptions.LongRunning, TaskScheduler.Default)
                    .ContinueWith((t) => {
                        Logger.WriteToLog(ssIntf, "OnStart", "CurrentDomainNameResolver finished", t.Status);
                    });

                startupTasks.Enqueue(new KeyValuePair<string, Task>("adResolverTask", adResolverTask));

                Logger.WriteToLog(ssIntf, "OnStart", "Performing auth warm start");

                // Here ct is passed twice, once as the job's state argument and once as the task's
                // cancellation token.
                var warmupTask = Task.Factory.StartNew(WarmupHelper.Warmup,  ct
                    , ct, TaskCreationOptions.LongRunning, TaskScheduler.Default)
                    .ContinueWith((t) =>{
                        Logger.WriteToLog(ssIntf, "OnStart", "Warm finished", t.Status);
                    });

                startupTasks.Enqueue(new KeyValuePair<string, Task>("warmupTask", warmupTask));
                
                var monitorTask = Task.Factory.StartNew(JettyRestarter.Monitor, ct
                    , ct, TaskCreationOptions.LongRunning, TaskScheduler.Default)
                    .ContinueWith((t) =>{
                        Logger.WriteToLog(ssIntf, "OnStart", "Jetty service monitor finished", t.Status);
                    });

                startupTasks.Enqueue(new KeyValuePair<string, Task>("monitorTask", monitorTask));

                // The update mirror (SynchroniseUpdates) for the subscribed installations: synchronised at start
                // and then every hour, with the installations started by then.
                var updatesTask = Task.Factory.StartNew(SynchronizeUpdates, ct
                    , ct, TaskCreationOptions.LongRunning, TaskScheduler.Default)
                    .ContinueWith((t) =>{
                        Logger.WriteToLog(ssIntf, "OnStart", "Updates manager finished", t.Status);
                    });

                startupTasks.Enqueue(new KeyValuePair<string, Task>("updatesTask", updatesTask));

            }
            catch(Exception exc)
            {
                Logger.WriteToLog(ssIntf, "OnStart", exc);
                throw;
            }
            finally
            {
                Logger.WriteToLog(ssIntf, "-OnStart", "");
            }
        }
        
        protected override void OnStop()
        {
            Logger.WriteToLog(ssIntf, "+OnStop");
            
            try
            {                
                // The static upgrade object is disposed before Uninitialize; if Dispose throws,
                // Uninitialize is not reached and the exception is rethrown to the service
                // controller after logging.
                Auth.postgresUpgrade.Dispose();
                Uninitialize();
            }
            catch(Exception exc)
            {
                Logger.WriteToLog(ssIntf, "OnStop", exc);
                throw;
            }
            finally
            {
                Logger.WriteToLog(ssIntf, "-OnStop");
            }
        }

        private void SynchronizeUpdates(object state)
        {
            // Resolves the server configuration once; every pass of the loop below reuses it.
            var serverConfig = new ValvivexContainer().Resolve<IValvivexServerConfig2>();
            using (var updatesManager = new UpdatesManager(serverConfig))
            {
                do
                {
                    try
                    {
                        // Each pass stops the manager and starts it again with the installation
                        // list as it is now, so installations subscribed since the last pass are
                        // included.
                        updatesManager.Stop();
                        updatesManager.Start(((IAisUpgradeSubscribers)aisUpgradeSubscribers).GetAisList(serverConfig));
                        updatesManager.SynchronizeUpdates(state);
                    }
                    catch (Exception exc)
                    {
                        // A failing pass is logged and the loop still waits for the next hour, so
                        // one error does not end the synchronisation.
                        Logger.WriteToLog(ssIntf, "SynchronizeUpdates", exc);
                    }
                }
                while (!ct.WaitHandle.WaitOne(TimeSpan.FromHours(1)));
            }
        }

        /// <summary>
        /// Returns the directory two levels above the one holding the assembly, always ending in a
        /// backslash; for C:\srv\app\bin\x.exe, dir is C:\srv\app\bin, its parent is C:\srv\app and
        /// the result is "C:\srv\".
        /// </summary>
        private static string getValvivexServerRootDir()
        {
            FileInfo fi = new FileInfo(typeof(AuthService).Assembly.Location);
            DirectoryInfo dir = fi.Directory;
            DirectoryInfo dirParent = dir.Parent;
            DirectoryInfo rootDirInfo = dirParent.Parent;
            return rootDirInfo.FullName.TrimEnd('\\') + @"\";
        }
        
        /// <summary>
        /// The disposing flag is true only for an explicit Dispose, so components is released then
        /// and never from a finalizer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        /// <summary>
        /// The ServiceName set here must match the name that AuthServiceInstaller registers.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ServiceName = "valvivex.servercore";
        }

        /// <summary>
        /// Stays null until Initialize runs, and Uninitialize sets it back to null after closing so
        /// a repeated call skips the teardown.
        /// </summary>
        private ServiceHost _serviceHost = null;
    }
}
