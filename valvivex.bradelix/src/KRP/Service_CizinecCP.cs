/*
 * Carries the KRP_HLEDAT_CIZINEC_CP request that KRP_ServicesAsync starts from its HledatCizinecCp
 * methods, and loads it from XML into ZadostData through FromXml.
 */
using valvivex.bradelix.DTO;
using valvivex.bradelix.Interfaces;
using valvivex.bradelix.Modules;
using System;
using System.Runtime.InteropServices;

namespace valvivex.bradelix.KRP
{
    [ComVisible(false)]
    [Serializable]
    internal class Service_CizinecCP : ServiceData<DTO_KRP_Hledat_Cizinec_CP>, IServiceExecutor, IServiceContract
    {
        /// <summary>
        /// Reports the outcome as a bool and keeps failure details in LastException rather than
        /// throwing, so callers must check the return value.
        /// </summary>
        public override bool FromXml(string xml)
        {
            try
            {
                ZadostData = this.DeserializeXml<DTO_KRP_Hledat_Cizinec_CP>(xml);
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
            // True only when deserialization returned an object. A null result also overwrites the
            // default ZadostData.
            return ZadostData != null;
        }

        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.KRP_HLEDAT_CIZINEC_CP;
        public override IServiceDataContractResolver ContractResolver { get; } = new KRP_ServiceDataContractResolver();
        public override DTO_KRP_Hledat_Cizinec_CP ZadostData { get; set; } = new DTO_KRP_Hledat_Cizinec_CP();
        public override IRequestContext ZadostInfo { get; protected set; } = new DTO_Common_ZadostInfo();
    }
}
