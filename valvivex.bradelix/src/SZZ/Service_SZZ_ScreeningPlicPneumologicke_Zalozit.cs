/*
 * Ties the SZZ_SCREENING_PLIC_PNEUMOLOGICKE_ZALOZIT service to
 * DTO_SZZ_ScreeningPlicPneumologicke_Zalozit. FromXml reads the request from XML into ZadostData.
 * The property overrides give ServiceData an ELP_JsonWriter for the request, a
 * JsonContentTransformer and the SZZ contract resolver.
 */
namespace valvivex.bradelix.SZZ
{
    using valvivex.bradelix.Common;
    using valvivex.bradelix.Interfaces;
    using valvivex.bradelix.Modules;
    using valvivex.bradelix.ServerClient;
    using System;
    using System.Runtime.InteropServices;
    using System.Xml;

    [ComVisible(false)]
    internal class Service_SZZ_ScreeningPlicPneumologicke_Zalozit : ServiceData<DTO_SZZ_ScreeningPlicPneumologicke_Zalozit>, IServiceExecutor, IServiceContract, IDisposable
    {
        /// <summary>
        /// Returns true only when DeserializeXml completes. On an XmlException or any other
        /// exception, the exception is stored in LastException, false is returned, and ZadostData
        /// keeps the value it had.
        /// </summary>
        public override bool FromXml(string xml)
        {
            try
            {
                ZadostData = this.DeserializeXml<DTO_SZZ_ScreeningPlicPneumologicke_Zalozit>(xml);
            }
            catch (XmlException ex)
            {
                this.LastException = ex;
                return false;
            }
            catch (Exception ex)
            {
                this.LastException = ex;
                return false;
            }

            return true;
        }

        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_SCREENING_PLIC_PNEUMOLOGICKE_ZALOZIT;
        public override IServiceDataContractResolver ContractResolver { get; } = new SZZ_ServiceDataContractResolver();
        /// <summary>
        /// This service writes its request with ELP_JsonWriter, not SZZ_JsonWriter.
        /// </summary>
        protected override IRequestSerializer<DTO_SZZ_ScreeningPlicPneumologicke_Zalozit> RequestSerializer { get; set; } = new ELP_JsonWriter<DTO_SZZ_ScreeningPlicPneumologicke_Zalozit>();
        protected override IContentTransformer ContentTransformer { get; set; } = new JsonContentTransformer();
        public override DTO_SZZ_ScreeningPlicPneumologicke_Zalozit ZadostData { get; set; } = new DTO_SZZ_ScreeningPlicPneumologicke_Zalozit();
        
    }
}
