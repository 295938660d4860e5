/*
 * Pairs the SZZ_SCREENING_PROSTATY_BIOPTICKE_ZALOZIT service with
 * DTO_SZZ_ScreeningProstatyBiopticke_Zalozit as request data. FromXml deserializes XML into
 * ZadostData. The property overrides give ServiceData an ELP_JsonWriter, a JsonContentTransformer
 * and an SZZ_ServiceDataContractResolver.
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
    internal class Service_SZZ_ScreeningProstatyBiopticke_Zalozit : ServiceData<DTO_SZZ_ScreeningProstatyBiopticke_Zalozit>, IServiceExecutor, IServiceContract, IDisposable
    {
        /// <summary>
        /// Both catch clauses behave alike: the exception goes to LastException and false comes
        /// back, with ZadostData not reassigned. Only a completed DeserializeXml call replaces the
        /// request and returns true.
        /// </summary>
        public override bool FromXml(string xml)
        {
            try
            {
                ZadostData = this.DeserializeXml<DTO_SZZ_ScreeningProstatyBiopticke_Zalozit>(xml);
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

        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_SCREENING_PROSTATY_BIOPTICKE_ZALOZIT;
        public override IServiceDataContractResolver ContractResolver { get; } = new SZZ_ServiceDataContractResolver();
        protected override IRequestSerializer<DTO_SZZ_ScreeningProstatyBiopticke_Zalozit> RequestSerializer { get; set; } = new ELP_JsonWriter<DTO_SZZ_ScreeningProstatyBiopticke_Zalozit>();
        protected override IContentTransformer ContentTransformer { get; set; } = new JsonContentTransformer();
        /// <summary>
        /// Holds a newly constructed request until FromXml or the setter replaces it.
        /// </summary>
        public override DTO_SZZ_ScreeningProstatyBiopticke_Zalozit ZadostData { get; set; } = new DTO_SZZ_ScreeningProstatyBiopticke_Zalozit();

    }
}
