/*
 * Parses XML into DTO_SZZ_ScreeningProstatyPsa_Zalozit and supplies the ServiceData settings for
 * SZZ_SCREENING_PROSTATY_PSA_ZALOZIT. These are the service enum, an SZZ contract resolver, an
 * ELP_JsonWriter serializer and a JsonContentTransformer, all bound to that one DTO type through
 * the generic argument.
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
    internal class Service_SZZ_ScreeningProstatyPsa_Zalozit : ServiceData<DTO_SZZ_ScreeningProstatyPsa_Zalozit>, IServiceExecutor
    {

        #region Service Settings
        public override bool FromXml(string xml)
        {
            try
            {
                // ZadostData is reassigned only after a successful parse; on any exception the
                // earlier DTO stays in place.
                ZadostData = DeserializeXml<DTO_SZZ_ScreeningProstatyPsa_Zalozit>(xml);
            }
            catch (XmlException ex)
            {
                // Both catch blocks store the exception and return false, so FromXml does not
                // throw.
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
            = ServicesEnum.SZZ_SCREENING_PROSTATY_PSA_ZALOZIT;

        public override IServiceDataContractResolver ContractResolver { get; }
           = new SZZ_ServiceDataContractResolver(null);

        protected override IRequestSerializer<DTO_SZZ_ScreeningProstatyPsa_Zalozit> RequestSerializer { get; set; }
            = new ELP_JsonWriter<DTO_SZZ_ScreeningProstatyPsa_Zalozit>();

        protected override IContentTransformer ContentTransformer { get; set; } = new JsonContentTransformer();
        #endregion
        #region Public
        /// <summary>
        /// Holds an empty DTO from construction until it is replaced.
        /// </summary>
        public override DTO_SZZ_ScreeningProstatyPsa_Zalozit ZadostData { get; set; } = new DTO_SZZ_ScreeningProstatyPsa_Zalozit();
        #endregion
    }
}
