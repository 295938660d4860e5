namespace valvivex.bradelix.SZZ
{
    using valvivex.bradelix.Common;
    using valvivex.bradelix.Interfaces;
    using valvivex.bradelix.Modules;
    using valvivex.bradelix.ServerClient;
    using System;
    using System.Runtime.InteropServices;
    [ComVisible(false)]
    internal class Service_SZZ_ScreeningAaaUsg_Vyhledat : ServiceData<DTO_SZZ_ScreeningAaaUsg_Vyhledat>, IServiceExecutor, IServiceContract, IDisposable
    {
        public override IServiceDataContractResolver ContractResolver { get; } = new SZZ_ServiceDataContractResolver();

        /// <summary>
        /// SZZ_JsonWriter here, not the ELP_JsonWriter used by the other AAA classes.
        /// </summary>
        protected override IRequestSerializer<DTO_SZZ_ScreeningAaaUsg_Vyhledat> RequestSerializer { get; set; } = new SZZ_JsonWriter<DTO_SZZ_ScreeningAaaUsg_Vyhledat>();
        protected override IContentTransformer ContentTransformer { get; set; } = new JsonContentTransformer();

        /// <summary>
        /// Returns the path string unchanged, so any change the base class would make to the
        /// request path is replaced by a pass-through.
        /// </summary>
        protected override string ModifyRequestQuery(string pathString) => pathString;

        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_SCREENING_AAA_USG_VYHLEDAT;

        public override DTO_SZZ_ScreeningAaaUsg_Vyhledat ZadostData { get; set; } = new DTO_SZZ_ScreeningAaaUsg_Vyhledat();

        public override bool FromXml(string xml)
        {
            try
            {
                // When this throws, ZadostData stays as it was and FromXml returns false.
                this.ZadostData = this.DeserializeXml<DTO_SZZ_ScreeningAaaUsg_Vyhledat>(xml);
            }
            catch (System.Xml.XmlException xmlEx)
            {
                this.LastException = xmlEx;
                return false;
            }
            catch (Exception ex)
            {
                // This handler matches the XmlException handler above, so only the type stored in
                // LastException tells an XML syntax error apart from other failures.
                this.LastException = ex;
                return false;
            }

            return true;
        }
    }
}
