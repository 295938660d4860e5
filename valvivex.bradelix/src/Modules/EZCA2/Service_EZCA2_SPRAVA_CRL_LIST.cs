/*
 * Service class for the EZCA2_SPRAVA_CRL_LIST enum value. It plugs the EZCA2_SPRAVA contract
 * resolver, an ELP_JsonWriter for the request and a JsonContentTransformer into the ServiceData
 * base. It keeps the request in ZadostData, which starts as an empty instance until FromXml
 * replaces it with one read from XML.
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
    internal class Service_EZCA2_SPRAVA_CRL_LIST : ServiceData<DTO_EZCA2_SPRAVA_CRL_LIST>, IServiceExecutor
    {
        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.EZCA2_SPRAVA_CRL_LIST;
        public override IServiceDataContractResolver ContractResolver { get; } = new EZCA2_SPRAVA_DataContractResolver();
        protected override IRequestSerializer<DTO_EZCA2_SPRAVA_CRL_LIST> RequestSerializer { get; set; } = new ELP_JsonWriter<DTO_EZCA2_SPRAVA_CRL_LIST>();
        protected override IContentTransformer ContentTransformer { get; set; } = new JsonContentTransformer();

        public override DTO_EZCA2_SPRAVA_CRL_LIST ZadostData { get; set; } = new DTO_EZCA2_SPRAVA_CRL_LIST();

        public override bool FromXml(string xml)
        {
            try
            {
                ZadostData = DeserializeXml<DTO_EZCA2_SPRAVA_CRL_LIST>(xml);
            }
            catch (XmlException e)
            {
                // Both catch blocks record the exception and return false, and because the
                // assignment never ran, ZadostData keeps its previous value.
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
