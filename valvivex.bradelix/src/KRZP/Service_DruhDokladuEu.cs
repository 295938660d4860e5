/*
 * Deserializes XML into the DTO_KRZP_Ciselnik_DruhDokladuEU payload for the service-data base
 * class, bound to ServicesEnum.CISELNIK_DRUHDOKLADU_EU; parse failures are stored on the base
 * class instead of being thrown.
 */
namespace valvivex.bradelix.KRZP
{
    using valvivex.bradelix.DTO;
    using valvivex.bradelix.Interfaces;
    using valvivex.bradelix.KRP;
    using valvivex.bradelix.Modules;
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Xml;

    [ComVisible(false), Serializable]
    internal class Service_DruhDokladuEu : ServiceData<DTO_KRZP_Ciselnik_DruhDokladuEU>
    {
        public override IServiceDataContractResolver ContractResolver { get; } = new KRP_ServiceDataContractResolver(null);

        public override DTO_KRZP_Ciselnik_DruhDokladuEU ZadostData { get; set; } = new DTO_KRZP_Ciselnik_DruhDokladuEU();

        public override IRequestContext ZadostInfo { get; protected set; } = new DTO_Common_ZadostInfo((string) null);

        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.CISELNIK_DRUHDOKLADU_EU;

        public override bool FromXml(string xml)
        {
            try
            {
                // A null string sets ZadostData to null and still counts as success; if
                // deserialization throws, the assignment never runs and the previous payload
                // stays.
                this.ZadostData = (xml == null) ? null : this.DeserializeXml<DTO_KRZP_Ciselnik_DruhDokladuEU>(xml);
            }
            catch (XmlException exception)
            {
                // Both handlers store the exception in LastException and return false, so callers
                // must check the result and then read LastException to learn the cause.
                base.LastException = exception;
                return false;
            }
            catch (Exception ex)
            {
                base.LastException = ex;
                return false;
            }
            return true;
        }
    }
}
