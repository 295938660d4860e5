/*
 * Parses XML into DTO_SZZ_ScreeningPrsuBiopsie_ZmenaStavu for the
 * SZZ_SCREENING_PRSU_BIOPSIE_OBNOVIT service. It gives the ServiceData base its settings for that
 * DTO: an ELP_JsonWriter, a JsonContentTransformer and an SZZ contract resolver. The Biopsie
 * Zneplatnit and Zpochybnit classes share this DTO and setup.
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
    internal class Service_SZZ_ScreeningPrsuBiopsie_Obnovit : ServiceData<DTO_SZZ_ScreeningPrsuBiopsie_ZmenaStavu>, IServiceExecutor
    {

        #region Service Settings
        public override bool FromXml(string xml)
        {
            try
            {
                // When DeserializeXml throws, ZadostData is not reassigned and keeps its previous
                // value.
                ZadostData = DeserializeXml<DTO_SZZ_ScreeningPrsuBiopsie_ZmenaStavu>(xml);
            }
            catch (XmlException ex)
            {
                // The exception is stored in LastException and the method returns false instead of
                // throwing.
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
            = ServicesEnum.SZZ_SCREENING_PRSU_BIOPSIE_OBNOVIT;

        /// <summary>
        /// The property is getter-only, so the resolver is created once with the object.
        /// </summary>
        public override IServiceDataContractResolver ContractResolver { get; }
           = new SZZ_ServiceDataContractResolver(null);

        protected override IRequestSerializer<DTO_SZZ_ScreeningPrsuBiopsie_ZmenaStavu> RequestSerializer { get; set; }
            = new ELP_JsonWriter<DTO_SZZ_ScreeningPrsuBiopsie_ZmenaStavu>();

        protected override IContentTransformer ContentTransformer { get; set; } = new JsonContentTransformer();
        #endregion
        #region Public
        public override DTO_SZZ_ScreeningPrsuBiopsie_ZmenaStavu ZadostData { get; set; } = new DTO_SZZ_ScreeningPrsuBiopsie_ZmenaStavu();
        #endregion
    }
}
