/*
 * Describes the request for an SZZ service whose body is a DTO_SZZ_ScreeningPlicLdct_Zalozit. It
 * binds the service to its ServicesEnum entry and supplies the contract resolver, ELP JSON writer
 * and JSON content transformer that the ServiceData base works with. FromXml parses XML into
 * ZadostData.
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
    internal class Service_SZZ_ScreeningPlicLdct_Zalozit
        : ServiceData<DTO_SZZ_ScreeningPlicLdct_Zalozit>, IServiceExecutor, IServiceContract
    {
        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_SCREENING_PLIC_LDCT_ZALOZIT;
        public override IServiceDataContractResolver ContractResolver { get; }
            = new SZZ_ServiceDataContractResolver();
        protected override IRequestSerializer<DTO_SZZ_ScreeningPlicLdct_Zalozit> RequestSerializer { get; set; }
            = new ELP_JsonWriter<DTO_SZZ_ScreeningPlicLdct_Zalozit>();
        protected override IContentTransformer ContentTransformer { get; set; }
            = new JsonContentTransformer();

        /// <summary>
        /// Holds an empty DTO from construction until parsed data replaces it.
        /// </summary>
        public override DTO_SZZ_ScreeningPlicLdct_Zalozit ZadostData { get; set; }
            = new DTO_SZZ_ScreeningPlicLdct_Zalozit();

        public override bool FromXml(string xml)
        {
            try
            {
                ZadostData = this.DeserializeXml<DTO_SZZ_ScreeningPlicLdct_Zalozit>(xml);
            }
            catch (XmlException xex)
            {
                // Every failure, XML or not, lands in LastException with a false result instead of
                // propagating to the caller.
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
