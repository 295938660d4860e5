/*
 * Prepares the SZZ_SCREENING_PRSU_MAMOGRAFIE_ZNEPLATNIT request from XML. The request is parsed
 * into the shared DTO_SZZ_ScreeningPrsuMamografie_ZmenaStavu type held in ZadostData and
 * serialized with ELP_JsonWriter through the ServiceData base. Parse failures are returned as
 * false, with the cause in LastException.
 */
using valvivex.bradelix.Common;
using valvivex.bradelix.Interfaces;
using valvivex.bradelix.ServerClient;

using System.Runtime.InteropServices;
using System.Xml;

namespace valvivex.bradelix.SZZ
{
    [ComVisible(false)]
    internal class Service_SZZ_ScreeningPrsuMamografie_Zneplatnit : ServiceData<DTO_SZZ_ScreeningPrsuMamografie_ZmenaStavu>, IServiceExecutor
    {
        /// <summary>
        /// Zneplatnit and Zpochybnit use the same DTO, so this value is the only thing that
        /// separates this operation from the other.
        /// </summary>
        protected override Modules.ServicesEnum AssignedService { get; set; } = Modules.ServicesEnum.SZZ_SCREENING_PRSU_MAMOGRAFIE_ZNEPLATNIT;

        // Contract resolver for this service type.
        public override IServiceDataContractResolver ContractResolver { get; } = new SZZ_ServiceDataContractResolver();

        // Serialize the request data to JSON string.
        protected override IRequestSerializer<DTO_SZZ_ScreeningPrsuMamografie_ZmenaStavu> RequestSerializer { get; set; } = new ELP_JsonWriter<DTO_SZZ_ScreeningPrsuMamografie_ZmenaStavu>();

        // Create the request content
        protected override IContentTransformer ContentTransformer { get; set; } = new JsonContentTransformer();

        /// <summary>
        /// Starts empty, so it sends default values if FromXml was never called successfully.
        /// </summary>
        public override DTO_SZZ_ScreeningPrsuMamografie_ZmenaStavu ZadostData { get; set; } = new DTO_SZZ_ScreeningPrsuMamografie_ZmenaStavu();

        /// <summary>
        /// True only after a complete parse. On any exception ZadostData keeps its prior object.
        /// </summary>
        public override bool FromXml(string xml)
        {
            try
            {
                ZadostData = this.DeserializeXml<DTO_SZZ_ScreeningPrsuMamografie_ZmenaStavu>(xml);
            }
            catch (XmlException ex)
            {
                // The XML error goes into LastException and the method returns false instead of
                // throwing.
                LastException = ex;
                return false;
            }
            catch (System.Exception ex)
            {
                // Any other exception is handled identically.
                LastException = ex;
                return false;
            }
            return true;
        }
    }
}
