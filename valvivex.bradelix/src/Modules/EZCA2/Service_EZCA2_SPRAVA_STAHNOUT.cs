/*
 * Maps EZCA2_SPRAVA_STAHNOUT to DTO_EZCA2_SPRAVA_STAHNOUT, the request with Id and SerioveCislo.
 * It gives the ServiceData base the EZCA2_SPRAVA contract resolver, an ELP_JsonWriter and a
 * JsonContentTransformer, and ZadostData starts empty.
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
    internal class Service_EZCA2_SPRAVA_STAHNOUT : ServiceData<DTO_EZCA2_SPRAVA_STAHNOUT>, IServiceExecutor
    {
        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.EZCA2_SPRAVA_STAHNOUT;
        public override IServiceDataContractResolver ContractResolver { get; } = new EZCA2_SPRAVA_DataContractResolver();
        protected override IRequestSerializer<DTO_EZCA2_SPRAVA_STAHNOUT> RequestSerializer { get; set; } = new ELP_JsonWriter<DTO_EZCA2_SPRAVA_STAHNOUT>();
        protected override IContentTransformer ContentTransformer { get; set; } = new JsonContentTransformer();

        public override DTO_EZCA2_SPRAVA_STAHNOUT ZadostData { get; set; } = new DTO_EZCA2_SPRAVA_STAHNOUT();

        /// <summary>
        /// Reads xml into a new request, stores it in ZadostData and returns true. If reading
        /// throws, the exception is kept in LastException, false is returned and ZadostData is left
        /// unchanged.
        /// </summary>
        public override bool FromXml(string xml)
        {
            try
            {
                ZadostData = DeserializeXml<DTO_EZCA2_SPRAVA_STAHNOUT>(xml);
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
