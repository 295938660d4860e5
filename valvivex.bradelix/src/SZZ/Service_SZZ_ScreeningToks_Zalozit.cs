/*
 * Prepares the SZZ_SCREENING_TOKS_ZALOZIT request. FromXml parses XML into a
 * DTO_SZZ_ScreeningToks_Zalozit stored in ZadostData, and the overridden properties give the
 * ServiceData base an ELP_JsonWriter serializer and a JSON content transformer. Failures return
 * false, with the cause kept in LastException.
 */
using valvivex.bradelix.Common;
using valvivex.bradelix.Interfaces;
using valvivex.bradelix.ServerClient;

using System.Runtime.InteropServices;
using System.Xml;

namespace valvivex.bradelix.SZZ
{
    [ComVisible(false)]
    internal class Service_SZZ_ScreeningToks_Zalozit : ServiceData<DTO_SZZ_ScreeningToks_Zalozit>, IServiceExecutor
    {
        /// <summary>
        /// Ties this class to the create operation's service value.
        /// </summary>
        protected override Modules.ServicesEnum AssignedService { get; set; } = Modules.ServicesEnum.SZZ_SCREENING_TOKS_ZALOZIT;

        // Contract resolver for this service type.
        public override IServiceDataContractResolver ContractResolver { get; } = new SZZ_ServiceDataContractResolver();

        // Serialize the request data to JSON string.
        protected override IRequestSerializer<DTO_SZZ_ScreeningToks_Zalozit> RequestSerializer { get; set; } = new ELP_JsonWriter<DTO_SZZ_ScreeningToks_Zalozit>();

        // Create the request content
        protected override IContentTransformer ContentTransformer { get; set; } = new JsonContentTransformer();

        /// <summary>
        /// A new empty DTO serves until FromXml succeeds.
        /// </summary>
        public override DTO_SZZ_ScreeningToks_Zalozit ZadostData { get; set; } = new DTO_SZZ_ScreeningToks_Zalozit();

        /// <summary>
        /// Returns true only on a full parse. On failure the assignment is skipped and ZadostData
        /// stays as it was.
        /// </summary>
        public override bool FromXml(string xml)
        {
            try
            {
                ZadostData = this.DeserializeXml<DTO_SZZ_ScreeningToks_Zalozit>(xml);
            }
            catch (XmlException ex)
            {
                // The XML error is kept for the caller and false is returned.
                LastException = ex;
                return false;
            }
            catch (System.Exception ex)
            {
                // Every other exception is treated the same way.
                LastException = ex;
                return false;
            }
            return true;
        }
    }
}
