namespace valvivex.bradelix.SZZ
{
    using valvivex.bradelix.Common;
    using valvivex.bradelix.Interfaces;
    using valvivex.bradelix.Modules;
    using valvivex.bradelix.ServerClient;
    using System;
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    internal class Service_SZZ_ScreeningDhcCytologie_Zpochybnit : ServiceData<DTO_SZZ_ScreeningDhcCytologie_ZmenaStavu>, IServiceExecutor, IServiceContract, IDisposable
    {
        public override IServiceDataContractResolver ContractResolver { get; } = new SZZ_ServiceDataContractResolver();

        protected override IRequestSerializer<DTO_SZZ_ScreeningDhcCytologie_ZmenaStavu> RequestSerializer { get; set; } = new ELP_JsonWriter<DTO_SZZ_ScreeningDhcCytologie_ZmenaStavu>();
        protected override IContentTransformer ContentTransformer { get; set; } = new JsonContentTransformer();

        /// <summary>
        /// This is the only member whose value differs from the Obnovit and Zneplatnit cytology
        /// classes.
        /// </summary>
        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_SCREENING_DHC_CYTOLOGIE_ZPOCHYBNIT;

        /// <summary>
        /// Starts as an empty DTO, so reads before FromXml return default field values rather than
        /// null.
        /// </summary>
        public override DTO_SZZ_ScreeningDhcCytologie_ZmenaStavu ZadostData { get; set; } = new DTO_SZZ_ScreeningDhcCytologie_ZmenaStavu();

        public override bool FromXml(string xml)
        {
            try
            {
                // If this throws, ZadostData is left as it was.
                this.ZadostData = this.DeserializeXml<DTO_SZZ_ScreeningDhcCytologie_ZmenaStavu>(xml);
            }
            catch (System.Xml.XmlException xmlEx)
            {
                this.LastException = xmlEx;
                return false;
            }
            catch (Exception ex)
            {
                // Both handlers set LastException and return false, so XML errors and other errors
                // reach the caller the same way.
                this.LastException = ex;
                return false;
            }

            return true;
        }
    }
}
