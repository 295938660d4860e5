/*
 * Connects EZCA2_SPRAVA_VYSTAVIT to DTO_EZCA2_SPRAVA_VYSTAVIT, the request whose properties are
 * written to JSON with camel-case names. It gives the ServiceData base an EZCA2_SPRAVA contract
 * resolver, an ELP_JsonWriter and a JsonContentTransformer.
 */
using valvivex.bradelix.Common;
using valvivex.bradelix.Interfaces;
using valvivex.bradelix.ServerClient;
using Newtonsoft.Json;
using System;
using System.Xml;

namespace valvivex.bradelix.Modules.EZCA2
{
    [System.Runtime.InteropServices.ComVisible(false)]
    internal class Service_EZCA2_SPRAVA_VYSTAVIT : ServiceData<DTO_EZCA2_SPRAVA_VYSTAVIT>, IServiceExecutor
    {
        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.EZCA2_SPRAVA_VYSTAVIT;
        public override IServiceDataContractResolver ContractResolver { get; } = new EZCA2_SPRAVA_DataContractResolver();
        protected override IRequestSerializer<DTO_EZCA2_SPRAVA_VYSTAVIT> RequestSerializer { get; set; } = new ELP_JsonWriter<DTO_EZCA2_SPRAVA_VYSTAVIT>();
        protected override IContentTransformer ContentTransformer { get; set; } = new JsonContentTransformer();

        public override DTO_EZCA2_SPRAVA_VYSTAVIT ZadostData { get; set; } = new DTO_EZCA2_SPRAVA_VYSTAVIT();

        public override bool FromXml(string xml)
        {
            try
            {
                // If DeserializeXml throws, this assignment is skipped, the exception is stored in
                // LastException and the method returns false. Otherwise the new request replaces
                // ZadostData and true is returned.
                ZadostData = DeserializeXml<DTO_EZCA2_SPRAVA_VYSTAVIT>(xml);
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
