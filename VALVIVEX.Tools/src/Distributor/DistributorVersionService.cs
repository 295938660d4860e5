namespace VALVIVEX.Tools.Distributor
{
    using valvivex.lib;
    using valvivex.lib.Distributor;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Lists the versions of a product's resources on the distributor: posts one filter object (the product
    /// code as "product", merged with each parameter's JSON: code, version, history, diff) to
    /// "{modul}/versions" of the contract's server and builds the items from the JSON array it answers.
    /// </summary>
    [Description("Třída pro získání seznamu verzí z Distributora."), ComVisible(false)]
    internal class DistributorVersionService : IDisposable
    {
        private readonly bool showErrorRequested;
        private IDistributorContract core;
        private DistributorServerInvoker serverInvoker;

        public event EventHandler<ExceptionArgs> OnException;

        public DistributorVersionService(IDistributorContract core, bool showErrorRequested)
        {
            this.core = core ?? throw new ArgumentNullException("Parametr 'core' is null.", new Exception("Před vytvořením service je nutné zavolat funkci DistributorController.Init()."));
            this.showErrorRequested = showErrorRequested;
            this.serverInvoker = new DistributorServerInvoker(core);
        }

        public Dictionary<Guid, IDistributorItem> GetVersions(string productCode, params IDistributorListOfVersionParam[] paramFilter)
        {
            var filter = new JObject();
            if (!string.IsNullOrEmpty(productCode))
                filter["product"] = productCode;
            foreach (var param in paramFilter ?? new IDistributorListOfVersionParam[0])
                filter.Merge(param.ToJsonToken());

            var corePath = core.ServerScheme + "://" + core.ServerName + ":" + core.ServerPort + "/" + core.Modul + "/";
            string answer = serverInvoker.ServerInvoker.Invoke(ServerWithRecovery.Cgmserver, corePath,
                "versions", filter.ToString(Formatting.None));

            var token = string.IsNullOrWhiteSpace(answer) ? new JArray() : JToken.Parse(answer);
            var list = token as JArray ?? (JArray)token["versions"] ?? new JArray();
            using (var builder = new DistributorListVersionBuilder(list, showErrorRequested))
            {
                builder.OnException += (sender, e) => OnException?.Invoke(this, e);
                return builder.Build();
            }
        }

        public void Dispose()
        {
            serverInvoker?.Dispose();
            serverInvoker = null;
            core = null;
        }
    }
}
