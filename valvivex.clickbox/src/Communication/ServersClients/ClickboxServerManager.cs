/*
 * Chooses the server contract from an XML configuration: it scans this assembly for
 * IClickboxContractClient types, instantiates each, and asks each whether it serves the configured
 * server id; a matching client is filled with the AIS type and URL, server name and port.
 * Configuration tag names are lower-cased on assignment so lookups use lowercase names.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using valvivex.clickbox.Tools;
using valvivex.Tools.Xml;

namespace valvivex.clickbox.Communication.ServersClients
{
    internal class ClickboxServerManager
    {
        /// <summary>
        /// The default value "1" enables tracing unless configuration turns it off.
        /// </summary>
        internal static readonly BooleanSwitch ssIntf = new BooleanSwitch(typeof(ClickboxServerManager).Name.ToLowerInvariant(), $"Protokoluje rozhraní {typeof(ClickboxServerManager)}", "1");

        private valvivex.clickbox.Tools.Xml _xmlConfig;

        public valvivex.clickbox.Tools.Xml xmlConfig
        {
            get { return this._xmlConfig; }
            private set
            {
                this._xmlConfig = XmlTool.TagNameToLower(value);
            }
        }

        public IClickboxContract Contract { get; private set; }

        private string ServerName => xmlConfig.SelectSingleValue("servername");

        private string ServerPort => xmlConfig.SelectSingleValue("serverport") ?? "";

        private string AisType => xmlConfig.SelectSingleValue("aistype") ?? "";

        private string AisUrl => xmlConfig.SelectSingleValue("aisurl") ?? "";

        public string Token => xmlConfig.SelectSingleValue("token");

        /// <summary>
        /// When ToInt yields null the id falls back to 1, which ProductionServerContract accepts.
        /// </summary>
        public int ServerId => (xmlConfig.SelectSingleValue("serverid").ToInt() ?? 1);

        public ClickboxServerManager(valvivex.clickbox.Tools.Xml config)
        {
            xmlConfig = config;
            Contract = AllocationServer(config);
        }

        public void Dispose()
        {
            xmlConfig = null;
        }

        public IClickboxContract AllocationServer(valvivex.clickbox.Tools.Xml config)
        {
            if (config != null)
                xmlConfig = config;
            IClickboxContract contract = null;
            try
            {
                var it = typeof(IClickboxContractClient);
                var assembly = Assembly.GetExecutingAssembly();
                // All implementing types are tried; when several claim the id, the last one found
                // wins because the loop does not stop at a match.
                var mys = assembly.GetTypes().Where(mytype => mytype.GetInterfaces().Contains(it)).ToList();
                foreach (var myty in mys)
                {
                    var client = (IClickboxContractClient)Activator.CreateInstance(Assembly.GetAssembly(myty).GetName().FullName, myty.FullName).Unwrap();
                    if (client.IsMine(ServerId))
                    {
                        contract = client.GetContract(AisType, AisUrl, ServerName, ServerPort);
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure, including one in a client's constructor, is traced and results in
                // no contract.
                Trace.WriteLineIf(ssIntf.Enabled, $"[valvivex.clickbox.servermanager.{ssIntf.DisplayName}]|{DateTime.Now:o}|{"*AllocationServer.Exception"}|{e}");
                contract = null;
            }
            return contract;
        }
    }
}
