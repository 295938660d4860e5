/*
 * Turns an XML request into DTO_SZZ_ScreeningPrsuBiopsie_ZmenaStavu for
 * SZZ_SCREENING_PRSU_BIOPSIE_ZNEPLATNIT. It shares its DTO and settings with the Biopsie Obnovit
 * and Zpochybnit classes; only the AssignedService value differs.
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
    internal class Service_SZZ_ScreeningPrsuBiopsie_Zneplatnit : ServiceData<DTO_SZZ_ScreeningPrsuBiopsie_ZmenaStavu>, IServiceExecutor
    {

        #region Service Settings
        public override bool FromXml(string xml)
        {
            try
            {
                // This line is skipped when DeserializeXml throws, which keeps the previous
                // ZadostData.
                ZadostData = DeserializeXml<DTO_SZZ_ScreeningPrsuBiopsie_ZmenaStavu>(xml);
            }
            catch (XmlException ex)
            {
                // Parse errors are not rethrown: the exception is recorded and false is returned.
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
        /// This value distinguishes the class from the two other Biopsie services that use the same
        /// ZmenaStavu DTO.
        /// </summary>
        protected override ServicesEnum AssignedService { get; set; }
            = ServicesEnum.SZZ_SCREENING_PRSU_BIOPSIE_ZNEPLATNIT;

        public override IServiceDataContractResolver ContractResolver { get; }
           = new SZZ_ServiceDataContractResolver(null);

        protected override IRequestSerializer<DTO_SZZ_ScreeningPrsuBiopsie_ZmenaStavu> RequestSerializer { get; set; }
            = new ELP_JsonWriter<DTO_SZZ_ScreeningPrsuBiopsie_ZmenaStavu>();

        protected override IContentTransformer ContentTransformer { get; set; } = new JsonContentTransformer();
        #endregion
        #region Public
        /// <summary>
        /// ZadostData starts as an empty DTO, so it holds an object before the first successful
        /// FromXml unless a caller sets it otherwise.
        /// </summary>
        public override DTO_SZZ_ScreeningPrsuBiopsie_ZmenaStavu ZadostData { get; set; } = new DTO_SZZ_ScreeningPrsuBiopsie_ZmenaStavu();
        #endregion
    }
}
