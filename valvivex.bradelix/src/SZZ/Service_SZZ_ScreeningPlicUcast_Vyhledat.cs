/*
 * Maps the SZZ_SCREENING_PLIC_UCAST_VYHLEDAT service onto DTO_SZZ_ScreeningPlicUcast_Vyhledat. The
 * query path is passed through unchanged, and FromXml loads the request from XML into ZadostData.
 * The overridden properties supply SZZ_JsonWriter, JsonContentTransformer and the SZZ contract
 * resolver to ServiceData.
 */
namespace valvivex.bradelix.SZZ
{
    using valvivex.bradelix.Common;
    using valvivex.bradelix.Interfaces;
    using valvivex.bradelix.Modules;
    using valvivex.bradelix.ServerClient;
    using System;
    using System.Runtime.InteropServices;
    using System.Xml;

    [ComVisible(false)]
    internal class Service_SZZ_ScreeningPlicUcast_Vyhledat : ServiceData<DTO_SZZ_ScreeningPlicUcast_Vyhledat>, IServiceExecutor, IServiceContract, IDisposable
    {
        /// <summary>
        /// Identity override: pathString is returned exactly as received, with nothing added or
        /// removed.
        /// </summary>
        protected override string ModifyRequestQuery(string pathString)
        {
            return pathString;
        }

        /// <summary>
        /// A deserialization failure, whether an XmlException or another exception, is recorded in
        /// LastException and reported as false. ZadostData changes only on success.
        /// </summary>
        public override bool FromXml(string xml)
        {
            try
            {
                ZadostData = this.DeserializeXml<DTO_SZZ_ScreeningPlicUcast_Vyhledat>(xml);
            }
            catch (XmlException ex)
            {
                this.LastException = ex;
                return false;
            }
            catch (Exception ex)
            {
                this.LastException = ex;
                return false;
            }

            return true;
        }

        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_SCREENING_PLIC_UCAST_VYHLEDAT;
        public override IServiceDataContractResolver ContractResolver { get; } = new SZZ_ServiceDataContractResolver();
        protected override IRequestSerializer<DTO_SZZ_ScreeningPlicUcast_Vyhledat> RequestSerializer { get; set; } = new SZZ_JsonWriter<DTO_SZZ_ScreeningPlicUcast_Vyhledat>();
        protected override IContentTransformer ContentTransformer { get; set; } = new JsonContentTransformer();
        /// <summary>
        /// Defaults to a newly constructed request object.
        /// </summary>
        public override DTO_SZZ_ScreeningPlicUcast_Vyhledat ZadostData { get; set; } = new DTO_SZZ_ScreeningPlicUcast_Vyhledat();
        
    }
}
