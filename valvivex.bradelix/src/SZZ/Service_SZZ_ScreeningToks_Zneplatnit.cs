/*
 * Prepares the SZZ_SCREENING_TOKS_ZNEPLATNIT request. XML is parsed into the shared
 * DTO_SZZ_ScreeningToks_ZmenaStavu held in ZadostData and serialized through the ServiceData base
 * with ELP_JsonWriter. Failures come back as false, with the exception in LastException.
 */
using valvivex.bradelix.Common;
using valvivex.bradelix.Interfaces;
using valvivex.bradelix.ServerClient;

using System.Runtime.InteropServices;
using System.Xml;

namespace valvivex.bradelix.SZZ
{
    [ComVisible(false)]
    internal class Service_SZZ_ScreeningToks_Zneplatnit : ServiceData<DTO_SZZ_ScreeningToks_ZmenaStavu>, IServiceExecutor
    {
        /// <summary>
        /// This DTO type is shared with Obnovit and Zpochybnit, so this value is what makes this
        /// class the invalidation request.
        /// </summary>
        protected override Modules.ServicesEnum AssignedService { get; set; } = Modules.ServicesEnum.SZZ_SCREENING_TOKS_ZNEPLATNIT;

        // Contract resolver for this service type.
        public override IServiceDataContractResolver ContractResolver { get; } = new SZZ_ServiceDataContractResolver();

        // Serialize the request data to JSON string.
        protected override IRequestSerializer<DTO_SZZ_ScreeningToks_ZmenaStavu> RequestSerializer { get; set; } = new ELP_JsonWriter<DTO_SZZ_ScreeningToks_ZmenaStavu>();

        // Create the request content
        protected override IContentTransformer ContentTransformer { get; set; } = new JsonContentTransformer();

        /// <summary>
        /// Empty DTO until FromXml succeeds.
        /// </summary>
        public override DTO_SZZ_ScreeningToks_ZmenaStavu ZadostData { get; set; } = new DTO_SZZ_ScreeningToks_ZmenaStavu();

        /// <summary>
        /// True only after a complete parse. A failure leaves ZadostData unchanged.
        /// </summary>
        public override bool FromXml(string xml)
        {
            try
            {
                ZadostData = this.DeserializeXml<DTO_SZZ_ScreeningToks_ZmenaStavu>(xml);
            }
            catch (XmlException ex)
            {
                // The XML exception is stored for the caller, and the method returns false.
                LastException = ex;
                return false;
            }
            catch (System.Exception ex)
            {
                // Other exceptions are handled identically.
                LastException = ex;
                return false;
            }
            return true;
        }
    }
}
