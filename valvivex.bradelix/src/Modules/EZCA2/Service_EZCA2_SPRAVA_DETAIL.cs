/*
 * Binds the EZCA2_SPRAVA_DETAIL service to its request type. The ServiceData base is given the
 * assigned enum value, the EZCA2_SPRAVA contract resolver, an ELP_JsonWriter for the request and a
 * JsonContentTransformer, while ZadostData holds the request itself.
 */
using valvivex.bradelix.Common;
using valvivex.bradelix.Interfaces;
using valvivex.bradelix.Modules.EZCA2.Data.SpravaCertifikatu;
using valvivex.bradelix.ServerClient;
using Newtonsoft.Json;
using System;
using System.Xml;

namespace valvivex.bradelix.Modules.EZCA2
{
    [System.Runtime.InteropServices.ComVisible(false)]
    internal class Service_EZCA2_SPRAVA_DETAIL : ServiceData<DTO_EZCA2_SPRAVA_DETAIL>, IServiceExecutor
    {
        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.EZCA2_SPRAVA_DETAIL;
        public override IServiceDataContractResolver ContractResolver { get; } = new EZCA2_SPRAVA_DataContractResolver();
        protected override IRequestSerializer<DTO_EZCA2_SPRAVA_DETAIL> RequestSerializer { get; set; } = new ELP_JsonWriter<DTO_EZCA2_SPRAVA_DETAIL>();
        protected override IContentTransformer ContentTransformer { get; set; } = new JsonContentTransformer();

        public override DTO_EZCA2_SPRAVA_DETAIL ZadostData { get; set; } = new DTO_EZCA2_SPRAVA_DETAIL();

        public override bool FromXml(string xml)
        {
            try
            {
                // On success the deserialized object replaces ZadostData outright. On any throw,
                // XmlException or not, the exception lands in LastException, false is returned and
                // the old ZadostData stays.
                ZadostData = DeserializeXml<DTO_EZCA2_SPRAVA_DETAIL>(xml);
            }
            catch (XmlException e)
            {
                LastException = e;
                return false;
            }
            catch (Exception e)
            {
                LastException = e;
                return false;
            }
            return true;
        }
    }
}
