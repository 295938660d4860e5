/*
 * Deserializes XML into DTO_SZZ_ScreeningPrsuBiopsie_Zmenit and registers it as
 * SZZ_SCREENING_PRSU_BIOPSIE_ZMENIT. FromXml updates ZadostData on success. The property overrides
 * bind that DTO to ELP_JsonWriter, JsonContentTransformer and an SZZ contract resolver.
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
    internal class Service_SZZ_ScreeningPrsuBiopsie_Zmenit : ServiceData<DTO_SZZ_ScreeningPrsuBiopsie_Zmenit>, IServiceExecutor
    {

        #region Service Settings
        public override bool FromXml(string xml)
        {
            try
            {
                // The new object is stored only if DeserializeXml returns; on a throw the old
                // ZadostData remains.
                ZadostData = DeserializeXml<DTO_SZZ_ScreeningPrsuBiopsie_Zmenit>(xml);
            }
            catch (XmlException ex)
            {
                // Instead of propagating, the exception goes to LastException and false is
                // returned.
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
            = ServicesEnum.SZZ_SCREENING_PRSU_BIOPSIE_ZMENIT;

        /// <summary>
        /// Without a setter, the resolver is fixed for the lifetime of the object.
        /// </summary>
        public override IServiceDataContractResolver ContractResolver { get; }
           = new SZZ_ServiceDataContractResolver(null);

        /// <summary>
        /// The serializer is typed to the same DTO as ZadostData, matching the object FromXml
        /// produces.
        /// </summary>
        protected override IRequestSerializer<DTO_SZZ_ScreeningPrsuBiopsie_Zmenit> RequestSerializer { get; set; }
            = new ELP_JsonWriter<DTO_SZZ_ScreeningPrsuBiopsie_Zmenit>();

        protected override IContentTransformer ContentTransformer { get; set; } = new JsonContentTransformer();
        #endregion
        #region Public
        public override DTO_SZZ_ScreeningPrsuBiopsie_Zmenit ZadostData { get; set; } = new DTO_SZZ_ScreeningPrsuBiopsie_Zmenit();
        #endregion
    }
}
