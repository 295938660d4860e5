namespace valvivex.bradelix.SZZ
{
    using valvivex.bradelix.Common;
    using valvivex.bradelix.Interfaces;
    using valvivex.bradelix.Modules;
    using valvivex.bradelix.ServerClient;
    using System;
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    internal class Service_SZZ_ScreeningDhcKolposkopie_Obnovit : ServiceData<DTO_SZZ_ScreeningDhcKolposkopie_ZmenaStavu>, IServiceExecutor, IServiceContract, IDisposable
    {
        public override IServiceDataContractResolver ContractResolver { get; } = new SZZ_ServiceDataContractResolver();

        protected override IRequestSerializer<DTO_SZZ_ScreeningDhcKolposkopie_ZmenaStavu> RequestSerializer { get; set; } = new ELP_JsonWriter<DTO_SZZ_ScreeningDhcKolposkopie_ZmenaStavu>();
        protected override IContentTransformer ContentTransformer { get; set; } = new JsonContentTransformer();

        /// <summary>
        /// Among the colposcopy classes shown, this is the only one using the ZmenaStavu DTO, and
        /// this value names it.
        /// </summary>
        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_SCREENING_DHC_KOLPOSKOPIE_OBNOVIT;

        public override DTO_SZZ_ScreeningDhcKolposkopie_ZmenaStavu ZadostData { get; set; } = new DTO_SZZ_ScreeningDhcKolposkopie_ZmenaStavu();

        public override bool FromXml(string xml)
        {
            try
            {
                // The assignment follows the call, so an exception leaves ZadostData at its
                // earlier value, which is an empty DTO on a new instance.
                this.ZadostData = this.DeserializeXml<DTO_SZZ_ScreeningDhcKolposkopie_ZmenaStavu>(xml);
            }
            catch (System.Xml.XmlException xmlEx)
            {
                // Both catch blocks store the exception and return false.
                this.LastException = xmlEx;
                return false;
            }
            catch (Exception ex)
            {
                this.LastException = ex;
                return false;
            }

            // Reached only after deserialization has succeeded.
            return true;
        }
    }
}
