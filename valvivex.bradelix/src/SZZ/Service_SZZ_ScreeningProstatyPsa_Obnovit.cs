/*
 * Reads an XML request into DTO_SZZ_ScreeningProstatyPsa_ZmenaStavu for the
 * SZZ_SCREENING_PROSTATY_PSA_OBNOVIT service. FromXml fills ZadostData, and the remaining
 * overrides give the ServiceData base an ELP_JsonWriter for that DTO, a JsonContentTransformer and
 * an SZZ contract resolver. The Zneplatnit and Zpochybnit classes use the same DTO type, and only
 * AssignedService differs between them.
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
    internal class Service_SZZ_ScreeningProstatyPsa_Obnovit : ServiceData<DTO_SZZ_ScreeningProstatyPsa_ZmenaStavu>, IServiceExecutor
    {

        #region Service Settings
        public override bool FromXml(string xml)
        {
            try
            {
                // If DeserializeXml throws, this assignment is skipped and the prior ZadostData
                // remains.
                ZadostData = DeserializeXml<DTO_SZZ_ScreeningProstatyPsa_ZmenaStavu>(xml);
            }
            catch (XmlException ex)
            {
                // The exception is kept for the caller rather than rethrown.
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
            = ServicesEnum.SZZ_SCREENING_PROSTATY_PSA_OBNOVIT;

        public override IServiceDataContractResolver ContractResolver { get; }
           = new SZZ_ServiceDataContractResolver(null);

        /// <summary>
        /// The serializer is typed to the same DTO as ZadostData, matching what FromXml produces.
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
