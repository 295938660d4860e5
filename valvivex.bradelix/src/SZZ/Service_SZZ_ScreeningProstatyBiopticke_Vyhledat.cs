/*
 * Adapts ServiceData to the SZZ_SCREENING_PROSTATY_BIOPTICKE_VYHLEDAT service, whose request type
 * is DTO_SZZ_ScreeningProstatyBiopticke_Vyhledat. ModifyRequestQuery keeps the query path as
 * given, and FromXml fills ZadostData from XML. The overrides provide SZZ_JsonWriter,
 * JsonContentTransformer and the SZZ contract resolver.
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
    internal class Service_SZZ_ScreeningProstatyBiopticke_Vyhledat : ServiceData<DTO_SZZ_ScreeningProstatyBiopticke_Vyhledat>, IServiceExecutor, IServiceContract, IDisposable
    {
        /// <summary>
        /// Returns pathString untouched, so this service adds nothing to the query path it
        /// receives.
        /// </summary>
        protected override string ModifyRequestQuery(string pathString)
        {
            return pathString;
        }

        /// <summary>
        /// Success replaces ZadostData and returns true. Any thrown exception is stored in
        /// LastException and returns false, while the prior ZadostData remains.
        /// </summary>
        public override bool FromXml(string xml)
        {
            try
            {
                ZadostData = this.DeserializeXml<DTO_SZZ_ScreeningProstatyBiopticke_Vyhledat>(xml);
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

        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_SCREENING_PROSTATY_BIOPTICKE_VYHLEDAT;
        public override IServiceDataContractResolver ContractResolver { get; } = new SZZ_ServiceDataContractResolver();
        /// <summary>
        /// Unlike the other ScreeningProstatyBiopticke services, which use ELP_JsonWriter, this one
        /// uses SZZ_JsonWriter.
        /// </summary>
        protected override IRequestSerializer<DTO_SZZ_ScreeningProstatyBiopticke_Vyhledat> RequestSerializer { get; set; } = new SZZ_JsonWriter<DTO_SZZ_ScreeningProstatyBiopticke_Vyhledat>();
        protected override IContentTransformer ContentTransformer { get; set; } = new JsonContentTransformer();
        public override DTO_SZZ_ScreeningProstatyBiopticke_Vyhledat ZadostData { get; set; } = new DTO_SZZ_ScreeningProstatyBiopticke_Vyhledat();
        
    }
}
