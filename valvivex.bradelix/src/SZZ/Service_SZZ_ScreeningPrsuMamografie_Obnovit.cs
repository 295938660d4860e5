/*
 * Reads XML into DTO_SZZ_ScreeningPrsuMamografie_ZmenaStavu for the
 * SZZ_SCREENING_PRSU_MAMOGRAFIE_OBNOVIT service. FromXml fills ZadostData. The overrides give the
 * ServiceData base an ELP_JsonWriter for that DTO, a JsonContentTransformer and an SZZ contract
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
    internal class Service_SZZ_ScreeningPrsuMamografie_Obnovit : ServiceData<DTO_SZZ_ScreeningPrsuMamografie_ZmenaStavu>, IServiceExecutor
    {

        #region Service Settings
        public override bool FromXml(string xml)
        {
            try
            {
                // If DeserializeXml throws, ZadostData is not touched and keeps its earlier
                // content.
                ZadostData = DeserializeXml<DTO_SZZ_ScreeningPrsuMamografie_ZmenaStavu>(xml);
            }
            catch (XmlException ex)
            {
                // The failure is kept in LastException and reported through the false return
                // value.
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
            = ServicesEnum.SZZ_SCREENING_PRSU_MAMOGRAFIE_OBNOVIT;

        public override IServiceDataContractResolver ContractResolver { get; }
           = new SZZ_ServiceDataContractResolver(null);

        protected override IRequestSerializer<DTO_SZZ_ScreeningPrsuMamografie_ZmenaStavu> RequestSerializer { get; set; }
            = new ELP_JsonWriter<DTO_SZZ_ScreeningPrsuMamografie_ZmenaStavu>();

        protected override IContentTransformer ContentTransformer { get; set; } = new JsonContentTransformer();
        #endregion
        #region Public
        /// <summary>
        /// Initialized to an empty DTO that stays in place until a successful FromXml or another
        /// assignment.
        /// </summary>
        public override DTO_SZZ_ScreeningPrsuMamografie_ZmenaStavu ZadostData { get; set; } = new DTO_SZZ_ScreeningPrsuMamografie_ZmenaStavu();
        #endregion
    }
}
