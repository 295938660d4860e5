/*
 * Describes the request for one SZZ service. It names the ServicesEnum entry, the contract
 * resolver, the ELP JSON writer and the JSON content transformer that the ServiceData base works
 * with, and it holds the request body in ZadostData. FromXml fills ZadostData from XML and returns
 * false when parsing fails, keeping the exception in LastException.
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
    internal class Service_SZZ_ScreeningDhcHpv_Obnovit
        : ServiceData<DTO_SZZ_ScreeningDhcHpv_ZmenaStavu>, IServiceExecutor, IServiceContract
    {
        /// <summary>
        /// The enum value is what tells this class apart from the Zneplatnit and Zpochybnit
        /// classes, which carry the same ZmenaStavu DTO type.
        /// </summary>
        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_SCREENING_DHC_HPV_OBNOVIT;
        public override IServiceDataContractResolver ContractResolver { get; }
            = new SZZ_ServiceDataContractResolver();
        protected override IRequestSerializer<DTO_SZZ_ScreeningDhcHpv_ZmenaStavu> RequestSerializer { get; set; }
            = new ELP_JsonWriter<DTO_SZZ_ScreeningDhcHpv_ZmenaStavu>();
        protected override IContentTransformer ContentTransformer { get; set; }
            = new JsonContentTransformer();

        /// <summary>
        /// Starts as an empty DTO, so ZadostData is non-null from construction.
        /// </summary>
        public override DTO_SZZ_ScreeningDhcHpv_ZmenaStavu ZadostData { get; set; }
            = new DTO_SZZ_ScreeningDhcHpv_ZmenaStavu();

        public override bool FromXml(string xml)
        {
            try
            {
                ZadostData = this.DeserializeXml<DTO_SZZ_ScreeningDhcHpv_ZmenaStavu>(xml);
            }
            catch (XmlException xex)
            {
                // Malformed XML is handled like any other failure: the exception is stored rather
                // than rethrown, and ZadostData keeps its old value.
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
