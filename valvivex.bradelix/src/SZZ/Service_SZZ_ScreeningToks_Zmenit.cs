/*
 * Builds the SZZ_SCREENING_TOKS_ZMENIT request. XML is parsed into a DTO_SZZ_ScreeningToks_Zmenit
 * held in ZadostData, then serialized by the ServiceData base with ELP_JsonWriter and the JSON
 * transformer. Parse errors are reported as false, with LastException set.
 */
using valvivex.bradelix.Common;
using valvivex.bradelix.Interfaces;
using valvivex.bradelix.ServerClient;

using System.Runtime.InteropServices;
using System.Xml;

namespace valvivex.bradelix.SZZ
{
    [ComVisible(false)]
    internal class Service_SZZ_ScreeningToks_Zmenit : ServiceData<DTO_SZZ_ScreeningToks_Zmenit>, IServiceExecutor
    {
        /// <summary>
        /// Identifies the change operation for this DTO.
        /// </summary>
        protected override Modules.ServicesEnum AssignedService { get; set; } = Modules.ServicesEnum.SZZ_SCREENING_TOKS_ZMENIT;

        // Contract resolver for this service type.
        public override IServiceDataContractResolver ContractResolver { get; } = new SZZ_ServiceDataContractResolver();

        // Serialize the request data to JSON string.
        protected override IRequestSerializer<DTO_SZZ_ScreeningToks_Zmenit> RequestSerializer { get; set; } = new ELP_JsonWriter<DTO_SZZ_ScreeningToks_Zmenit>();

        // Create the request content
        protected override IContentTransformer ContentTransformer { get; set; } = new JsonContentTransformer();

        /// <summary>
        /// Carries default values until FromXml assigns parsed data.
        /// </summary>
        public override DTO_SZZ_ScreeningToks_Zmenit ZadostData { get; set; } = new DTO_SZZ_ScreeningToks_Zmenit();

        /// <summary>
        /// Succeeds only if deserialization returns. Otherwise ZadostData keeps its earlier value.
        /// </summary>
        public override bool FromXml(string xml)
        {
            try
            {
                ZadostData = this.DeserializeXml<DTO_SZZ_ScreeningToks_Zmenit>(xml);
            }
            catch (XmlException ex)
            {
                // Malformed XML is recorded and false is returned instead of throwing.
                LastException = ex;
                return false;
            }
            catch (System.Exception ex)
            {
                // Any other error ends the same way.
                LastException = ex;
                return false;
            }
            return true;
        }
    }
}
