/*
 * Connects the EZCA2_SPRAVA_OBNOVIT enum value with DTO_EZCA2_SPRAVA_OBNOVIT. The ServiceData base
 * receives the EZCA2_SPRAVA contract resolver, an ELP_JsonWriter and a JsonContentTransformer.
 * ZadostData starts as an empty request until FromXml loads one.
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
    internal class Service_EZCA2_SPRAVA_OBNOVIT : ServiceData<DTO_EZCA2_SPRAVA_OBNOVIT>, IServiceExecutor
    {
        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.EZCA2_SPRAVA_OBNOVIT;
        public override IServiceDataContractResolver ContractResolver { get; } = new EZCA2_SPRAVA_DataContractResolver();
        protected override IRequestSerializer<DTO_EZCA2_SPRAVA_OBNOVIT> RequestSerializer { get; set; } = new ELP_JsonWriter<DTO_EZCA2_SPRAVA_OBNOVIT>();
        protected override IContentTransformer ContentTransformer { get; set; } = new JsonContentTransformer();

        public override DTO_EZCA2_SPRAVA_OBNOVIT ZadostData { get; set; } = new DTO_EZCA2_SPRAVA_OBNOVIT();

        /// <summary>
        /// Returns true after replacing ZadostData with the object read from xml. Any exception
        /// during reading is stored in LastException and yields false, leaving ZadostData as it
        /// was.
        /// </summary>
        public override bool FromXml(string xml)
        {
            try
            {
                ZadostData = DeserializeXml<DTO_EZCA2_SPRAVA_OBNOVIT>(xml);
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
