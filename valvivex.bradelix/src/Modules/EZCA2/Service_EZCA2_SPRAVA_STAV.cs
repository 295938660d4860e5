/*
 * Ties the EZCA2_SPRAVA_STAV enum value to DTO_EZCA2_SPRAVA_STAV, handing the ServiceData base the
 * same EZCA2_SPRAVA contract resolver, JSON request writer and JSON content transformer as its
 * sibling services.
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
    internal class Service_EZCA2_SPRAVA_STAV : ServiceData<DTO_EZCA2_SPRAVA_STAV>, IServiceExecutor
    {
        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.EZCA2_SPRAVA_STAV;
        public override IServiceDataContractResolver ContractResolver { get; } = new EZCA2_SPRAVA_DataContractResolver();
        protected override IRequestSerializer<DTO_EZCA2_SPRAVA_STAV> RequestSerializer { get; set; } = new ELP_JsonWriter<DTO_EZCA2_SPRAVA_STAV>();
        protected override IContentTransformer ContentTransformer { get; set; } = new JsonContentTransformer();

        public override DTO_EZCA2_SPRAVA_STAV ZadostData { get; set; } = new DTO_EZCA2_SPRAVA_STAV();

        /// <summary>
        /// Callers learn of a failure only through the false result and LastException. The previous
        /// ZadostData, at first the empty instance from the initializer, survives a failed read,
        /// because the assignment below runs only after DeserializeXml returns.
        /// </summary>
        public override bool FromXml(string xml)
        {
            try
            {
                ZadostData = DeserializeXml<DTO_EZCA2_SPRAVA_STAV>(xml);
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
