namespace valvivex.bradelix.SZZ
{
    using valvivex.bradelix.Common;
    using valvivex.bradelix.Interfaces;
    using valvivex.bradelix.Modules;
    using valvivex.bradelix.ServerClient;
    using System;
    using System.Runtime.InteropServices;
    [ComVisible(false)]
    internal class Service_SZZ_ScreeningDhcCytologie_Vyhledat : ServiceData<DTO_SZZ_ScreeningDhcCytologie_Vyhledat>, IServiceExecutor, IServiceContract, IDisposable
    {
        public override IServiceDataContractResolver ContractResolver { get; } = new SZZ_ServiceDataContractResolver();

        /// <summary>
        /// This is SZZ_JsonWriter, where the Zalozit, Zmenit and ZmenaStavu-based cytology classes
        /// use ELP_JsonWriter.
        /// </summary>
        protected override IRequestSerializer<DTO_SZZ_ScreeningDhcCytologie_Vyhledat> RequestSerializer { get; set; } = new SZZ_JsonWriter<DTO_SZZ_ScreeningDhcCytologie_Vyhledat>();
        protected override IContentTransformer ContentTransformer { get; set; } = new JsonContentTransformer();

        /// <summary>
        /// Returns the path as received, so the base class's version of this hook is not applied.
        /// </summary>
        protected override string ModifyRequestQuery(string pathString) => pathString;

        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_SCREENING_DHC_CYTOLOGIE_VYHLEDAT;

        public override DTO_SZZ_ScreeningDhcCytologie_Vyhledat ZadostData { get; set; } = new DTO_SZZ_ScreeningDhcCytologie_Vyhledat();

        public override bool FromXml(string xml)
        {
            try
            {
                // If deserialization throws, ZadostData is not touched.
                this.ZadostData = this.DeserializeXml<DTO_SZZ_ScreeningDhcCytologie_Vyhledat>(xml);
            }
            catch (System.Xml.XmlException xmlEx)
            {
                this.LastException = xmlEx;
                return false;
            }
            catch (Exception ex)
            {
                // The cause is kept in LastException. The false return alone does not say which
                // exception type occurred.
                this.LastException = ex;
                return false;
            }

            return true;
        }
    }
}
