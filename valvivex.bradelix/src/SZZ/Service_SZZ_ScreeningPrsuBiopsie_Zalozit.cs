/*
 * Reads an XML request into DTO_SZZ_ScreeningPrsuBiopsie_Zalozit and provides the ServiceData
 * overrides for SZZ_SCREENING_PRSU_BIOPSIE_ZALOZIT. FromXml fills ZadostData. The serializer,
 * content transformer and contract resolver are the same ELP_JsonWriter, JsonContentTransformer
 * and SZZ resolver combination used by the other non-Vyhledat services.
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
    internal class Service_SZZ_ScreeningPrsuBiopsie_Zalozit : ServiceData<DTO_SZZ_ScreeningPrsuBiopsie_Zalozit>, IServiceExecutor
    {

        #region Service Settings
        public override bool FromXml(string xml)
        {
            try
            {
                // A failed parse skips this assignment, so ZadostData stays as before.
                ZadostData = DeserializeXml<DTO_SZZ_ScreeningPrsuBiopsie_Zalozit>(xml);
            }
            catch (XmlException ex)
            {
                // Exceptions are stored in LastException and converted to a false result.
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
            = ServicesEnum.SZZ_SCREENING_PRSU_BIOPSIE_ZALOZIT;

        public override IServiceDataContractResolver ContractResolver { get; }
           = new SZZ_ServiceDataContractResolver(null);

        protected override IRequestSerializer<DTO_SZZ_ScreeningPrsuBiopsie_Zalozit> RequestSerializer { get; set; }
            = new ELP_JsonWriter<DTO_SZZ_ScreeningPrsuBiopsie_Zalozit>();

        protected override IContentTransformer ContentTransformer { get; set; } = new JsonContentTransformer();
        #endregion
        #region Public
        /// <summary>
        /// Holds a new empty DTO from construction until FromXml or a caller replaces it.
        /// </summary>
        public override DTO_SZZ_ScreeningPrsuBiopsie_Zalozit ZadostData { get; set; } = new DTO_SZZ_ScreeningPrsuBiopsie_Zalozit();
        #endregion
    }
}
