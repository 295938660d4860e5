namespace valvivex.bradelix.SZZ
{
    using valvivex.bradelix.Common;
    using valvivex.bradelix.Interfaces;
    using valvivex.bradelix.Modules;
    using valvivex.bradelix.ServerClient;
    using System;
    using System.Runtime.InteropServices;
    [ComVisible(false)]
    internal class Service_SZZ_ScreeningDhcKolposkopie_Zmenit : ServiceData<DTO_SZZ_ScreeningDhcKolposkopie_Zmenit>, IServiceExecutor, IServiceContract, IDisposable
    {
        /// <summary>
        /// Get-only, with a resolver created once per instance.
        /// </summary>
        public override IServiceDataContractResolver ContractResolver { get; } = new SZZ_ServiceDataContractResolver();

        protected override IRequestSerializer<DTO_SZZ_ScreeningDhcKolposkopie_Zmenit> RequestSerializer { get; set; } = new ELP_JsonWriter<DTO_SZZ_ScreeningDhcKolposkopie_Zmenit>();
        protected override IContentTransformer ContentTransformer { get; set; } = new JsonContentTransformer();

        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_SCREENING_DHC_KOLPOSKOPIE_ZMENIT;

        /// <summary>
        /// Starts as an empty DTO so that it is never null before the first assignment.
        /// </summary>
        public override DTO_SZZ_ScreeningDhcKolposkopie_Zmenit ZadostData { get; set; } = new DTO_SZZ_ScreeningDhcKolposkopie_Zmenit();

        public override bool FromXml(string xml)
        {
            try
            {
                // On an exception the assignment is skipped, and ZadostData keeps its previous
                // value.
                this.ZadostData = this.DeserializeXml<DTO_SZZ_ScreeningDhcKolposkopie_Zmenit>(xml);
            }
            catch (System.Xml.XmlException xmlEx)
            {
                this.LastException = xmlEx;
                return false;
            }
            catch (Exception ex)
            {
                // Any exception reaches this handler or the one above. Both store it and return
                // false.
                this.LastException = ex;
                return false;
            }

            // Reached only when the XML deserialized without error.
            return true;
        }
    }
}
