/*
 * Fills ZadostData from XML as a DTO_SZZ_ScreeningProstatyPsa_ZmenaStavu for
 * SZZ_SCREENING_PROSTATY_PSA_ZPOCHYBNIT. The setup mirrors the PSA Obnovit and Zneplatnit classes,
 * with ELP_JsonWriter, JsonContentTransformer and an SZZ resolver; only AssignedService differs.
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
    internal class Service_SZZ_ScreeningProstatyPsa_Zpochybnit : ServiceData<DTO_SZZ_ScreeningProstatyPsa_ZmenaStavu>, IServiceExecutor
    {

        #region Service Settings
        public override bool FromXml(string xml)
        {
            try
            {
                // Only a successful parse replaces ZadostData.
                ZadostData = DeserializeXml<DTO_SZZ_ScreeningProstatyPsa_ZmenaStavu>(xml);
            }
            catch (XmlException ex)
            {
                // The caller sees false and finds the reason in LastException; no exception
                // escapes FromXml.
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
        /// <summary>
        /// This is the single setting that distinguishes the class from the other two PSA services
        /// using the ZmenaStavu DTO.
        /// </summary>
        protected override ServicesEnum AssignedService { get; set; }
            = ServicesEnum.SZZ_SCREENING_PROSTATY_PSA_ZPOCHYBNIT;

        public override IServiceDataContractResolver ContractResolver { get; }
           = new SZZ_ServiceDataContractResolver(null);

        /// <summary>
        /// The generic argument matches ZadostData's type, tying the serializer to the DTO that
        /// FromXml produces.
        /// </summary>
        protected override IRequestSerializer<DTO_SZZ_ScreeningProstatyPsa_ZmenaStavu> RequestSerializer { get; set; }
            = new ELP_JsonWriter<DTO_SZZ_ScreeningProstatyPsa_ZmenaStavu>();

        protected override IContentTransformer ContentTransformer { get; set; } = new JsonContentTransformer();
        #endregion
        #region Public
        public override DTO_SZZ_ScreeningProstatyPsa_ZmenaStavu ZadostData { get; set; } = new DTO_SZZ_ScreeningProstatyPsa_ZmenaStavu();
        #endregion
    }
}
