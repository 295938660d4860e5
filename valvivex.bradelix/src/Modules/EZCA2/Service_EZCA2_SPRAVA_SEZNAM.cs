/*
 * Pairs EZCA2_SPRAVA_SEZNAM with DTO_EZCA2_SPRAVA_SEZNAM, the request whose fields are all
 * JsonIgnore and carry QueryProperty keys. The ServiceData base gets the EZCA2_SPRAVA contract
 * resolver, an ELP_JsonWriter and a JsonContentTransformer, and ZadostData starts empty.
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
    internal class Service_EZCA2_SPRAVA_SEZNAM : ServiceData<DTO_EZCA2_SPRAVA_SEZNAM>, IServiceExecutor
    {
        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.EZCA2_SPRAVA_SEZNAM;
        public override IServiceDataContractResolver ContractResolver { get; } = new EZCA2_SPRAVA_DataContractResolver();
        protected override IRequestSerializer<DTO_EZCA2_SPRAVA_SEZNAM> RequestSerializer { get; set; } = new ELP_JsonWriter<DTO_EZCA2_SPRAVA_SEZNAM>();
        protected override IContentTransformer ContentTransformer { get; set; } = new JsonContentTransformer();

        public override DTO_EZCA2_SPRAVA_SEZNAM ZadostData { get; set; } = new DTO_EZCA2_SPRAVA_SEZNAM();

        public override bool FromXml(string xml)
        {
            try
            {
                // Success replaces ZadostData with the parsed request. Both catch blocks store the
                // exception in LastException and return false, leaving ZadostData unchanged.
                ZadostData = DeserializeXml<DTO_EZCA2_SPRAVA_SEZNAM>(xml);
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
