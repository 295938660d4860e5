/*
 * Describes the request for an SZZ service that shares the DTO_SZZ_ScreeningPlicLdct_ZmenaStavu
 * body with Obnovit and Zpochybnit. It supplies the ServicesEnum entry, contract resolver, ELP
 * JSON writer and JSON content transformer to the ServiceData base, and overrides ZadostInfo.
 * FromXml loads ZadostData from XML.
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
    internal class Service_SZZ_ScreeningPlicLdct_Zneplatnit
        : ServiceData<DTO_SZZ_ScreeningPlicLdct_ZmenaStavu>, IServiceExecutor, IServiceContract
    {
        /// <summary>
        /// The enum value, not the shared DTO type, is what identifies this service.
        /// </summary>
        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_SCREENING_PLIC_LDCT_ZNEPLATNIT;
        public override IServiceDataContractResolver ContractResolver { get; }
            = new SZZ_ServiceDataContractResolver();
        protected override IRequestSerializer<DTO_SZZ_ScreeningPlicLdct_ZmenaStavu> RequestSerializer { get; set; }
            = new ELP_JsonWriter<DTO_SZZ_ScreeningPlicLdct_ZmenaStavu>();
        protected override IContentTransformer ContentTransformer { get; set; }
            = new JsonContentTransformer();

        /// <summary>
        /// Starts as an empty DTO, so ZadostData is non-null from construction.
        /// </summary>
        public override DTO_SZZ_ScreeningPlicLdct_ZmenaStavu ZadostData { get; set; }
            = new DTO_SZZ_ScreeningPlicLdct_ZmenaStavu();

        /// <summary>
        /// An auto-property with a protected setter and no initial value here, so only code in the
        /// class hierarchy can assign the request context.
        /// </summary>
        public override IRequestContext ZadostInfo { get; protected set; }

        public override bool FromXml(string xml)
        {
            try
            {
                ZadostData = this.DeserializeXml<DTO_SZZ_ScreeningPlicLdct_ZmenaStavu>(xml);
            }
            catch (XmlException xex)
            {
                // The exception is recorded rather than rethrown, and ZadostData stays as it was
                // before the call.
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
