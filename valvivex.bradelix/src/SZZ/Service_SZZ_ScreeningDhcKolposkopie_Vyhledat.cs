namespace valvivex.bradelix.SZZ
{
    using valvivex.bradelix.Common;
    using valvivex.bradelix.Interfaces;
    using valvivex.bradelix.Modules;
    using valvivex.bradelix.ServerClient;
    using System;
    using System.Runtime.InteropServices;
    [ComVisible(false)]
    internal class Service_SZZ_ScreeningDhcKolposkopie_Vyhledat : ServiceData<DTO_SZZ_ScreeningDhcKolposkopie_Vyhledat>, IServiceExecutor, IServiceContract, IDisposable
    {
        public override IServiceDataContractResolver ContractResolver { get; } = new SZZ_ServiceDataContractResolver();

        /// <summary>
        /// SZZ_JsonWriter here, while the Obnovit, Zalozit and Zmenit colposcopy classes use
        /// ELP_JsonWriter.
        /// </summary>
        protected override IRequestSerializer<DTO_SZZ_ScreeningDhcKolposkopie_Vyhledat> RequestSerializer { get; set; } = new SZZ_JsonWriter<DTO_SZZ_ScreeningDhcKolposkopie_Vyhledat>();
        protected override IContentTransformer ContentTransformer { get; set; } = new JsonContentTransformer();

        /// <summary>
        /// An identity function: the path string comes back exactly as passed, which replaces any
        /// base behaviour for this hook.
        /// </summary>
        protected override string ModifyRequestQuery(string pathString) => pathString;

        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_SCREENING_DHC_KOLPOSKOPIE_VYHLEDAT;

        public override DTO_SZZ_ScreeningDhcKolposkopie_Vyhledat ZadostData { get; set; } = new DTO_SZZ_ScreeningDhcKolposkopie_Vyhledat();

        public override bool FromXml(string xml)
        {
            try
            {
                // If DeserializeXml throws, ZadostData is not reassigned.
                this.ZadostData = this.DeserializeXml<DTO_SZZ_ScreeningDhcKolposkopie_Vyhledat>(xml);
            }
            catch (System.Xml.XmlException xmlEx)
            {
                this.LastException = xmlEx;
                return false;
            }
            catch (Exception ex)
            {
                // LastException records the failure for the caller, and the false return signals
                // that it should be read.
                this.LastException = ex;
                return false;
            }

            return true;
        }
    }
}
