/*
 * Handles the load operation by binding DTO_Zadanka_Nacist to the shared ServiceData pipeline with
 * its service id, ETag element, contract resolver and JSON request writer. Unlike the accept and
 * cancel services, it builds its content transformer for each request, in SendRequest.
 */
using valvivex.bradelix.Common;
using valvivex.bradelix.Helpers;
using valvivex.bradelix.Interfaces;
using valvivex.bradelix.logger;
using valvivex.bradelix.Modules;
using valvivex.bradelix.ServerClient;
using Newtonsoft.Json;
using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using System.Xml;
using System.Xml.Serialization;

namespace valvivex.bradelix.eZadanka
{
    [ComVisible(false)]
    internal class Service_Zadanka_Nacist : ServiceData<DTO_Zadanka_Nacist>, IServiceExecutor
    {
        #region abstract members
        [JsonIgnore]
        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.ZADANKA_NACIST;

        [JsonIgnore]
        protected override string ETagTargetElement { get; } = "verzeRadku";

        [JsonIgnore]
        public override IServiceDataContractResolver ContractResolver { get; } = new EZADANKA_ServiceDataContractResolver();
        /// <summary>
        /// Stays null until SendRequest assigns it, so the transformer follows the configuration of
        /// each call.
        /// </summary>
        [JsonIgnore]
        protected override IContentTransformer ContentTransformer { get; set; }
        [JsonIgnore]
        protected override IRequestSerializer<DTO_Zadanka_Nacist> RequestSerializer { get; set; } = new EZADANKA_JsonWriter<DTO_Zadanka_Nacist>();

        public override DTO_Zadanka_Nacist ZadostData { get; set; } = new DTO_Zadanka_Nacist();

        [JsonIgnore]
        public override IRequestContext ZadostInfo { get; protected set; }

        /// <summary>
        /// Builds a ZasilkaContentTransformer for the configured server, using server 1 when
        /// config?.ServerID yields null, for example when config is null. It wraps that in a
        /// FhirBundleFileContentTransformer, and both must be in place before the base call runs.
        /// </summary>
        public override int SendRequest(IContractConfig config, IServiceContract contract)
        {
            var innerTransformer = new ZasilkaContentTransformer(config?.ServerID ?? 1);
            this.ContentTransformer = new FhirBundleFileContentTransformer(innerTransformer, this.IsSuccessResponse);
            return base.SendRequest(config, contract);
        }

        /// <summary>
        /// Treats 0 or any code from 200 to 299 as success, because &amp;&amp; binds tighter than
        /// ||. For example, 204 and 0 give true, while 302 and 404 give false.
        /// </summary>
        private bool IsSuccessResponse()
        {
            return this.ResponseCode == 0 || this.ResponseCode >= 200 && this.ResponseCode <= 299;
        }

        /// <summary>
        /// Returns false with the error stored in LastException when deserialization throws;
        /// otherwise it returns true only if a non-null object came back.
        /// </summary>
        public override bool FromXml(string xml)
        {
            // Toto je serizalizační operace, není nutné deserializovat  <data> ale <request>.
            // Stačí tedy projet deserializační metodou a uloží se do ZadostData.
            try
            {
                ZadostData = this.DeserializeXml<DTO_Zadanka_Nacist>(xml);
            }
            catch (XmlException ex)
            {
                LastException = ex;
                return false;
            }
            catch (Exception ex)
            {
                LastException = ex;
                return false;
            }

            return ZadostData != null;
        }
        #endregion
    }
}
