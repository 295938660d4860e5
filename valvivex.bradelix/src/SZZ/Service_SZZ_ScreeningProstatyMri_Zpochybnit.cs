/*
 * Deserializes an XML request into DTO_SZZ_ScreeningProstatyMri_ZmenaStavu and registers it under
 * SZZ_SCREENING_PROSTATY_MRI_ZPOCHYBNIT. Its settings match the Zneplatnit class except for
 * AssignedService: an ELP_JsonWriter serializer, a JsonContentTransformer and an SZZ contract
 * resolver.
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
    internal class Service_SZZ_ScreeningProstatyMri_Zpochybnit : ServiceData<DTO_SZZ_ScreeningProstatyMri_ZmenaStavu>, IServiceExecutor
    {

        #region Service Settings
        public override bool FromXml(string xml)
        {
            try
            {
                // The assignment happens only when parsing succeeds, leaving ZadostData untouched
                // on failure.
                ZadostData = DeserializeXml<DTO_SZZ_ScreeningProstatyMri_ZmenaStavu>(xml);
            }
            catch (XmlException ex)
            {
                // Callers get false instead of an exception and read LastException for the cause.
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
        /// This enum value is the only member that differs from the Zneplatnit service, which uses
        /// the same DTO.
        /// </summary>
        protected override ServicesEnum AssignedService { get; set; }
            = ServicesEnum.SZZ_SCREENING_PROSTATY_MRI_ZPOCHYBNIT;

        public override IServiceDataContractResolver ContractResolver { get; }
           = new SZZ_ServiceDataContractResolver(null);

        protected override IRequestSerializer<DTO_SZZ_ScreeningProstatyMri_ZmenaStavu> RequestSerializer { get; set; }
            = new ELP_JsonWriter<DTO_SZZ_ScreeningProstatyMri_ZmenaStavu>();

        protected override IContentTransformer ContentTransformer { get; set; } = new JsonContentTransformer();
        #endregion
        #region Public
        /// <summary>
        /// Holds an empty DTO until FromXml or a caller assigns another one.
        /// </summary>
        public override DTO_SZZ_ScreeningProstatyMri_ZmenaStavu ZadostData { get; set; } = new DTO_SZZ_ScreeningProstatyMri_ZmenaStavu();
        #endregion
    }
}
