namespace valvivex.bradelix.SZZ
{
    using valvivex.bradelix.Common;
    using valvivex.bradelix.Interfaces;
    using valvivex.bradelix.Modules;
    using valvivex.bradelix.ServerClient;
    using System;
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    internal class Service_SZZ_ScreeningDhcCytologie_Obnovit : ServiceData<DTO_SZZ_ScreeningDhcCytologie_ZmenaStavu>, IServiceExecutor, IServiceContract, IDisposable
    {
        public override IServiceDataContractResolver ContractResolver { get; } = new SZZ_ServiceDataContractResolver();

        protected override IRequestSerializer<DTO_SZZ_ScreeningDhcCytologie_ZmenaStavu> RequestSerializer { get; set; } = new ELP_JsonWriter<DTO_SZZ_ScreeningDhcCytologie_ZmenaStavu>();
        protected override IContentTransformer ContentTransformer { get; set; } = new JsonContentTransformer();

        /// <summary>
        /// This is the only member that differs from the Zneplatnit and Zpochybnit cytology
        /// classes, which share this DTO type.
        /// </summary>
        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_SCREENING_DHC_CYTOLOGIE_OBNOVIT;

        public override DTO_SZZ_ScreeningDhcCytologie_ZmenaStavu ZadostData { get; set; } = new DTO_SZZ_ScreeningDhcCytologie_ZmenaStavu();

        public override bool FromXml(string xml)
        {
            try
            {
                // The assignment follows a successful call only. If DeserializeXml throws,
                // ZadostData keeps its earlier value.
                this.ZadostData = this.DeserializeXml<DTO_SZZ_ScreeningDhcCytologie_ZmenaStavu>(xml);
            }
            catch (System.Xml.XmlException xmlEx)
            {
                // Both catch blocks store the exception and return false. The XmlException case is
                // not treated any differently.
                this.LastException = xmlEx;
                return false;
            }
            catch (Exception ex)
            {
                this.LastException = ex;
                return false;
            }

            // True means ZadostData now holds the deserialized DTO.
            return true;
        }
    }
}
