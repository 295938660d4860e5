/*
 * Configures the SZZ_SCREENING_PLIC_UCAST_ZNEPLATNIT service with
 * DTO_SZZ_ScreeningPlicUcast_ZmenaStavu as request data. FromXml deserializes an XML string into
 * ZadostData. The class supplies SZZ_JsonWriter as serializer, plus JsonContentTransformer and
 * SZZ_ServiceDataContractResolver.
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
    internal class Service_SZZ_ScreeningPlicUcast_Zneplatnit : ServiceData<DTO_SZZ_ScreeningPlicUcast_ZmenaStavu>, IServiceExecutor, IServiceContract, IDisposable
    {
        /// <summary>
        /// Returns false and records the exception in LastException when DeserializeXml throws
        /// anything, leaving ZadostData as before. True means the new request replaced it.
        /// </summary>
        public override bool FromXml(string xml)
        {
            try
            {
                ZadostData = this.DeserializeXml<DTO_SZZ_ScreeningPlicUcast_ZmenaStavu>(xml);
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

        /// <summary>
        /// The ScreeningPlicUcast Obnovit and Zpochybnit services use the same request type and
        /// serializer; this enum value is the difference.
        /// </summary>
        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_SCREENING_PLIC_UCAST_ZNEPLATNIT;
        public override IServiceDataContractResolver ContractResolver { get; } = new SZZ_ServiceDataContractResolver();
        protected override IRequestSerializer<DTO_SZZ_ScreeningPlicUcast_ZmenaStavu> RequestSerializer { get; set; } = new SZZ_JsonWriter<DTO_SZZ_ScreeningPlicUcast_ZmenaStavu>();
        protected override IContentTransformer ContentTransformer { get; set; } = new JsonContentTransformer();
        public override DTO_SZZ_ScreeningPlicUcast_ZmenaStavu ZadostData { get; set; } = new DTO_SZZ_ScreeningPlicUcast_ZmenaStavu();
    }
}
