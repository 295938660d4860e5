/*
 * Describes the request for an SZZ service that takes a DTO_SZZ_ScreeningDhcHpv_Zalozit body. It
 * supplies the ServicesEnum entry, contract resolver, ELP JSON writer and JSON content transformer
 * to the ServiceData base. FromXml turns incoming XML into ZadostData and signals failure by
 * returning false instead of throwing.
 */
using valvivex.bradelix.Common;
using valvivex.bradelix.Interfaces;
using valvivex.bradelix.Modules;
using valvivex.bradelix.ServerClient;
using System;
using System.Linq.Expressions;
using System.Runtime.Serialization.Json;
using System.Xml;

namespace valvivex.bradelix.SZZ
{
    /// <summary>
	/// Specifics regarding the expected request message 
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
    internal class Service_SZZ_ScreeningDhcHpv_Zalozit
        : ServiceData<DTO_SZZ_ScreeningDhcHpv_Zalozit>, IServiceExecutor, IServiceContract
    {
        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_SCREENING_DHC_HPV_ZALOZIT;
        public override IServiceDataContractResolver ContractResolver { get; }
            = new SZZ_ServiceDataContractResolver();
        protected override IRequestSerializer<DTO_SZZ_ScreeningDhcHpv_Zalozit> RequestSerializer { get; set; }
            = new ELP_JsonWriter<DTO_SZZ_ScreeningDhcHpv_Zalozit>();
        protected override IContentTransformer ContentTransformer { get; set; }
            = new JsonContentTransformer();

        /// <summary>
        /// Initialised to an empty DTO, so readers see an instance even if FromXml is never called
        /// or fails.
        /// </summary>
        public override DTO_SZZ_ScreeningDhcHpv_Zalozit ZadostData { get; set; }
            = new DTO_SZZ_ScreeningDhcHpv_Zalozit();

        public override bool FromXml(string xml)
        {
            try
            {
                ZadostData = this.DeserializeXml<DTO_SZZ_ScreeningDhcHpv_Zalozit>(xml);
            }
            catch (XmlException xex)
            {
                // Both catch branches do the same thing: they record the exception in
                // LastException for the caller to inspect and report false.
                LastException = xex;
                return false;
            }
            catch (Exception ex)
            {
                LastException = ex;
                return false;
            }
            return true;
        }
    }
}
