/*
 * Maps the SZZ_SCREENING_PROSTATY_BIOPTICKE_ZPOCHYBNIT service onto
 * DTO_SZZ_ScreeningProstatyBiopticke_ZmenaStavu within ServiceData. FromXml loads that request
 * from XML into ZadostData. The overrides provide ELP_JsonWriter, JsonContentTransformer and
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
    internal class Service_SZZ_ScreeningProstatyBiopticke_Zpochybnit : ServiceData<DTO_SZZ_ScreeningProstatyBiopticke_ZmenaStavu>, IServiceExecutor, IServiceContract, IDisposable
    {
        /// <summary>
        /// ZadostData is reassigned only when DeserializeXml returns normally. On an XmlException
        /// or any other exception, the error lands in LastException and false is returned.
        /// </summary>
        public override bool FromXml(string xml)
        {
            try
            {
                ZadostData = this.DeserializeXml<DTO_SZZ_ScreeningProstatyBiopticke_ZmenaStavu>(xml);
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

        /// <summary>
        /// Shares its request type and serializer with the ScreeningProstatyBiopticke Obnovit and
        /// Zneplatnit services; this enum value sets it apart.
        /// </summary>
        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_SCREENING_PROSTATY_BIOPTICKE_ZPOCHYBNIT;
        public override IServiceDataContractResolver ContractResolver { get; } = new SZZ_ServiceDataContractResolver();
        protected override IRequestSerializer<DTO_SZZ_ScreeningProstatyBiopticke_ZmenaStavu> RequestSerializer { get; set; } = new ELP_JsonWriter<DTO_SZZ_ScreeningProstatyBiopticke_ZmenaStavu>();
        protected override IContentTransformer ContentTransformer { get; set; } = new JsonContentTransformer();
        /// <summary>
        /// Begins as a newly constructed request object.
        /// </summary>
        public override DTO_SZZ_ScreeningProstatyBiopticke_ZmenaStavu ZadostData { get; set; } = new DTO_SZZ_ScreeningProstatyBiopticke_ZmenaStavu();
    }
}
