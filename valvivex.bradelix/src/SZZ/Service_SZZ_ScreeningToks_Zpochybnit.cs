/*
 * Builds the SZZ_SCREENING_TOKS_ZPOCHYBNIT request. FromXml parses XML into a
 * DTO_SZZ_ScreeningToks_ZmenaStavu kept in ZadostData, which the ServiceData base serializes with
 * ELP_JsonWriter and the JSON transformer. Errors are returned as false, with LastException
 * holding the cause.
 */
using valvivex.bradelix.Common;
using valvivex.bradelix.Interfaces;
using valvivex.bradelix.ServerClient;

using System.Runtime.InteropServices;
using System.Xml;

namespace valvivex.bradelix.SZZ
{
    [ComVisible(false)]
    internal class Service_SZZ_ScreeningToks_Zpochybnit : ServiceData<DTO_SZZ_ScreeningToks_ZmenaStavu>, IServiceExecutor
    {
        /// <summary>
        /// This value distinguishes this class from the Obnovit and Zneplatnit services, which use
        /// the same DTO type.
        /// </summary>
        protected override Modules.ServicesEnum AssignedService { get; set; } = Modules.ServicesEnum.SZZ_SCREENING_TOKS_ZPOCHYBNIT;

        // Contract resolver for this service type.
        public override IServiceDataContractResolver ContractResolver { get; } = new SZZ_ServiceDataContractResolver();

        // Serialize the request data to JSON string.
        protected override IRequestSerializer<DTO_SZZ_ScreeningToks_ZmenaStavu> RequestSerializer { get; set; } = new ELP_JsonWriter<DTO_SZZ_ScreeningToks_ZmenaStavu>();

        // Create the request content
        protected override IContentTransformer ContentTransformer { get; set; } = new JsonContentTransformer();

        /// <summary>
        /// Starts empty, and FromXml replaces it on success.
        /// </summary>
        public override DTO_SZZ_ScreeningToks_ZmenaStavu ZadostData { get; set; } = new DTO_SZZ_ScreeningToks_ZmenaStavu();

        /// <summary>
        /// Returns true only when parsing completes. Otherwise the previous ZadostData remains.
        /// </summary>
        public override bool FromXml(string xml)
        {
            try
            {
                ZadostData = this.DeserializeXml<DTO_SZZ_ScreeningToks_ZmenaStavu>(xml);
            }
            catch (XmlException ex)
            {
                // The XML error is recorded in LastException rather than thrown.
                LastException = ex;
                return false;
            }
            catch (System.Exception ex)
            {
                // Any other exception yields the same false result.
                LastException = ex;
                return false;
            }
            return true;
        }
    }
}
