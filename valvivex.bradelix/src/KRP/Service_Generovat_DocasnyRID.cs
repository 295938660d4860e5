/*
 * Carries the KPR_GENEROVAT_DOCASNY_RID request that the GenerovatDocasnyRid methods of
 * KRP_ServicesAsync start. Besides parsing XML into ZadostData, it disposes its ResponseHandler
 * before the base class cleans up.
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
    internal class Service_Generovat_DocasnyRID : ServiceData<DTO_KRP_Generovat_Docasny_RID>, IServiceExecutor, IServiceContract
    {
        public void Dispose()
        {
            // The ?. skips a ResponseHandler that is null, so Dispose does not throw when none was
            // set.
            ResponseHandler?.Dispose();
            base.Dispose();
        }
        public override bool FromXml(string xml)
        {
            try
            {
                ZadostData = this.DeserializeXml<DTO_KRP_Generovat_Docasny_RID>(xml);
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
            // False here means DeserializeXml returned null without throwing. In that case
            // LastException is left as it was.
            return ZadostData != null;
        }

        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.KPR_GENEROVAT_DOCASNY_RID;
        public override DTO_KRP_Generovat_Docasny_RID ZadostData { get; set; } = new DTO_KRP_Generovat_Docasny_RID();
        public override IServiceDataContractResolver ContractResolver { get; } = new KRP_ServiceDataContractResolver();
        public override IRequestContext ZadostInfo { get; protected set; } = new DTO_Common_ZadostInfo();
    }
}
