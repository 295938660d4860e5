/*
 * Registers EZCA2_SPRAVA_SEZNAM_CHYB with its request type, which declares no members. The request
 * therefore carries no values, and FromXml mainly reports whether reading the XML throws. The
 * ServiceData base receives the usual EZCA2_SPRAVA resolver, JSON writer and JSON transformer.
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
    internal class Service_EZCA2_SPRAVA_SEZNAM_CHYB : ServiceData<DTO_EZCA2_SPRAVA_SEZNAM_CHYB>, IServiceExecutor
    {
        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.EZCA2_SPRAVA_SEZNAM_CHYB;
        public override IServiceDataContractResolver ContractResolver { get; } = new EZCA2_SPRAVA_DataContractResolver();
        protected override IRequestSerializer<DTO_EZCA2_SPRAVA_SEZNAM_CHYB> RequestSerializer { get; set; } = new ELP_JsonWriter<DTO_EZCA2_SPRAVA_SEZNAM_CHYB>();
        protected override IContentTransformer ContentTransformer { get; set; } = new JsonContentTransformer();

        public override DTO_EZCA2_SPRAVA_SEZNAM_CHYB ZadostData { get; set; } = new DTO_EZCA2_SPRAVA_SEZNAM_CHYB();

        public override bool FromXml(string xml)
        {
            try
            {
                // Any exception from DeserializeXml, XmlException or other, goes to LastException
                // and makes the call return false, and ZadostData is then left as it was.
                ZadostData = DeserializeXml<DTO_EZCA2_SPRAVA_SEZNAM_CHYB>(xml);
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
