/*
 * Holds the KRP_HLEDAT_HISTORIE_REG_LEKARU request that KRP_ServicesAsync starts from its
 * HledatHistorieLekaru methods. FromXml fills ZadostData from XML and records any parse failure in
 * LastException.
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
    internal class Service_HistorieLekaru : ServiceData<DTO_KRP_Hledat_Historie_Lekaru>, IServiceExecutor, IServiceContract
    {
        public override bool FromXml(string xml)
        {
            try
            {
                // On a throw this assignment is skipped, so ZadostData still holds the instance it
                // had before the call.
                ZadostData = this.DeserializeXml<DTO_KRP_Hledat_Historie_Lekaru>(xml);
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

        /// <summary>
        /// The property has a protected setter, so a derived class can reassign the service this
        /// request is bound to.
        /// </summary>
        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.KRP_HLEDAT_HISTORIE_REG_LEKARU;
        public override IServiceDataContractResolver ContractResolver { get; } = new KRP_ServiceDataContractResolver();
        public override DTO_KRP_Hledat_Historie_Lekaru ZadostData { get; set; } = new DTO_KRP_Hledat_Historie_Lekaru();
        public override IRequestContext ZadostInfo { get; protected set; } = new DTO_Common_ZadostInfo();
    }
}
