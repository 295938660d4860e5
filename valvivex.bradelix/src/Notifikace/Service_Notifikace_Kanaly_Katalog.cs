/*
 * Handles the NOTIFIKACE_KANALY_KATALOG service, whose request body is a DTO_SN_Notifikace_Katalog
 * that is sent through a JSON content transformer. FromXml fills ZadostData from incoming XML and
 * reports success as a boolean instead of throwing.
 */
using valvivex.bradelix.Forms;
using valvivex.bradelix.Modules;
using valvivex.bradelix.Interfaces;
using valvivex.bradelix.Helpers;
using valvivex.bradelix.ServerClient;
using valvivex.bradelix.logger;
using valvivex.lib;
using System;
using System.Runtime.InteropServices;
using valvivex.bradelix.SN;

namespace valvivex.bradelix.Notifikace
{
    [ComVisible(false)]
    internal class Service_Notifikace_Kanaly_Katalog : ServiceData<DTO_SN_Notifikace_Katalog>, IServiceExecutor
    {

        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.NOTIFIKACE_KANALY_KATALOG;
        public override IServiceDataContractResolver ContractResolver { get; }
        protected override IContentTransformer ContentTransformer { get; set; } = new JsonContentTransformer();
        public override DTO_SN_Notifikace_Katalog ZadostData { get; set; } = new DTO_SN_Notifikace_Katalog();
        protected override IRequestSerializer<DTO_SN_Notifikace_Katalog> RequestSerializer { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public override IRequestContext ZadostInfo { get; protected set; }

        /// <summary>
        /// On any exception, the exception is stored in LastException and false is returned.
        /// Because the assignment never completes, ZadostData keeps its previous value. A
        /// deserializer that returns null also yields false.
        /// </summary>
        public override bool FromXml(string xml)
        {
            try
            {
                ZadostData = DeserializeXml<DTO_SN_Notifikace_Katalog>(xml);
            }
            catch (System.Xml.XmlException ex)
            {
                LastException = ex;
                return false;
            }
            catch (Exception ex)
            {
                LastException = ex;
                return false;
            }
            return ZadostData != null;
        }


    }
}
