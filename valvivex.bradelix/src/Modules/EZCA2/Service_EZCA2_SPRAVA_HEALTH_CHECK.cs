/*
 * Wires the EZCA2_HEALTH_CHECK enum value to a ServiceData over DTO_EZCA2_SPRAVA_HEALTH_CHECK,
 * using the same resolver, JSON writer and transformer as the other EZCA2_SPRAVA services.
 */
using valvivex.bradelix.Common;
using valvivex.bradelix.Helpers;
using valvivex.bradelix.Interfaces;
using valvivex.bradelix.ServerClient;
using Newtonsoft.Json;
using valvivex.bradelix.Modules.EZCA2.Data.SpravaCertifikatu;

namespace valvivex.bradelix.Modules.EZCA2
{
    [System.Runtime.InteropServices.ComVisible(false)]
    internal class Service_EZCA2_SPRAVA_HEALTH_CHECK : ServiceData<DTO_EZCA2_SPRAVA_HEALTH_CHECK>, IServiceExecutor
    {
        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.EZCA2_HEALTH_CHECK;
        public override IServiceDataContractResolver ContractResolver { get; } = new EZCA2_SPRAVA_DataContractResolver();
        protected override IRequestSerializer<DTO_EZCA2_SPRAVA_HEALTH_CHECK> RequestSerializer { get; set; } = new ELP_JsonWriter<DTO_EZCA2_SPRAVA_HEALTH_CHECK>();
        protected override IContentTransformer ContentTransformer { get; set; } = new JsonContentTransformer();

        public override DTO_EZCA2_SPRAVA_HEALTH_CHECK ZadostData { get; set; } = new DTO_EZCA2_SPRAVA_HEALTH_CHECK();
        public override bool FromXml(string xml)
        {
            // The xml argument is never read, so the call always succeeds and LastException is not
            // touched. ZadostData keeps whatever instance it holds, which at first is the empty
            // one from its initializer.
            return true;
        }
    }
}
