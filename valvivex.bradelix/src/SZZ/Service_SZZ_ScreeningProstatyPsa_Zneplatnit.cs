/*
 * Deserializes XML into DTO_SZZ_ScreeningProstatyPsa_ZmenaStavu and tags the request as
 * SZZ_SCREENING_PROSTATY_PSA_ZNEPLATNIT. Obnovit and Zpochybnit use the same DTO, serializer,
 * transformer and resolver setup, so this enum value is what separates them.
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
    internal class Service_SZZ_ScreeningProstatyPsa_Zneplatnit : ServiceData<DTO_SZZ_ScreeningProstatyPsa_ZmenaStavu>, IServiceExecutor
    {

        #region Service Settings
        public override bool FromXml(string xml)
        {
            try
            {
                // A throw from DeserializeXml skips this line and keeps the old ZadostData.
                ZadostData = DeserializeXml<DTO_SZZ_ScreeningProstatyPsa_ZmenaStavu>(xml);
            }
            catch (XmlException ex)
            {
                // XmlException and all other exceptions are handled the same way: the exception is
                // kept in LastException and false is returned.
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
            = ServicesEnum.SZZ_SCREENING_PROSTATY_PSA_ZNEPLATNIT;

        public override IServiceDataContractResolver ContractResolver { get; }
           = new SZZ_ServiceDataContractResolver(null);

        protected override IRequestSerializer<DTO_SZZ_ScreeningProstatyPsa_ZmenaStavu> RequestSerializer { get; set; }
            = new ELP_JsonWriter<DTO_SZZ_ScreeningProstatyPsa_ZmenaStavu>();

        protected override IContentTransformer ContentTransformer { get; set; } = new JsonContentTransformer();
        #endregion
        #region Public
        /// <summary>
        /// Starts as a new empty DTO, so ZadostData holds an object even when FromXml has not run
        /// or has failed, unless a caller sets it otherwise.
        /// </summary>
        public override DTO_SZZ_ScreeningProstatyPsa_ZmenaStavu ZadostData { get; set; } = new DTO_SZZ_ScreeningProstatyPsa_ZmenaStavu();
        #endregion
    }
}
