/*
 * Describes the request for an SZZ service that reuses the shared
 * DTO_SZZ_ScreeningDhcHpv_ZmenaStavu body. It binds the service to its ServicesEnum entry and
 * hands the contract resolver, ELP JSON writer and JSON content transformer to the ServiceData
 * base. FromXml parses incoming XML into ZadostData.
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
    internal class Service_SZZ_ScreeningDhcHpv_Zneplatnit
        : ServiceData<DTO_SZZ_ScreeningDhcHpv_ZmenaStavu>, IServiceExecutor, IServiceContract
    {
        /// <summary>
        /// Obnovit and Zpochybnit use the same DTO type, so this enum value alone decides which
        /// service the request goes to.
        /// </summary>
        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_SCREENING_DHC_HPV_ZNEPLATNIT;
        public override IServiceDataContractResolver ContractResolver { get; }
            = new SZZ_ServiceDataContractResolver();
        protected override IRequestSerializer<DTO_SZZ_ScreeningDhcHpv_ZmenaStavu> RequestSerializer { get; set; }
            = new ELP_JsonWriter<DTO_SZZ_ScreeningDhcHpv_ZmenaStavu>();
        protected override IContentTransformer ContentTransformer { get; set; }
            = new JsonContentTransformer();

        /// <summary>
        /// Starts as an empty DTO so the property is never null before parsing.
        /// </summary>
        public override DTO_SZZ_ScreeningDhcHpv_ZmenaStavu ZadostData { get; set; }
            = new DTO_SZZ_ScreeningDhcHpv_ZmenaStavu();

        public override bool FromXml(string xml)
        {
            try
            {
                // Any exception, XML or otherwise, ends in LastException with a false result, and
                // ZadostData is left as it was.
                ZadostData = this.DeserializeXml<DTO_SZZ_ScreeningDhcHpv_ZmenaStavu>(xml);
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
