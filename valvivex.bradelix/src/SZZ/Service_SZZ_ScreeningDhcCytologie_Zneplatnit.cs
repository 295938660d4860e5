namespace valvivex.bradelix.SZZ
{
    using valvivex.bradelix.Common;
    using valvivex.bradelix.Interfaces;
    using valvivex.bradelix.Modules;
    using valvivex.bradelix.ServerClient;
    using System;
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    internal class Service_SZZ_ScreeningDhcCytologie_Zneplatnit : ServiceData<DTO_SZZ_ScreeningDhcCytologie_ZmenaStavu>, IServiceExecutor, IServiceContract, IDisposable
    {
        public override IServiceDataContractResolver ContractResolver { get; } = new SZZ_ServiceDataContractResolver();

        protected override IRequestSerializer<DTO_SZZ_ScreeningDhcCytologie_ZmenaStavu> RequestSerializer { get; set; } = new ELP_JsonWriter<DTO_SZZ_ScreeningDhcCytologie_ZmenaStavu>();
        protected override IContentTransformer ContentTransformer { get; set; } = new JsonContentTransformer();

        /// <summary>
        /// This enum value is what separates this class from the Obnovit and Zpochybnit cytology
        /// classes, which share its DTO.
        /// </summary>
        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_SCREENING_DHC_CYTOLOGIE_ZNEPLATNIT;

        public override DTO_SZZ_ScreeningDhcCytologie_ZmenaStavu ZadostData { get; set; } = new DTO_SZZ_ScreeningDhcCytologie_ZmenaStavu();

        public override bool FromXml(string xml)
        {
            try
            {
                // The assignment runs only if DeserializeXml returns. A thrown exception keeps the
                // earlier ZadostData.
                this.ZadostData = this.DeserializeXml<DTO_SZZ_ScreeningDhcCytologie_ZmenaStavu>(xml);
            }
            catch (System.Xml.XmlException xmlEx)
            {
                // The exception is stored so the caller can inspect it after seeing false.
                this.LastException = xmlEx;
                return false;
            }
            catch (Exception ex)
            {
                this.LastException = ex;
                return false;
            }

            // True means ZadostData was replaced by the newly deserialized DTO.
            return true;
        }
    }
}
