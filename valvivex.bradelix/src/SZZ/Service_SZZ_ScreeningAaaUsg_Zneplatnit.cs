namespace valvivex.bradelix.SZZ
{
    using valvivex.bradelix.Common;
    using valvivex.bradelix.Interfaces;
    using valvivex.bradelix.Modules;
    using valvivex.bradelix.ServerClient;
    using System;
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    internal class Service_SZZ_ScreeningAaaUsg_Zneplatnit : ServiceData<DTO_SZZ_ScreeningAaaUsg_ZmenaStavu>, IServiceExecutor, IServiceContract, IDisposable
    {
        public override IServiceDataContractResolver ContractResolver { get; } = new SZZ_ServiceDataContractResolver();

        protected override IRequestSerializer<DTO_SZZ_ScreeningAaaUsg_ZmenaStavu> RequestSerializer { get; set; } = new ELP_JsonWriter<DTO_SZZ_ScreeningAaaUsg_ZmenaStavu>();
        protected override IContentTransformer ContentTransformer { get; set; } = new JsonContentTransformer();

        /// <summary>
        /// This enum value is the one setting that separates this class from Obnovit and
        /// Zpochybnit, which share its DTO.
        /// </summary>
        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_SCREENING_AAA_USG_ZNEPLATNIT;

        public override DTO_SZZ_ScreeningAaaUsg_ZmenaStavu ZadostData { get; set; } = new DTO_SZZ_ScreeningAaaUsg_ZmenaStavu();

        public override bool FromXml(string xml)
        {
            try
            {
                // When deserialization throws, the assignment never runs and ZadostData keeps its
                // previous content.
                this.ZadostData = this.DeserializeXml<DTO_SZZ_ScreeningAaaUsg_ZmenaStavu>(xml);
            }
            catch (System.Xml.XmlException xmlEx)
            {
                this.LastException = xmlEx;
                return false;
            }
            catch (Exception ex)
            {
                // Like the XmlException handler, this stores the exception and returns false, so
                // callers check LastException for the cause.
                this.LastException = ex;
                return false;
            }

            return true;
        }
    }
}
