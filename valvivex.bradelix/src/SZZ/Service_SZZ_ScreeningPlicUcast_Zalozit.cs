/*
 * Pairs the request type DTO_SZZ_ScreeningPlicUcast_Zalozit with the
 * SZZ_SCREENING_PLIC_UCAST_ZALOZIT service by overriding ServiceData members. FromXml deserializes
 * the XML request into ZadostData. SZZ_JsonWriter, JsonContentTransformer and
 * SZZ_ServiceDataContractResolver are supplied as its serializer, transformer and resolver.
 */
namespace valvivex.bradelix.SZZ
{
    using valvivex.bradelix.Common;
    using valvivex.bradelix.Interfaces;
    using valvivex.bradelix.Modules;
    using valvivex.bradelix.ServerClient;
    using System;
    using System.Runtime.InteropServices;
    using System.Xml;

    [ComVisible(false)]
    internal class Service_SZZ_ScreeningPlicUcast_Zalozit : ServiceData<DTO_SZZ_ScreeningPlicUcast_Zalozit>, IServiceExecutor, IServiceContract, IDisposable
    {
        /// <summary>
        /// The assignment to ZadostData runs only when DeserializeXml returns. After a false
        /// result, the object still holds its earlier data and LastException holds the cause.
        /// </summary>
        public override bool FromXml(string xml)
        {
            try
            {
                ZadostData = this.DeserializeXml<DTO_SZZ_ScreeningPlicUcast_Zalozit>(xml);
            }
            catch (XmlException ex)
            {
                this.LastException = ex;
                return false;
            }
            catch (Exception ex)
            {
                this.LastException = ex;
                return false;
            }

            return true;
        }

        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_SCREENING_PLIC_UCAST_ZALOZIT;
        public override IServiceDataContractResolver ContractResolver { get; } = new SZZ_ServiceDataContractResolver();
        /// <summary>
        /// Unlike the ScreeningPlicPneumologicke Zalozit service, this one uses SZZ_JsonWriter.
        /// </summary>
        protected override IRequestSerializer<DTO_SZZ_ScreeningPlicUcast_Zalozit> RequestSerializer { get; set; } = new SZZ_JsonWriter<DTO_SZZ_ScreeningPlicUcast_Zalozit>();
        protected override IContentTransformer ContentTransformer { get; set; } = new JsonContentTransformer();
        public override DTO_SZZ_ScreeningPlicUcast_Zalozit ZadostData { get; set; } = new DTO_SZZ_ScreeningPlicUcast_Zalozit();
    }
}
