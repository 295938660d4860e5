/*
 * Wraps the KRP_HLEDAT_DOKLADY request that the HledatDoklady methods of KRP_ServicesAsync reach.
 * FromXml parses XML into ZadostData, and JsonProperty attributes fix the JSON names of both
 * request parts.
 */
using valvivex.bradelix.DTO;
using valvivex.bradelix.Interfaces;
using valvivex.bradelix.Modules;
using Newtonsoft.Json;
using System;
using System.Runtime.InteropServices;

namespace valvivex.bradelix.KRP
{
    [ComVisible(false)]
    [Serializable]
    internal class Service_Doklady : ServiceData<DTO_KRP_Hledat_Doklady>, IServiceExecutor, IServiceContract
    {
        public override bool FromXml(string xml)
        {
            try
            {
                ZadostData = this.DeserializeXml<DTO_KRP_Hledat_Doklady>(xml);
            }
            catch (System.Xml.XmlException ex)
            {
                // Malformed XML and any other exception are handled alike: the exception goes to
                // LastException and false is returned.
                this.LastException = ex;
                return false;
            }
            catch (Exception ex)
            {
                this.LastException = ex;
                return false;
            }
            return ZadostData != null;
        }

        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.KRP_HLEDAT_DOKLADY;
        public override IServiceDataContractResolver ContractResolver { get; } = new KRP_ServiceDataContractResolver();
        [JsonProperty("zadostData")]
        public override DTO_KRP_Hledat_Doklady ZadostData { get; set; } = new DTO_KRP_Hledat_Doklady();
        /// <summary>
        /// zadostInfo is left out of JSON output when null. zadostData has no such setting, so it
        /// is written even when null.
        /// </summary>
        [JsonProperty("zadostInfo", NullValueHandling = NullValueHandling.Ignore)]
        public override IRequestContext ZadostInfo { get; protected set; } = new DTO_Common_ZadostInfo();
    }
}
