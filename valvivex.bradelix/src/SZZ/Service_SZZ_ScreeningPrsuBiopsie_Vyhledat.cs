/*
 * Parses XML into DTO_SZZ_ScreeningPrsuBiopsie_Vyhledat for SZZ_SCREENING_PRSU_BIOPSIE_VYHLEDAT.
 * Like the other Vyhledat classes, it overrides ModifyRequestQuery and uses SZZ_JsonWriter, while
 * the remaining Biopsie services use ELP_JsonWriter.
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
    internal class Service_SZZ_ScreeningPrsuBiopsie_Vyhledat : ServiceData<DTO_SZZ_ScreeningPrsuBiopsie_Vyhledat>, IServiceExecutor
    {


        #region Service Settings
        /// <summary>
        /// Passes pathString back untouched, so this service adds nothing to the query path.
        /// </summary>
        protected override string ModifyRequestQuery(string pathString)
        {
            return pathString;
        }

        public override bool FromXml(string xml)
        {
            try
            {
                // ZadostData is assigned only on a successful parse; failures leave the existing
                // value.
                ZadostData = DeserializeXml<DTO_SZZ_ScreeningPrsuBiopsie_Vyhledat>(xml);
            }
            catch (XmlException ex)
            {
                // Both catch branches record LastException and return false, so parse errors never
                // reach the caller as exceptions.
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
            = ServicesEnum.SZZ_SCREENING_PRSU_BIOPSIE_VYHLEDAT;

        public override IServiceDataContractResolver ContractResolver { get; }
           = new SZZ_ServiceDataContractResolver(null);

        /// <summary>
        /// This is the same SZZ_JsonWriter choice as in the PSA and Mamografie Vyhledat classes.
        /// </summary>
        protected override IRequestSerializer<DTO_SZZ_ScreeningPrsuBiopsie_Vyhledat> RequestSerializer { get; set; }
            = new SZZ_JsonWriter<DTO_SZZ_ScreeningPrsuBiopsie_Vyhledat>();

        protected override IContentTransformer ContentTransformer { get; set; } = new JsonContentTransformer();
        #endregion
        #region Public
        public override DTO_SZZ_ScreeningPrsuBiopsie_Vyhledat ZadostData { get; set; } = new DTO_SZZ_ScreeningPrsuBiopsie_Vyhledat();
        #endregion
    }
}
