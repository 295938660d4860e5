/*
 * Holds the KRP_HLEDAT_AIFOULOZENKA request for the ServiceData base. FromXml fills ZadostData
 * from XML, and JsonProperty attributes fix the JSON names of ZadostData and ZadostInfo.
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
    internal class Service_AifoUlozenka : ServiceData<DTO_KRP_Hledat_AifoUlozenka>, IServiceExecutor, IServiceContract
    {
        public override bool FromXml(string xml)
        {
            try
            {
                // If DeserializeXml throws, the assignment never runs and ZadostData keeps its
                // previous value, which is the default instance at first.
                ZadostData = this.DeserializeXml<DTO_KRP_Hledat_AifoUlozenka>(xml);
            }
            catch (System.Xml.XmlException ex)
            {
                this.LastException = ex;
                return false;
            }
            catch (Exception ex)
            {
                this.LastException = ex;
                return false;
            }
            // A null result from DeserializeXml replaces the default instance and yields false.
            return ZadostData != null;
        }

        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.KRP_HLEDAT_AIFOULOZENKA;
        public override IServiceDataContractResolver ContractResolver { get; } = new KRP_ServiceDataContractResolver();
        [JsonProperty("zadostData")]
        public override DTO_KRP_Hledat_AifoUlozenka ZadostData { get; set; } = new DTO_KRP_Hledat_AifoUlozenka();
        /// <summary>
        /// NullValueHandling.Ignore drops zadostInfo from Newtonsoft output when it is null.
        /// </summary>
        [JsonProperty("zadostInfo", NullValueHandling = NullValueHandling.Ignore)]
        public override IRequestContext ZadostInfo { get; protected set; } = new DTO_Common_ZadostInfo();
    }
}
