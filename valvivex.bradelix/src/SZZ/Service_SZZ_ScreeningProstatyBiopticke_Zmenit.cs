/*
 * Sets up the SZZ_SCREENING_PROSTATY_BIOPTICKE_ZMENIT service on ServiceData, with
 * DTO_SZZ_ScreeningProstatyBiopticke_Zmenit as its request. FromXml reads the request from an XML
 * string into ZadostData. The overrides supply ELP_JsonWriter, JsonContentTransformer and
 * SZZ_ServiceDataContractResolver.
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
    internal class Service_SZZ_ScreeningProstatyBiopticke_Zmenit : ServiceData<DTO_SZZ_ScreeningProstatyBiopticke_Zmenit>, IServiceExecutor, IServiceContract, IDisposable
    {
        /// <summary>
        /// If DeserializeXml throws, the exception is saved in LastException, ZadostData keeps its
        /// current value and the result is false. Otherwise the parsed object is stored and true is
        /// returned.
        /// </summary>
        public override bool FromXml(string xml)
        {
            try
            {
                ZadostData = this.DeserializeXml<DTO_SZZ_ScreeningProstatyBiopticke_Zmenit>(xml);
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

        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_SCREENING_PROSTATY_BIOPTICKE_ZMENIT;
        public override IServiceDataContractResolver ContractResolver { get; } = new SZZ_ServiceDataContractResolver();
        protected override IRequestSerializer<DTO_SZZ_ScreeningProstatyBiopticke_Zmenit> RequestSerializer { get; set; } = new ELP_JsonWriter<DTO_SZZ_ScreeningProstatyBiopticke_Zmenit>();
        protected override IContentTransformer ContentTransformer { get; set; } = new JsonContentTransformer();
        /// <summary>
        /// Initialised to a new request object, so reading ZadostData before FromXml gives that
        /// instance.
        /// </summary>
        public override DTO_SZZ_ScreeningProstatyBiopticke_Zmenit ZadostData { get; set; } = new DTO_SZZ_ScreeningProstatyBiopticke_Zmenit();

    }
}
