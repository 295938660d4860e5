/*
 * Sets up the SZZ_SCREENING_PLIC_PNEUMOLOGICKE_ZNEPLATNIT service on top of ServiceData, using
 * DTO_SZZ_ScreeningPlicPneumologicke_ZmenaStavu as its request. FromXml fills that request from
 * XML. ELP_JsonWriter is set as the serializer and JsonContentTransformer as the content
 * transformer.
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
    internal class Service_SZZ_ScreeningPlicPneumologicke_Zneplatnit : ServiceData<DTO_SZZ_ScreeningPlicPneumologicke_ZmenaStavu>, IServiceExecutor, IServiceContract, IDisposable
    {
        /// <summary>
        /// A parse failure of any kind leaves ZadostData unchanged, keeps the exception in
        /// LastException for the caller and yields false. True means the new object is in place.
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
        /// This value is what separates the class from the Zpochybnit service, which has the same
        /// request type and serializer.
        /// </summary>
        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_SCREENING_PLIC_PNEUMOLOGICKE_ZNEPLATNIT;
        public override IServiceDataContractResolver ContractResolver { get; } = new SZZ_ServiceDataContractResolver();
        protected override IRequestSerializer<DTO_SZZ_ScreeningPlicPneumologicke_ZmenaStavu> RequestSerializer { get; set; } = new ELP_JsonWriter<DTO_SZZ_ScreeningPlicPneumologicke_ZmenaStavu>();
        protected override IContentTransformer ContentTransformer { get; set; } = new JsonContentTransformer();
        public override DTO_SZZ_ScreeningPlicPneumologicke_ZmenaStavu ZadostData { get; set; } = new DTO_SZZ_ScreeningPlicPneumologicke_ZmenaStavu();
    }
}
