/*
 * Configures ServiceData for the SZZ_SCREENING_PLIC_PNEUMOLOGICKE_ZMENIT service, with
 * DTO_SZZ_ScreeningPlicPneumologicke_Zmenit as its request. FromXml parses XML input into
 * ZadostData. The serializer, content transformer and contract resolver are supplied through the
 * overridden properties.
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
    internal class Service_SZZ_ScreeningPlicPneumologicke_Zmenit : ServiceData<DTO_SZZ_ScreeningPlicPneumologicke_Zmenit>, IServiceExecutor, IServiceContract, IDisposable
    {
        /// <summary>
        /// On success the parsed object becomes ZadostData and true is returned. Both catch blocks
        /// do the same thing: they record the exception in LastException and return false without
        /// touching ZadostData.
        /// </summary>
        public override bool FromXml(string xml)
        {
            try
            {
                ZadostData = this.DeserializeXml<DTO_SZZ_ScreeningPlicPneumologicke_Zmenit>(xml);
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

        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_SCREENING_PLIC_PNEUMOLOGICKE_ZMENIT;
        public override IServiceDataContractResolver ContractResolver { get; } = new SZZ_ServiceDataContractResolver();
        protected override IRequestSerializer<DTO_SZZ_ScreeningPlicPneumologicke_Zmenit> RequestSerializer { get; set; } = new ELP_JsonWriter<DTO_SZZ_ScreeningPlicPneumologicke_Zmenit>();
        protected override IContentTransformer ContentTransformer { get; set; } = new JsonContentTransformer();
        /// <summary>
        /// Initialised with a new request object, so ZadostData has a value even if FromXml is
        /// never called.
        /// </summary>
        public override DTO_SZZ_ScreeningPlicPneumologicke_Zmenit ZadostData { get; set; } = new DTO_SZZ_ScreeningPlicPneumologicke_Zmenit();
    }
}
