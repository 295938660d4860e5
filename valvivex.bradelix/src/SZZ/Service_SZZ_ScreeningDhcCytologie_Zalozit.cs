namespace valvivex.bradelix.SZZ
{
    using valvivex.bradelix.Common;
    using valvivex.bradelix.Interfaces;
    using valvivex.bradelix.Modules;
    using valvivex.bradelix.ServerClient;
    using System;
    using System.Runtime.InteropServices;
    [ComVisible(false)]
    internal class Service_SZZ_ScreeningDhcCytologie_Zalozit : ServiceData<DTO_SZZ_ScreeningDhcCytologie_Zalozit>, IServiceExecutor, IServiceContract, IDisposable
    {
        public override IServiceDataContractResolver ContractResolver { get; } = new SZZ_ServiceDataContractResolver();

        protected override IRequestSerializer<DTO_SZZ_ScreeningDhcCytologie_Zalozit> RequestSerializer { get; set; } = new ELP_JsonWriter<DTO_SZZ_ScreeningDhcCytologie_Zalozit>();
        protected override IContentTransformer ContentTransformer { get; set; } = new JsonContentTransformer();

        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_SCREENING_DHC_CYTOLOGIE_ZALOZIT;

        /// <summary>
        /// Starts as a new empty DTO, so ZadostData is non-null before the first assignment.
        /// </summary>
        public override DTO_SZZ_ScreeningDhcCytologie_Zalozit ZadostData { get; set; } = new DTO_SZZ_ScreeningDhcCytologie_Zalozit();

        public override bool FromXml(string xml)
        {
            try
            {
                // Because the assignment comes after the call, a thrown exception leaves the
                // earlier DTO in place.
                this.ZadostData = this.DeserializeXml<DTO_SZZ_ScreeningDhcCytologie_Zalozit>(xml);
            }
            catch (System.Xml.XmlException xmlEx)
            {
                // Both handlers behave the same way: LastException takes the exception and the
                // method returns false.
                this.LastException = xmlEx;
                return false;
            }
            catch (Exception ex)
            {
                this.LastException = ex;
                return false;
            }

            // Reached only when no exception was thrown.
            return true;
        }
    }
}
