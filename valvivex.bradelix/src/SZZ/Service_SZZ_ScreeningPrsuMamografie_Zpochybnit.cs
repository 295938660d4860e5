/*
 * Builds the SZZ_SCREENING_PRSU_MAMOGRAFIE_ZPOCHYBNIT request. XML is parsed into a
 * DTO_SZZ_ScreeningPrsuMamografie_ZmenaStavu stored in ZadostData, and the ServiceData base
 * serializes it with ELP_JsonWriter and the JSON content transformer. Failures are reported
 * through the bool result and LastException.
 */
using valvivex.bradelix.Common;
using valvivex.bradelix.Interfaces;
using valvivex.bradelix.ServerClient;

using System.Runtime.InteropServices;
using System.Xml;

namespace valvivex.bradelix.SZZ
{
    [ComVisible(false)]
    internal class Service_SZZ_ScreeningPrsuMamografie_Zpochybnit : ServiceData<DTO_SZZ_ScreeningPrsuMamografie_ZmenaStavu>, IServiceExecutor
    {
        /// <summary>
        /// This value alone distinguishes this class from the Zneplatnit service, which shares the
        /// same DTO type.
        /// </summary>
        protected override Modules.ServicesEnum AssignedService { get; set; } = Modules.ServicesEnum.SZZ_SCREENING_PRSU_MAMOGRAFIE_ZPOCHYBNIT;

        // Contract resolver for this service type.
        public override IServiceDataContractResolver ContractResolver { get; } = new SZZ_ServiceDataContractResolver();

        // Serialize the request data to JSON string.
        protected override IRequestSerializer<DTO_SZZ_ScreeningPrsuMamografie_ZmenaStavu> RequestSerializer { get; set; } = new ELP_JsonWriter<DTO_SZZ_ScreeningPrsuMamografie_ZmenaStavu>();

        // Create the request content
        protected override IContentTransformer ContentTransformer { get; set; } = new JsonContentTransformer();

        /// <summary>
        /// Empty until FromXml assigns the parsed request.
        /// </summary>
        public override DTO_SZZ_ScreeningPrsuMamografie_ZmenaStavu ZadostData { get; set; } = new DTO_SZZ_ScreeningPrsuMamografie_ZmenaStavu();

        /// <summary>
        /// A failed deserialization returns false and leaves the previous ZadostData unchanged.
        /// </summary>
        public override bool FromXml(string xml)
        {
            try
            {
                ZadostData = this.DeserializeXml<DTO_SZZ_ScreeningPrsuMamografie_ZmenaStavu>(xml);
            }
            catch (XmlException ex)
            {
                // Malformed XML is kept in LastException for the caller instead of being rethrown.
                LastException = ex;
                return false;
            }
            catch (System.Exception ex)
            {
                // Other errors follow the same path, so the caller sees a single false result.
                LastException = ex;
                return false;
            }
            return true;
        }
    }
}
