/*
 * Builds the SZZ_SCREENING_PROSTATY_PSA_VYHLEDAT request from XML parsed into
 * DTO_SZZ_ScreeningProstatyPsa_Vyhledat. Unlike the non-Vyhledat classes beside it, it overrides
 * ModifyRequestQuery and uses SZZ_JsonWriter instead of ELP_JsonWriter.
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
    internal class Service_SZZ_ScreeningProstatyPsa_Vyhledat : ServiceData<DTO_SZZ_ScreeningProstatyPsa_Vyhledat>, IServiceExecutor
    {


        #region Service Settings
        /// <summary>
        /// Returns pathString unchanged; no query text is added or removed here.
        /// </summary>
        protected override string ModifyRequestQuery(string pathString)
        {
            return pathString;
        }

        public override bool FromXml(string xml)
        {
            try
            {
                // ZadostData changes only when parsing succeeds; a throw leaves the old value in
                // place.
                ZadostData = DeserializeXml<DTO_SZZ_ScreeningProstatyPsa_Vyhledat>(xml);
            }
            catch (XmlException ex)
            {
                // Failure is reported as false, with the exception in LastException, and is never
                // thrown out of FromXml.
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
            = ServicesEnum.SZZ_SCREENING_PROSTATY_PSA_VYHLEDAT;

        public override IServiceDataContractResolver ContractResolver { get; }
           = new SZZ_ServiceDataContractResolver(null);

        /// <summary>
        /// SZZ_JsonWriter is the one serializer choice that differs from the non-Vyhledat services
        /// alongside this class.
        /// </summary>
        protected override IRequestSerializer<DTO_SZZ_ScreeningProstatyPsa_Vyhledat> RequestSerializer { get; set; }
            = new SZZ_JsonWriter<DTO_SZZ_ScreeningProstatyPsa_Vyhledat>();

        protected override IContentTransformer ContentTransformer { get; set; } = new JsonContentTransformer();
        #endregion
        #region Public
        public override DTO_SZZ_ScreeningProstatyPsa_Vyhledat ZadostData { get; set; } = new DTO_SZZ_ScreeningProstatyPsa_Vyhledat();
        #endregion
    }
}
