/*
 * Prepares the SZZ_SCREENING_PRSU_MAMOGRAFIE_ZALOZIT request. FromXml turns incoming XML into a
 * DTO_SZZ_ScreeningPrsuMamografie_Zalozit held in ZadostData, and the overridden properties supply
 * the ServiceData base with its resolver, its ELP_JsonWriter serializer and its JSON content
 * transformer. Failures come back through the bool result and LastException rather than as
 * exceptions.
 */
using valvivex.bradelix.Common;
using valvivex.bradelix.Interfaces;
using valvivex.bradelix.ServerClient;

using System.Runtime.InteropServices;
using System.Xml;

namespace valvivex.bradelix.SZZ
{
    [ComVisible(false)]
    internal class Service_SZZ_ScreeningPrsuMamografie_Zalozit : ServiceData<DTO_SZZ_ScreeningPrsuMamografie_Zalozit>, IServiceExecutor
    {
        /// <summary>
        /// Links this class to its service enum value.
        /// </summary>
        protected override Modules.ServicesEnum AssignedService { get; set; } = Modules.ServicesEnum.SZZ_SCREENING_PRSU_MAMOGRAFIE_ZALOZIT;

        // Contract resolver for this service type.
        public override IServiceDataContractResolver ContractResolver { get; } = new SZZ_ServiceDataContractResolver();

        // Serialize the request data to JSON string.
        protected override IRequestSerializer<DTO_SZZ_ScreeningPrsuMamografie_Zalozit> RequestSerializer { get; set; } = new ELP_JsonWriter<DTO_SZZ_ScreeningPrsuMamografie_Zalozit>();

        // Create the request content
        protected override IContentTransformer ContentTransformer { get; set; } = new JsonContentTransformer();

        /// <summary>
        /// Starts as an empty DTO, so until FromXml succeeds the request carries default values.
        /// </summary>
        public override DTO_SZZ_ScreeningPrsuMamografie_Zalozit ZadostData { get; set; } = new DTO_SZZ_ScreeningPrsuMamografie_Zalozit();

        /// <summary>
        /// Returns true only when deserialization completes. On failure ZadostData keeps its
        /// previous object, because the assignment never runs.
        /// </summary>
        public override bool FromXml(string xml)
        {
            try
            {
                ZadostData = this.DeserializeXml<DTO_SZZ_ScreeningPrsuMamografie_Zalozit>(xml);
            }
            catch (XmlException ex)
            {
                // The exception is stored in LastException for the caller to inspect, and false is
                // returned instead of rethrowing.
                LastException = ex;
                return false;
            }
            catch (System.Exception ex)
            {
                // Any other failure gets the same treatment, so callers see one outcome for every
                // error.
                LastException = ex;
                return false;
            }
            return true;
        }
    }
}
