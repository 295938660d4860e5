/*
 * Describes the request for an SZZ search service with a DTO_SZZ_ScreeningPlicLdct_Vyhledat body.
 * It provides the ServicesEnum entry, contract resolver, SZZ JSON writer and JSON content
 * transformer to the ServiceData base. FromXml reads XML into ZadostData and reports success as a
 * bool.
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
    internal class Service_SZZ_ScreeningPlicLdct_Vyhledat
        : ServiceData<DTO_SZZ_ScreeningPlicLdct_Vyhledat>, IServiceExecutor, IServiceContract
    {
        /// <summary>
        /// Passes the path string back unchanged, so the request path gets no extra query handling
        /// here.
        /// </summary>
        protected override string ModifyRequestQuery(string pathString)
        {
            return pathString;
        }

        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_SCREENING_PLIC_LDCT_VYHLEDAT;
        public override IServiceDataContractResolver ContractResolver { get; }
            = new SZZ_ServiceDataContractResolver();
        /// <summary>
        /// The search classes use SZZ_JsonWriter, while the Zalozit, Zmenit and state-change
        /// classes nearby use ELP_JsonWriter.
        /// </summary>
        protected override IRequestSerializer<DTO_SZZ_ScreeningPlicLdct_Vyhledat> RequestSerializer { get; set; }
            = new SZZ_JsonWriter<DTO_SZZ_ScreeningPlicLdct_Vyhledat>();
        protected override IContentTransformer ContentTransformer { get; set; }
            = new JsonContentTransformer();

        public override DTO_SZZ_ScreeningPlicLdct_Vyhledat ZadostData { get; set; }
            = new DTO_SZZ_ScreeningPlicLdct_Vyhledat();

        public override bool FromXml(string xml)
        {
            try
            {
                // Only a completed deserialization replaces ZadostData. Any exception leaves it as
                // it was, fills LastException and returns false.
                ZadostData = this.DeserializeXml<DTO_SZZ_ScreeningPlicLdct_Vyhledat>(xml);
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
