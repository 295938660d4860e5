/*
 * Describes the request for an SZZ service whose body is a DTO_SZZ_ScreeningDhcHpv_Zmenit. The
 * ServiceData base gets the service's enum entry, contract resolver, ELP JSON writer and JSON
 * content transformer from these overrides. FromXml parses XML into ZadostData and reports the
 * outcome as a bool.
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
    internal class Service_SZZ_ScreeningDhcHpv_Zmenit
        : ServiceData<DTO_SZZ_ScreeningDhcHpv_Zmenit>, IServiceExecutor, IServiceContract
    {
        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_SCREENING_DHC_HPV_ZMENIT;
        public override IServiceDataContractResolver ContractResolver { get; }
            = new SZZ_ServiceDataContractResolver();
        protected override IRequestSerializer<DTO_SZZ_ScreeningDhcHpv_Zmenit> RequestSerializer { get; set; }
            = new ELP_JsonWriter<DTO_SZZ_ScreeningDhcHpv_Zmenit>();
        protected override IContentTransformer ContentTransformer { get; set; }
            = new JsonContentTransformer();

        /// <summary>
        /// Holds an empty DTO from construction until FromXml or a caller assigns a parsed one.
        /// </summary>
        public override DTO_SZZ_ScreeningDhcHpv_Zmenit ZadostData { get; set; }
            = new DTO_SZZ_ScreeningDhcHpv_Zmenit();

        public override bool FromXml(string xml)
        {
            try
            {
                // A throw here skips the assignment, so a failed call leaves the earlier
                // ZadostData untouched and puts the exception in LastException.
                ZadostData = this.DeserializeXml<DTO_SZZ_ScreeningDhcHpv_Zmenit>(xml);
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
