namespace valvivex.bradelix.SZZ
{
    using valvivex.bradelix.Common;
    using valvivex.bradelix.Interfaces;
    using valvivex.bradelix.Modules;
    using valvivex.bradelix.ServerClient;
    using System;
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    internal class Service_SZZ_ScreeningAaaUsg_Zpochybnit : ServiceData<DTO_SZZ_ScreeningAaaUsg_ZmenaStavu>, IServiceExecutor, IServiceContract, IDisposable
    {
        public override IServiceDataContractResolver ContractResolver { get; } = new SZZ_ServiceDataContractResolver();

        protected override IRequestSerializer<DTO_SZZ_ScreeningAaaUsg_ZmenaStavu> RequestSerializer { get; set; } = new ELP_JsonWriter<DTO_SZZ_ScreeningAaaUsg_ZmenaStavu>();
        protected override IContentTransformer ContentTransformer { get; set; } = new JsonContentTransformer();

        /// <summary>
        /// This is the only member whose value differs from the Obnovit and Zneplatnit classes.
        /// </summary>
        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_SCREENING_AAA_USG_ZPOCHYBNIT;

        /// <summary>
        /// Holds an empty DTO until it is assigned, so reading it before FromXml gives default
        /// field values.
        /// </summary>
        public override DTO_SZZ_ScreeningAaaUsg_ZmenaStavu ZadostData { get; set; } = new DTO_SZZ_ScreeningAaaUsg_ZmenaStavu();

        public override bool FromXml(string xml)
        {
            try
            {
                // Any exception leaves ZadostData unchanged, because the assignment follows the
                // call.
                this.ZadostData = this.DeserializeXml<DTO_SZZ_ScreeningAaaUsg_ZmenaStavu>(xml);
            }
            catch (System.Xml.XmlException xmlEx)
            {
                this.LastException = xmlEx;
                return false;
            }
            catch (Exception ex)
            {
                // Every exception type ends up here or in the handler above. Either way, false is
                // returned and LastException is set.
                this.LastException = ex;
                return false;
            }

            return true;
        }
    }
}
