/*
 * Links the SZZ_SCREENING_PROSTATY_BIOPTICKE_OBNOVIT service to
 * DTO_SZZ_ScreeningProstatyBiopticke_ZmenaStavu through ServiceData. FromXml loads the request
 * from XML into ZadostData. ELP_JsonWriter is set as the serializer, with JsonContentTransformer
 * and SZZ_ServiceDataContractResolver alongside it.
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
    internal class Service_SZZ_ScreeningProstatyBiopticke_Obnovit : ServiceData<DTO_SZZ_ScreeningProstatyBiopticke_ZmenaStavu>, IServiceExecutor, IServiceContract, IDisposable
    {
        /// <summary>
        /// ZadostData receives the deserialized object only if no exception occurs. Otherwise
        /// LastException takes the exception, the earlier ZadostData stays, and false is returned.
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

        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_SCREENING_PROSTATY_BIOPTICKE_OBNOVIT;
        public override IServiceDataContractResolver ContractResolver { get; } = new SZZ_ServiceDataContractResolver();
        /// <summary>
        /// The ScreeningProstatyBiopticke Zalozit, Zmenit, Zneplatnit and Zpochybnit services also
        /// use ELP_JsonWriter, while the Vyhledat one uses SZZ_JsonWriter.
        /// </summary>
        protected override IRequestSerializer<DTO_SZZ_ScreeningProstatyBiopticke_ZmenaStavu> RequestSerializer { get; set; } = new ELP_JsonWriter<DTO_SZZ_ScreeningProstatyBiopticke_ZmenaStavu>();
        protected override IContentTransformer ContentTransformer { get; set; } = new JsonContentTransformer();
        /// <summary>
        /// Starts as a newly constructed request object.
        /// </summary>
        public override DTO_SZZ_ScreeningProstatyBiopticke_ZmenaStavu ZadostData { get; set; } = new DTO_SZZ_ScreeningProstatyBiopticke_ZmenaStavu();
    }
}
