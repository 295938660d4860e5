/*
 * Describes the request for an SZZ service that sends a DTO_SZZ_ScreeningPlicLdct_ZmenaStavu body.
 * The ServiceData base takes its ServicesEnum entry, contract resolver, ELP JSON writer and JSON
 * content transformer from these overrides. FromXml fills ZadostData from XML and turns any
 * exception into a false result.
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
    internal class Service_SZZ_ScreeningPlicLdct_Obnovit
        : ServiceData<DTO_SZZ_ScreeningPlicLdct_ZmenaStavu>, IServiceExecutor, IServiceContract
    {
        /// <summary>
        /// Zneplatnit and Zpochybnit carry the same DTO type, so this enum value is what
        /// distinguishes this service.
        /// </summary>
        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_SCREENING_PLIC_LDCT_OBNOVIT;
        public override IServiceDataContractResolver ContractResolver { get; }
            = new SZZ_ServiceDataContractResolver();
        protected override IRequestSerializer<DTO_SZZ_ScreeningPlicLdct_ZmenaStavu> RequestSerializer { get; set; }
            = new ELP_JsonWriter<DTO_SZZ_ScreeningPlicLdct_ZmenaStavu>();
        protected override IContentTransformer ContentTransformer { get; set; }
            = new JsonContentTransformer();

        /// <summary>
        /// An empty DTO from construction keeps ZadostData non-null before FromXml runs.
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
                // The exception is stored, not thrown, so ZadostData keeps whatever it held before
                // the call.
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
