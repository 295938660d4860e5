namespace valvivex.bradelix.SZZ
{
    using valvivex.bradelix.Common;
    using valvivex.bradelix.Interfaces;
    using valvivex.bradelix.Modules;
    using valvivex.bradelix.ServerClient;
    using System;
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    internal class Service_SZZ_ScreeningAaaUsg_Zmenit : ServiceData<DTO_SZZ_ScreeningAaaUsg_Zmenit>, IServiceExecutor, IServiceContract, IDisposable
    {
        /// <summary>
        /// The property is get-only, so it is fixed for the lifetime of the instance. Its resolver
        /// is created once per instance.
        /// </summary>
        public override IServiceDataContractResolver ContractResolver { get; } = new SZZ_ServiceDataContractResolver();

        protected override IRequestSerializer<DTO_SZZ_ScreeningAaaUsg_Zmenit> RequestSerializer { get; set; } = new ELP_JsonWriter<DTO_SZZ_ScreeningAaaUsg_Zmenit>();
        protected override IContentTransformer ContentTransformer { get; set; } = new JsonContentTransformer();

        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_SCREENING_AAA_USG_ZMENIT;

        public override DTO_SZZ_ScreeningAaaUsg_Zmenit ZadostData { get; set; } = new DTO_SZZ_ScreeningAaaUsg_Zmenit();

        public override bool FromXml(string xml)
        {
            try
            {
                // If this throws, ZadostData is not assigned and keeps its previous value.
                this.ZadostData = this.DeserializeXml<DTO_SZZ_ScreeningAaaUsg_Zmenit>(xml);
            }
            catch (System.Xml.XmlException xmlEx)
            {
                // Failure is reported in two ways: LastException records why, and the false return
                // tells the caller to look there.
                this.LastException = xmlEx;
                return false;
            }
            catch (Exception ex)
            {
                this.LastException = ex;
                return false;
            }

            // Reached only when deserialization completed without throwing.
            return true;
        }
    }
}
