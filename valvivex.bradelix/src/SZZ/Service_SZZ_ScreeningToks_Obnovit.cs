/*
 * Prepares the SZZ_SCREENING_TOKS_OBNOVIT request. FromXml parses XML into a
 * DTO_SZZ_ScreeningToks_ZmenaStavu held in ZadostData, which the ServiceData base serializes with
 * ELP_JsonWriter and the JSON transformer. Errors are returned as false, with the exception in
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
    internal class Service_SZZ_ScreeningToks_Obnovit : ServiceData<DTO_SZZ_ScreeningToks_ZmenaStavu>, IServiceExecutor
    {
        /// <summary>
        /// Obnovit, Zneplatnit and Zpochybnit for ScreeningToks share one DTO type, so this value
        /// selects the operation.
        /// </summary>
        protected override Modules.ServicesEnum AssignedService { get; set; } = Modules.ServicesEnum.SZZ_SCREENING_TOKS_OBNOVIT;

        // Contract resolver for this service type.
        public override IServiceDataContractResolver ContractResolver { get; } = new SZZ_ServiceDataContractResolver();

        // Serialize the request data to JSON string.
        protected override IRequestSerializer<DTO_SZZ_ScreeningToks_ZmenaStavu> RequestSerializer { get; set; } = new ELP_JsonWriter<DTO_SZZ_ScreeningToks_ZmenaStavu>();

        // Create the request content
        protected override IContentTransformer ContentTransformer { get; set; } = new JsonContentTransformer();

        /// <summary>
        /// Starts as an empty DTO until FromXml succeeds.
        /// </summary>
        public override DTO_SZZ_ScreeningToks_ZmenaStavu ZadostData { get; set; } = new DTO_SZZ_ScreeningToks_ZmenaStavu();

        /// <summary>
        /// True only if parsing completes. Otherwise ZadostData keeps its earlier object.
        /// </summary>
        public override bool FromXml(string xml)
        {
            try
            {
                ZadostData = this.DeserializeXml<DTO_SZZ_ScreeningToks_ZmenaStavu>(xml);
            }
            catch (XmlException ex)
            {
                // The XML error is recorded for the caller and false is returned.
                LastException = ex;
                return false;
            }
            catch (System.Exception ex)
            {
                // Any other exception is recorded the same way.
                LastException = ex;
                return false;
            }
            return true;
        }
    }
}
