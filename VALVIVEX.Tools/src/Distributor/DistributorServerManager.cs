/*
 * Chooses which server client handles a configuration and returns the contract it builds. Settings
 * are read from the "config" child of the stored object, and each lookup tries a lowercase key and
 * then a mixed-case one. AllocationServer scans the executing assembly for types implementing
 * IDistributorContractClient and creates each in turn. The first one whose IsMine accepts ServerId
 * builds the contract. Values from CoreFaktory's Ais object take precedence over the
 * configuration. Any failure is traced and turned into a null result, and AllocationServerCore
 * wraps the whole sequence in a single disposable call.
 */
namespace VALVIVEX.Tools.Distributor
{
    using VALVIVEX.Tools.ADEL.Core;
    using VALVIVEX.Tools.Converters;
    using VALVIVEX.Tools.Distributor.Servers;
    using VALVIVEX.Tools.Helpers;
    using valvivex.lib;
    using valvivex.lib.cgmserver;
    using valvivex.lib.Distributor;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using System;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Xml;

#pragma warning disable SCS0018, SCS0028, S4426, SCS0005
    [Description("Třída vytváří připojení na server Distributora pro jednotlivé usecasy."), ComVisible(false)]
    public class DistributorServerManager : IDistributorServerManager, IDisposable
    {
        /// <summary>
        /// Konfigurace
        /// </summary>
        private JObject _config;
        /// <summary>
        /// Each of these four settings is looked up under the all-lowercase key first and the
        /// camel-case key only when the first is missing. Any of them can be null.
        /// </summary>
        private string? aisUrl => Config?["aisurl"]?.ToString() ?? Config?["aisUrl"]?.ToString();
        private string? aisType => Config?["aistype"]?.ToString() ?? Config?["aisType"]?.ToString();
        private string? serverName => Config?["servername"]?.ToString() ?? Config?["serverName"]?.ToString();
        private string? serverPort => Config?["serverport"]?.ToString() ?? Config?["serverPort"]?.ToString();

        public JObject? Config
        {
            // Settings must be nested under a "config" property; without one, the getter returns
            // null and every derived value is null.
            get => _config is null ? null : (JObject?)_config.SelectToken("config");
            // Null passes through unchanged; any other object is stored after
            // PropertyNamesToLower.
            set => _config = value is null || value is null ? value : value.PropertyNamesToLower();
        }

        /// <summary>
        /// Read from "serverid" or "ServerId" and converted by ToInt(3). AllocationServer matches
        /// this number against each client's IsMine.
        /// </summary>
        public int ServerId => (Config?["serverid"]?.ToString() ?? Config?["ServerId"]?.ToString())
            .ToInt(3);
        public DistributorServerManager()
        {
        }

        public DistributorServerManager(JObject config)
        {
            Config = config;
        }

        public DistributorServerManager(XmlDocument config)
        {
            // SerializeXmlNode makes the XML root element the single top-level property, which the
            // Config getter then looks up as "config".
            Config = JObject.Parse(JsonConvert
                .SerializeXmlNode(config));
        }

        /// <summary>
        /// Dispose
        /// </summary>
        public void Dispose()
        {
            // Clears the stored object, so every setting read afterwards is null.
            Config = null;
        }

        internal static System.Diagnostics.BooleanSwitch ssIntf =
            new System.Diagnostics.BooleanSwitch(
                typeof(DistributorServerManager).Name.ToLowerInvariant(),
                $"Protokoluje rozhraní {typeof(DistributorServerManager)}", "1");

        /// <summary>
        /// Funkce alokuje serverovou instanci
        /// </summary>
        public IDistributorContract AllocationServer(JObject config = null)
        {
            // A passed object replaces the stored configuration; a null argument keeps whatever
            // the constructor stored.
            if (config is not null)
                Config = config;

            IDistributorContract contract = null;

            try
            {
                // zjistit podle ServerId, který server použít
                var ServerId = this.ServerId;
                var coreFactory = new CoreFaktory();
                var typeOfDistributorContractClient = typeof(IDistributorContractClient);
                // GetTypes can throw ReflectionTypeLoadException when some types fail to load; the
                // catch below traces each loader error.
                var scType = System.Reflection.Assembly.GetExecutingAssembly().GetTypes()
                            .Where(type =>
                                type.GetInterfaces().Contains(typeOfDistributorContractClient)
                            );
                // vytvořit instanci každého DistributorContractClient
                foreach (var type in scType)
                {
                    // Each candidate needs a public parameterless constructor. Candidates are
                    // tried in the order GetTypes returns them, and those that do not match are
                    // simply dropped.
                    IDistributorContractClient _neco = (IDistributorContractClient)System.Activator.CreateInstance(System.Reflection.Assembly.GetAssembly(type).GetName().FullName, type.FullName).Unwrap();
                    if (_neco.IsMine(ServerId))
                    {
                        // For each argument, the CoreFaktory Ais value wins when it is non-null;
                        // otherwise the configuration value is used.
                        contract = _neco.GetContract(
                            coreFactory.Ais?.AisType ?? aisType, coreFactory.Ais?.AisUrl ?? aisUrl, coreFactory.Ais?.ServerName ?? serverName, coreFactory.Ais?.ServerPort ?? serverPort);
                        break;
                    }
                }
            }
            catch (Exception exc)
            {
                if (exc is ReflectionTypeLoadException)
                {
                    foreach (Exception exLoader in (exc as ReflectionTypeLoadException).LoaderExceptions)
                    {
                        System.Diagnostics.Trace.WriteLineIf(
                            ssIntf.Enabled,
                            string.Format("[valvivex.tools.distributor.{0}]|{1:o}|{2}|{3}", ssIntf.DisplayName, DateTime.Now, "*AllocationServer.ReflectionTypeLoadException", exLoader));
                    }
                }
                System.Diagnostics.Trace.WriteLineIf(
                ssIntf.Enabled,
                string.Format("[valvivex.tools.distributor.{0}]|{1:o}|{2}|{3}", ssIntf.DisplayName, DateTime.Now, "*AllocationServer.Exception", exc));
                // Callers such as InitJson receive null rather than an exception, so an allocation
                // failure is visible only in the trace.
                contract = null;
            }

            return contract;
        }

        public static IDistributorContract AllocationServerCore(JObject config)
        {
            // The using declaration disposes the manager, clearing its Config, only after
            // AllocationServer has returned its contract.
            using var imageDistributorManager = new DistributorServerManager(config);
            return imageDistributorManager.AllocationServer();
        }
    }
#pragma warning restore SCS0018, SCS0028, S4426, SCS0005
}
