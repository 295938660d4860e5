/*
 * Links the EZCA2_SPRAVA_REVOKOVAT enum value to DTO_EZCA2_SPRAVA_REVOKOVAT and hands the
 * ServiceData base its EZCA2_SPRAVA contract resolver, ELP_JsonWriter and JsonContentTransformer.
 * ZadostData begins as an empty request, and FromXml overwrites it only when reading the XML does
 * not throw.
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
    internal class Service_EZCA2_SPRAVA_REVOKOVAT : ServiceData<DTO_EZCA2_SPRAVA_REVOKOVAT>, IServiceExecutor
    {
        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.EZCA2_SPRAVA_REVOKOVAT;
        public override IServiceDataContractResolver ContractResolver { get; } = new EZCA2_SPRAVA_DataContractResolver();
        protected override IRequestSerializer<DTO_EZCA2_SPRAVA_REVOKOVAT> RequestSerializer { get; set; } = new ELP_JsonWriter<DTO_EZCA2_SPRAVA_REVOKOVAT>();
        protected override IContentTransformer ContentTransformer { get; set; } = new JsonContentTransformer();

        public override DTO_EZCA2_SPRAVA_REVOKOVAT ZadostData { get; set; } = new DTO_EZCA2_SPRAVA_REVOKOVAT();

        public override bool FromXml(string xml)
        {
            try
            {
                // The assignment happens only if DeserializeXml returns, so a failed read leaves
                // the previous request in place and the failure itself is kept in LastException.
                ZadostData = DeserializeXml<DTO_EZCA2_SPRAVA_REVOKOVAT>(xml);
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
