/*
 * Describes the request for an SZZ service carrying a DTO_SZZ_ScreeningPlicLdct_Zmenit body. The
 * ServiceData base gets its ServicesEnum entry, contract resolver, ELP JSON writer and JSON
 * content transformer from here. FromXml converts XML into ZadostData and returns false when that
 * throws.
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
    internal class Service_SZZ_ScreeningPlicLdct_Zmenit
        : ServiceData<DTO_SZZ_ScreeningPlicLdct_Zmenit>, IServiceExecutor, IServiceContract
    {
        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_SCREENING_PLIC_LDCT_ZMENIT;
        public override IServiceDataContractResolver ContractResolver { get; }
            = new SZZ_ServiceDataContractResolver();
        protected override IRequestSerializer<DTO_SZZ_ScreeningPlicLdct_Zmenit> RequestSerializer { get; set; }
            = new ELP_JsonWriter<DTO_SZZ_ScreeningPlicLdct_Zmenit>();
        protected override IContentTransformer ContentTransformer { get; set; }
            = new JsonContentTransformer();

        /// <summary>
        /// Begins as an empty DTO so callers never see null before FromXml.
        /// </summary>
        public override DTO_SZZ_ScreeningPlicLdct_Zmenit ZadostData { get; set; }
            = new DTO_SZZ_ScreeningPlicLdct_Zmenit();

        public override bool FromXml(string xml)
        {
            try
            {
                // When DeserializeXml throws, the assignment is skipped and ZadostData keeps its
                // earlier value, while LastException receives the exception.
                ZadostData = this.DeserializeXml<DTO_SZZ_ScreeningPlicLdct_Zmenit>(xml);
            }
            catch (XmlException xex)
            {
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
