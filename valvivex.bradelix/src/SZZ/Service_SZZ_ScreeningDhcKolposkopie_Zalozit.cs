namespace valvivex.bradelix.SZZ
{
    using valvivex.bradelix.Common;
    using valvivex.bradelix.Interfaces;
    using valvivex.bradelix.Modules;
    using valvivex.bradelix.ServerClient;
    using System;
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    internal class Service_SZZ_ScreeningDhcKolposkopie_Zalozit : ServiceData<DTO_SZZ_ScreeningDhcKolposkopie_Zalozit>, IServiceExecutor, IServiceContract, IDisposable
    {
        public override IServiceDataContractResolver ContractResolver { get; } = new SZZ_ServiceDataContractResolver();

        /// <summary>
        /// ELP_JsonWriter serializes the request, as in every non-Vyhledat class here.
        /// </summary>
        protected override IRequestSerializer<DTO_SZZ_ScreeningDhcKolposkopie_Zalozit> RequestSerializer { get; set; } = new ELP_JsonWriter<DTO_SZZ_ScreeningDhcKolposkopie_Zalozit>();
        protected override IContentTransformer ContentTransformer { get; set; } = new JsonContentTransformer();

        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_SCREENING_DHC_KOLPOSKOPIE_ZALOZIT;

        /// <summary>
        /// An empty DTO by default, so the property is usable before FromXml or a setter runs.
        /// </summary>
        public override DTO_SZZ_ScreeningDhcKolposkopie_Zalozit ZadostData { get; set; } = new DTO_SZZ_ScreeningDhcKolposkopie_Zalozit();

        public override bool FromXml(string xml)
        {
            try
            {
                // A thrown exception skips this assignment and keeps the earlier ZadostData.
                this.ZadostData = this.DeserializeXml<DTO_SZZ_ScreeningDhcKolposkopie_Zalozit>(xml);
            }
            catch (System.Xml.XmlException xmlEx)
            {
                this.LastException = xmlEx;
                return false;
            }
            catch (Exception ex)
            {
                // Handled the same as the XmlException case: the exception is stored and false is
                // returned.
                this.LastException = ex;
                return false;
            }

            // True only when deserialization did not throw.
            return true;
        }
    }
}
