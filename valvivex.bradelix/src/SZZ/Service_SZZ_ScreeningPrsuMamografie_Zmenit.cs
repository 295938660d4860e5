/*
 * Builds the SZZ_SCREENING_PRSU_MAMOGRAFIE_ZMENIT request. FromXml fills ZadostData with a
 * DTO_SZZ_ScreeningPrsuMamografie_Zmenit parsed from XML, and the overridden properties give the
 * ServiceData base its resolver, its ELP_JsonWriter serializer and its JSON transformer. Errors
 * are reported through the return value and LastException.
 */
using valvivex.bradelix.Common;
using valvivex.bradelix.Interfaces;
using valvivex.bradelix.ServerClient;

using System.Runtime.InteropServices;
using System.Xml;

namespace valvivex.bradelix.SZZ
{
    [ComVisible(false)]
    internal class Service_SZZ_ScreeningPrsuMamografie_Zmenit : ServiceData<DTO_SZZ_ScreeningPrsuMamografie_Zmenit>, IServiceExecutor
    {
        /// <summary>
        /// This enum value is what identifies the change operation for this DTO type.
        /// </summary>
        protected override Modules.ServicesEnum AssignedService { get; set; } = Modules.ServicesEnum.SZZ_SCREENING_PRSU_MAMOGRAFIE_ZMENIT;

        // Contract resolver for this service type.
        public override IServiceDataContractResolver ContractResolver { get; } = new SZZ_ServiceDataContractResolver();

        // Serialize the request data to JSON string.
        protected override IRequestSerializer<DTO_SZZ_ScreeningPrsuMamografie_Zmenit> RequestSerializer { get; set; } = new ELP_JsonWriter<DTO_SZZ_ScreeningPrsuMamografie_Zmenit>();

        // Create the request content
        protected override IContentTransformer ContentTransformer { get; set; } = new JsonContentTransformer();

        /// <summary>
        /// Holds a fresh empty DTO until FromXml replaces it with parsed data.
        /// </summary>
        public override DTO_SZZ_ScreeningPrsuMamografie_Zmenit ZadostData { get; set; } = new DTO_SZZ_ScreeningPrsuMamografie_Zmenit();

        /// <summary>
        /// Succeeds only if DeserializeXml returns. A failed parse leaves the earlier ZadostData in
        /// place.
        /// </summary>
        public override bool FromXml(string xml)
        {
            try
            {
                ZadostData = this.DeserializeXml<DTO_SZZ_ScreeningPrsuMamografie_Zmenit>(xml);
            }
            catch (XmlException ex)
            {
                // XML errors are stored rather than thrown, and false signals the failure.
                LastException = ex;
                return false;
            }
            catch (System.Exception ex)
            {
                // Every other exception is recorded the same way.
                LastException = ex;
                return false;
            }
            return true;
        }
    }
}
