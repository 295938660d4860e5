/*
 * Builds the SZZ_SCREENING_TOKS_VYHLEDAT request. Unlike its sibling services, it serializes with
 * SZZ_JsonWriter and overrides ModifyRequestQuery. FromXml fills ZadostData with a parsed
 * DTO_SZZ_ScreeningToks_Vyhledat, and failures are reported through the bool result and
 * LastException.
 */
using valvivex.bradelix.Common;
using valvivex.bradelix.Interfaces;
using valvivex.bradelix.ServerClient;

using System.Runtime.InteropServices;
using System.Xml;

namespace valvivex.bradelix.SZZ
{
    [ComVisible(false)]
    internal class Service_SZZ_ScreeningToks_Vyhledat : ServiceData<DTO_SZZ_ScreeningToks_Vyhledat>, IServiceExecutor
    {
        /// <summary>
        /// Links this class to the Vyhledat service value.
        /// </summary>
        protected override Modules.ServicesEnum AssignedService { get; set; } = Modules.ServicesEnum.SZZ_SCREENING_TOKS_VYHLEDAT;

        // Contract resolver for this service type.
        public override IServiceDataContractResolver ContractResolver { get; } = new SZZ_ServiceDataContractResolver();

        // Serialize the request data to JSON string.
        protected override IRequestSerializer<DTO_SZZ_ScreeningToks_Vyhledat> RequestSerializer { get; set; } = new SZZ_JsonWriter<DTO_SZZ_ScreeningToks_Vyhledat>();

        // Create the request content
        protected override IContentTransformer ContentTransformer { get; set; } = new JsonContentTransformer();

        /// <summary>
        /// Holds empty defaults until FromXml replaces them.
        /// </summary>
        public override DTO_SZZ_ScreeningToks_Vyhledat ZadostData { get; set; } = new DTO_SZZ_ScreeningToks_Vyhledat();
        /// <summary>
        /// Returns the path unchanged and does not call the base implementation, so no base
        /// adjustment of the query is applied for this service.
        /// </summary>
        protected override string ModifyRequestQuery(string pathString)
        {
            return pathString;
        }

        /// <summary>
        /// True only after DeserializeXml returns. A failure keeps the previous ZadostData.
        /// </summary>
        public override bool FromXml(string xml)
        {
            try
            {
                ZadostData = this.DeserializeXml<DTO_SZZ_ScreeningToks_Vyhledat>(xml);
            }
            catch (XmlException ex)
            {
                // XML errors are stored in LastException rather than thrown.
                LastException = ex;
                return false;
            }
            catch (System.Exception ex)
            {
                // Other exceptions produce the same false result.
                LastException = ex;
                return false;
            }
            return true;
        }
    }
}
