/*
 * Holds a KRP_NOTIFIKACE_ZALOZIT_ODBER request, and FromXml fills ZadostData from XML. Only
 * ZadostInfo carries a JsonProperty attribute, which names it zadostInfo and omits it when null.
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
    internal class Service_ZalozitOdber : ServiceData<DTO_KRP_Zalozit_Odber>, IServiceExecutor, IServiceContract
    {
        public override bool FromXml(string xml)
        {
            try
            {
                // Replaces the whole ZadostData object rather than merging fields into the
                // existing one.
                ZadostData = this.DeserializeXml<DTO_KRP_Zalozit_Odber>(xml);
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
            return ZadostData != null;
        }

        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.KRP_NOTIFIKACE_ZALOZIT_ODBER;

        public override IServiceDataContractResolver ContractResolver { get; } = new KRP_ServiceDataContractResolver();
        public override DTO_KRP_Zalozit_Odber ZadostData { get; set; } = new DTO_KRP_Zalozit_Odber();
        /// <summary>
        /// ZadostData has no attribute here, but this property is renamed and skipped when null in
        /// Newtonsoft output.
        /// </summary>
        [JsonProperty("zadostInfo", NullValueHandling = NullValueHandling.Ignore)]
        public override IRequestContext ZadostInfo { get; protected set; } = new DTO_Common_ZadostInfo();
    }
}
