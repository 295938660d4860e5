/*
 * Converts an XML request into DTO_SZZ_ScreeningProstatyPsa_Zmenit and binds it to
 * SZZ_SCREENING_PROSTATY_PSA_ZMENIT. FromXml fills ZadostData. The property overrides choose
 * ELP_JsonWriter and JsonContentTransformer, together with an SZZ contract resolver.
 */
using System;
using System.Xml;
using valvivex.bradelix.Interfaces;
using valvivex.bradelix.Common;
using valvivex.bradelix.Modules;
using valvivex.bradelix.ServerClient;
using System.Runtime.InteropServices;

namespace valvivex.bradelix.SZZ
{
    [ComVisible(false)]
    internal class Service_SZZ_ScreeningProstatyPsa_Zmenit : ServiceData<DTO_SZZ_ScreeningProstatyPsa_Zmenit>, IServiceExecutor
    {

        #region Service Settings
        public override bool FromXml(string xml)
        {
            try
            {
                // This line is reached only if DeserializeXml returns, so a bad document leaves
                // ZadostData as it was.
                ZadostData = DeserializeXml<DTO_SZZ_ScreeningProstatyPsa_Zmenit>(xml);
            }
            catch (XmlException ex)
            {
                // Errors are captured in LastException and turned into a false result.
                LastException = ex;
                return false;
            }
            catch (Exception ex)
            {
                LastException = ex;
                return false;
            }

            return true;
        }
        #endregion
        #region Protected
        protected override ServicesEnum AssignedService { get; set; }
            = ServicesEnum.SZZ_SCREENING_PROSTATY_PSA_ZMENIT;

        /// <summary>
        /// With no setter, the resolver made at construction is the one used for the life of the
        /// object.
        /// </summary>
        public override IServiceDataContractResolver ContractResolver { get; }
           = new SZZ_ServiceDataContractResolver(null);

        protected override IRequestSerializer<DTO_SZZ_ScreeningProstatyPsa_Zmenit> RequestSerializer { get; set; }
            = new ELP_JsonWriter<DTO_SZZ_ScreeningProstatyPsa_Zmenit>();

        protected override IContentTransformer ContentTransformer { get; set; } = new JsonContentTransformer();
        #endregion
        #region Public
        public override DTO_SZZ_ScreeningProstatyPsa_Zmenit ZadostData { get; set; } = new DTO_SZZ_ScreeningProstatyPsa_Zmenit();
        #endregion
    }
}
