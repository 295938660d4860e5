using System;
using System.Runtime.InteropServices;
using System.Xml;
using valvivex.bradelix.Interfaces;
using valvivex.bradelix.Modules;
using valvivex.bradelix.ServerClient;

namespace valvivex.bradelix.TermX
{
    /* Request: GET /termx/seznam */
    [Serializable]
    [ComVisible(false)]
    internal class Service_TermX_Seznam : ServiceData<DTO_TermX_Dotaz>, IServiceExecutor
    {
        public override bool FromXml(string xml)
        {
            try
            {
                // The query is optional: no XML asks for the first page with the server's defaults.
                ZadostData = string.IsNullOrWhiteSpace(xml) ? new DTO_TermX_Dotaz() : DeserializeXml<DTO_TermX_Dotaz>(xml);
            }
            catch (Exception e)
            {
                LastException = e;
                return false;
            }
            return ZadostData != null;
        }

        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.TERMX_SEZNAM;

        protected override IRequestSerializer<DTO_TermX_Dotaz> RequestSerializer { get; set; } = null;

        protected override IContentTransformer ContentTransformer { get; set; } = new JsonContentTransformer();

        public override IServiceDataContractResolver ContractResolver { get; } = new KRP_ServiceDataContractResolver();

        public override DTO_TermX_Dotaz ZadostData { get; set; } = new DTO_TermX_Dotaz();
    }
}
