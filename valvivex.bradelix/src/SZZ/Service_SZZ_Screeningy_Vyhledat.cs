namespace valvivex.bradelix.SZZ
{
    using valvivex.bradelix.Common;
    using valvivex.bradelix.Interfaces;
    using valvivex.bradelix.Modules;
    using valvivex.bradelix.ServerClient;
    using System;
    using System.Runtime.InteropServices;
    [ComVisible(false)]
    internal class Service_SZZ_Screeningy_Vyhledat : ServiceData<DTO_SZZ_Screeningy_Vyhledat>, IServiceExecutor, IServiceContract, IDisposable
    {
        public override IServiceDataContractResolver ContractResolver { get; } = new SZZ_ServiceDataContractResolver();

        /// <summary>
        /// SZZ_JsonWriter, the writer that every Vyhledat class here uses instead of
        /// ELP_JsonWriter.
        /// </summary>
        protected override IRequestSerializer<DTO_SZZ_Screeningy_Vyhledat> RequestSerializer { get; set; } = new SZZ_JsonWriter<DTO_SZZ_Screeningy_Vyhledat>();
        protected override IContentTransformer ContentTransformer { get; set; } = new JsonContentTransformer();

        /// <summary>
        /// Returns the path unchanged, so any base-class change to the request path is not applied.
        /// </summary>
        protected override string ModifyRequestQuery(string pathString) => pathString;

        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_SCREENINGY_VYHLEDAT;

        public override DTO_SZZ_Screeningy_Vyhledat ZadostData { get; set; } = new DTO_SZZ_Screeningy_Vyhledat();

        public override bool FromXml(string xml)
        {
            try
            {
                // If this throws, the assignment does not happen and the earlier ZadostData
                // remains.
                this.ZadostData = this.DeserializeXml<DTO_SZZ_Screeningy_Vyhledat>(xml);
            }
            catch (System.Xml.XmlException xmlEx)
            {
                this.LastException = xmlEx;
                return false;
            }
            catch (Exception ex)
            {
                // Both handlers store the exception in LastException and return false. Callers
                // tell failure types apart by that exception's type.
                this.LastException = ex;
                return false;
            }

            return true;
        }
    }
}
