/*
 * Configures ServiceData for the SZZ_SCREENING_PROSTATY_BIOPTICKE_ZNEPLATNIT service, using
 * DTO_SZZ_ScreeningProstatyBiopticke_ZmenaStavu as its request. FromXml deserializes XML into
 * ZadostData. ELP_JsonWriter is the serializer and JsonContentTransformer the content transformer.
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
    internal class Service_SZZ_ScreeningProstatyBiopticke_Zneplatnit : ServiceData<DTO_SZZ_ScreeningProstatyBiopticke_ZmenaStavu>, IServiceExecutor, IServiceContract, IDisposable
    {
        /// <summary>
        /// Returns true only after the new request is assigned to ZadostData. On any exception, the
        /// exception is placed in LastException, false is returned and the prior ZadostData is
        /// kept.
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
        /// The ScreeningProstatyBiopticke Obnovit and Zpochybnit services use the same ZmenaStavu
        /// request type and ELP_JsonWriter, so this value is what differs.
        /// </summary>
        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_SCREENING_PROSTATY_BIOPTICKE_ZNEPLATNIT;
        public override IServiceDataContractResolver ContractResolver { get; } = new SZZ_ServiceDataContractResolver();
        protected override IRequestSerializer<DTO_SZZ_ScreeningProstatyBiopticke_ZmenaStavu> RequestSerializer { get; set; } = new ELP_JsonWriter<DTO_SZZ_ScreeningProstatyBiopticke_ZmenaStavu>();
        protected override IContentTransformer ContentTransformer { get; set; } = new JsonContentTransformer();
        public override DTO_SZZ_ScreeningProstatyBiopticke_ZmenaStavu ZadostData { get; set; } = new DTO_SZZ_ScreeningProstatyBiopticke_ZmenaStavu();

    }
}
