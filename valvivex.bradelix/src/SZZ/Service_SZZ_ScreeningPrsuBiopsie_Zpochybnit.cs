/*
 * Parses XML into DTO_SZZ_ScreeningPrsuBiopsie_ZmenaStavu and identifies the request as
 * SZZ_SCREENING_PRSU_BIOPSIE_ZPOCHYBNIT. The overrides give the ServiceData base an
 * ELP_JsonWriter, a JsonContentTransformer and an SZZ contract resolver, the same as the Biopsie
 * Obnovit and Zneplatnit classes.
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
    internal class Service_SZZ_ScreeningPrsuBiopsie_Zpochybnit : ServiceData<DTO_SZZ_ScreeningPrsuBiopsie_ZmenaStavu>, IServiceExecutor
    {

        #region Service Settings
        public override bool FromXml(string xml)
        {
            try
            {
                // This runs only if parsing succeeds; otherwise ZadostData is left unchanged.
                ZadostData = DeserializeXml<DTO_SZZ_ScreeningPrsuBiopsie_ZmenaStavu>(xml);
            }
            catch (XmlException ex)
            {
                // XML errors and all other exceptions end the same way: the exception goes into
                // LastException and false is returned.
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
            = ServicesEnum.SZZ_SCREENING_PRSU_BIOPSIE_ZPOCHYBNIT;

        /// <summary>
        /// The resolver is created once per object, as the property has no setter.
        /// </summary>
        public override IServiceDataContractResolver ContractResolver { get; }
           = new SZZ_ServiceDataContractResolver(null);

        /// <summary>
        /// The serializer's generic argument matches ZadostData's DTO type.
        /// </summary>
        protected override IRequestSerializer<DTO_SZZ_ScreeningPrsuBiopsie_ZmenaStavu> RequestSerializer { get; set; }
            = new ELP_JsonWriter<DTO_SZZ_ScreeningPrsuBiopsie_ZmenaStavu>();

        protected override IContentTransformer ContentTransformer { get; set; } = new JsonContentTransformer();
        #endregion
        #region Public
        public override DTO_SZZ_ScreeningPrsuBiopsie_ZmenaStavu ZadostData { get; set; } = new DTO_SZZ_ScreeningPrsuBiopsie_ZmenaStavu();
        #endregion
    }
}
