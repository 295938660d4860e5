/*
 * Describes the request for an SZZ service built on DTO_SZZ_ScreeningPlicLdct_ZmenaStavu. It hands
 * the ServicesEnum entry, contract resolver, ELP JSON writer and JSON content transformer to the
 * ServiceData base. FromXml parses incoming XML into ZadostData, catching every exception and
 * reporting the outcome as a bool.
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
    internal class Service_SZZ_ScreeningPlicLdct_Zpochybnit
        : ServiceData<DTO_SZZ_ScreeningPlicLdct_ZmenaStavu>, IServiceExecutor, IServiceContract
    {
        /// <summary>
        /// Obnovit and Zneplatnit share this DTO type, so this enum value alone marks the request
        /// as this service.
        /// </summary>
        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_SCREENING_PLIC_LDCT_ZPOCHYBNIT;
        public override IServiceDataContractResolver ContractResolver { get; }
            = new SZZ_ServiceDataContractResolver();
        protected override IRequestSerializer<DTO_SZZ_ScreeningPlicLdct_ZmenaStavu> RequestSerializer { get; set; }
            = new ELP_JsonWriter<DTO_SZZ_ScreeningPlicLdct_ZmenaStavu>();
        protected override IContentTransformer ContentTransformer { get; set; }
            = new JsonContentTransformer();

        /// <summary>
        /// An empty DTO is in place before any XML is parsed.
        /// </summary>
        public override DTO_SZZ_ScreeningPlicLdct_ZmenaStavu ZadostData { get; set; }
            = new DTO_SZZ_ScreeningPlicLdct_ZmenaStavu();

        public override bool FromXml(string xml)
        {
            try
            {
                ZadostData = this.DeserializeXml<DTO_SZZ_ScreeningPlicLdct_ZmenaStavu>(xml);
            }
            catch (XmlException xex)
            {
                // Both catch branches store the exception in LastException and return false, so
                // callers check the result rather than catch.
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
