namespace valvivex.bradelix.SZZ
{
    using valvivex.bradelix.Common;
    using valvivex.bradelix.Interfaces;
    using valvivex.bradelix.Modules;
    using valvivex.bradelix.ServerClient;
    using System;
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    internal class Service_SZZ_ScreeningDhcCytologie_Zmenit : ServiceData<DTO_SZZ_ScreeningDhcCytologie_Zmenit>, IServiceExecutor, IServiceContract, IDisposable
    {
        /// <summary>
        /// Get-only and initialized per instance, so the resolver cannot be swapped after
        /// construction.
        /// </summary>
        public override IServiceDataContractResolver ContractResolver { get; } = new SZZ_ServiceDataContractResolver();

        protected override IRequestSerializer<DTO_SZZ_ScreeningDhcCytologie_Zmenit> RequestSerializer { get; set; } = new ELP_JsonWriter<DTO_SZZ_ScreeningDhcCytologie_Zmenit>();
        protected override IContentTransformer ContentTransformer { get; set; } = new JsonContentTransformer();

        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_SCREENING_DHC_CYTOLOGIE_ZMENIT;

        /// <summary>
        /// An empty DTO until assigned, so callers never see null before FromXml runs.
        /// </summary>
        public override DTO_SZZ_ScreeningDhcCytologie_Zmenit ZadostData { get; set; } = new DTO_SZZ_ScreeningDhcCytologie_Zmenit();

        public override bool FromXml(string xml)
        {
            try
            {
                // An exception here skips the assignment, and ZadostData keeps its previous value.
                this.ZadostData = this.DeserializeXml<DTO_SZZ_ScreeningDhcCytologie_Zmenit>(xml);
            }
            catch (System.Xml.XmlException xmlEx)
            {
                this.LastException = xmlEx;
                return false;
            }
            catch (Exception ex)
            {
                // Any failure other than XmlException is handled the same way: it is stored and
                // false is returned.
                this.LastException = ex;
                return false;
            }

            return true;
        }
    }
}
