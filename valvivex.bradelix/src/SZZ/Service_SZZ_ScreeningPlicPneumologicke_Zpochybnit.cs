/*
 * Provides the SZZ_SCREENING_PLIC_PNEUMOLOGICKE_ZPOCHYBNIT service through ServiceData, with
 * DTO_SZZ_ScreeningPlicPneumologicke_ZmenaStavu as request data. FromXml deserializes XML into
 * ZadostData. The overrides supply ELP_JsonWriter, JsonContentTransformer and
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
    internal class Service_SZZ_ScreeningPlicPneumologicke_Zpochybnit : ServiceData<DTO_SZZ_ScreeningPlicPneumologicke_ZmenaStavu>, IServiceExecutor, IServiceContract, IDisposable
    {
        /// <summary>
        /// Assigns ZadostData only when deserialization returns normally. Otherwise the caught
        /// exception, XML-related or not, is saved to LastException, and false reports the failure.
        /// </summary>
        public override bool FromXml(string xml)
        {
            try
            {
                ZadostData = this.DeserializeXml<DTO_SZZ_ScreeningPlicPneumologicke_ZmenaStavu>(xml);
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
        /// Only this enum value differs from the Zneplatnit service, which uses the same request
        /// type and serializer.
        /// </summary>
        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_SCREENING_PLIC_PNEUMOLOGICKE_ZPOCHYBNIT;
        public override IServiceDataContractResolver ContractResolver { get; } = new SZZ_ServiceDataContractResolver();
        protected override IRequestSerializer<DTO_SZZ_ScreeningPlicPneumologicke_ZmenaStavu> RequestSerializer { get; set; } = new ELP_JsonWriter<DTO_SZZ_ScreeningPlicPneumologicke_ZmenaStavu>();
        protected override IContentTransformer ContentTransformer { get; set; } = new JsonContentTransformer();
        public override DTO_SZZ_ScreeningPlicPneumologicke_ZmenaStavu ZadostData { get; set; } = new DTO_SZZ_ScreeningPlicPneumologicke_ZmenaStavu();
    }
}
