namespace valvivex.bradelix.SZZ
{
    using valvivex.bradelix.Common;
    using valvivex.bradelix.Interfaces;
    using valvivex.bradelix.Modules;
    using valvivex.bradelix.ServerClient;
    using System;
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    internal class Service_SZZ_ScreeningAaaUsg_Zalozit : ServiceData<DTO_SZZ_ScreeningAaaUsg_Zalozit>, IServiceExecutor, IServiceContract, IDisposable
    {
        public override IServiceDataContractResolver ContractResolver { get; } = new SZZ_ServiceDataContractResolver();

        /// <summary>
        /// ELP_JsonWriter serializes the request. Only the Vyhledat classes use SZZ_JsonWriter.
        /// </summary>
        protected override IRequestSerializer<DTO_SZZ_ScreeningAaaUsg_Zalozit> RequestSerializer { get; set; } = new ELP_JsonWriter<DTO_SZZ_ScreeningAaaUsg_Zalozit>();
        protected override IContentTransformer ContentTransformer { get; set; } = new JsonContentTransformer();

        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_SCREENING_AAA_USG_ZALOZIT;

        /// <summary>
        /// Starts as an empty DTO, so the property is non-null until a caller or FromXml assigns
        /// something else.
        /// </summary>
        public override DTO_SZZ_ScreeningAaaUsg_Zalozit ZadostData { get; set; } = new DTO_SZZ_ScreeningAaaUsg_Zalozit();

        public override bool FromXml(string xml)
        {
            try
            {
                // The assignment happens only after DeserializeXml returns. An exception leaves
                // the earlier DTO in place.
                this.ZadostData = this.DeserializeXml<DTO_SZZ_ScreeningAaaUsg_Zalozit>(xml);
            }
            catch (System.Xml.XmlException xmlEx)
            {
                this.LastException = xmlEx;
                return false;
            }
            catch (Exception ex)
            {
                this.LastException = ex;
                return false;
            }

            // Returns true only when no exception escaped deserialization. Otherwise LastException
            // holds the cause.
            return true;
        }
    }
}
