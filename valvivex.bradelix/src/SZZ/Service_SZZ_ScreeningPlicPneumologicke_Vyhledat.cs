/*
 * Connects the SZZ_SCREENING_PLIC_PNEUMOLOGICKE_VYHLEDAT service to the request type
 * DTO_SZZ_ScreeningPlicPneumologicke_Vyhledat by overriding the hooks of ServiceData. FromXml
 * fills ZadostData from an XML string. The overridden properties hand the base class an
 * SZZ_JsonWriter serializer, a JsonContentTransformer and an SZZ_ServiceDataContractResolver.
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
    internal class Service_SZZ_ScreeningPlicPneumologicke_Vyhledat : ServiceData<DTO_SZZ_ScreeningPlicPneumologicke_Vyhledat>, IServiceExecutor, IServiceContract, IDisposable
    {
        /// <summary>
        /// Leaves the query path as it is: whatever string comes in, null included, is returned
        /// untouched.
        /// </summary>
        protected override string ModifyRequestQuery(string pathString)
        {
            return pathString;
        }

        /// <summary>
        /// ZadostData is replaced only after DeserializeXml returns. A failed parse keeps the
        /// previous request data, puts the exception in LastException and returns false.
        /// </summary>
        public override bool FromXml(string xml)
        {
            try
            {
                ZadostData = this.DeserializeXml<DTO_SZZ_ScreeningPlicPneumologicke_Vyhledat>(xml);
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

        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_SCREENING_PLIC_PNEUMOLOGICKE_VYHLEDAT;
        public override IServiceDataContractResolver ContractResolver { get; } = new SZZ_ServiceDataContractResolver();
        protected override IRequestSerializer<DTO_SZZ_ScreeningPlicPneumologicke_Vyhledat> RequestSerializer { get; set; } = new SZZ_JsonWriter<DTO_SZZ_ScreeningPlicPneumologicke_Vyhledat>();
        protected override IContentTransformer ContentTransformer { get; set; } = new JsonContentTransformer();
        public override DTO_SZZ_ScreeningPlicPneumologicke_Vyhledat ZadostData { get; set; } = new DTO_SZZ_ScreeningPlicPneumologicke_Vyhledat();
        
    }
}
