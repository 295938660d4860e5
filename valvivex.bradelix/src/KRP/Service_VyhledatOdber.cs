/*
 * Holds a KRP_NOTIFIKACE_VYHLEDAT_ODBER request. FromXml deserializes the XML into ZadostData, and
 * when parsing fails it returns false and keeps the exception in LastException.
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
    internal class Service_VyhledatOdber : ServiceData<DTO_KRP_Vyhledat_Odber>, IServiceExecutor, IServiceContract
    {
        public override bool FromXml(string xml)
        {
            try
            {
                ZadostData = this.DeserializeXml<DTO_KRP_Vyhledat_Odber>(xml);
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
            // A parse that yields null still returns false, and ZadostData is then null rather
            // than the default instance.
            return ZadostData != null;
        }

        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.KRP_NOTIFIKACE_VYHLEDAT_ODBER;

        public override IServiceDataContractResolver ContractResolver { get; } = new KRP_ServiceDataContractResolver();
        /// <summary>
        /// Starts as an empty DTO_KRP_Vyhledat_Odber, so the property is non-null until FromXml
        /// assigns it.
        /// </summary>
        public override DTO_KRP_Vyhledat_Odber ZadostData { get; set; } = new DTO_KRP_Vyhledat_Odber();
        public override IRequestContext ZadostInfo { get; protected set; } = new DTO_Common_ZadostInfo();
    }
}
