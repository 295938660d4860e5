/*
 * Turns XML into a DTO_SZZ_ScreeningProstatyMri_ZmenaStavu and sets up the ServiceData base for
 * SZZ_SCREENING_PROSTATY_MRI_ZNEPLATNIT. The Zpochybnit class uses the same DTO type, so
 * AssignedService is what tells the two requests apart.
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
    internal class Service_SZZ_ScreeningProstatyMri_Zneplatnit : ServiceData<DTO_SZZ_ScreeningProstatyMri_ZmenaStavu>, IServiceExecutor
    {

        #region Service Settings
        public override bool FromXml(string xml)
        {
            try
            {
                // On success the parsed object replaces ZadostData; when DeserializeXml throws,
                // the assignment never runs and the previous data stays.
                ZadostData = DeserializeXml<DTO_SZZ_ScreeningProstatyMri_ZmenaStavu>(xml);
            }
            catch (XmlException ex)
            {
                LastException = ex;
                return false;
            }
            catch (Exception ex)
            {
                // Any other exception takes the same path as an XmlException: it is stored in
                // LastException and reported as false.
                LastException = ex;
                return false;
            }

            return true;
        }
        #endregion
        #region Protected
        protected override ServicesEnum AssignedService { get; set; }
            = ServicesEnum.SZZ_SCREENING_PROSTATY_MRI_ZNEPLATNIT;

        /// <summary>
        /// The property is getter-only, so one resolver is created per service object and cannot be
        /// swapped later.
        /// </summary>
        public override IServiceDataContractResolver ContractResolver { get; }
           = new SZZ_ServiceDataContractResolver(null);

        protected override IRequestSerializer<DTO_SZZ_ScreeningProstatyMri_ZmenaStavu> RequestSerializer { get; set; }
            = new ELP_JsonWriter<DTO_SZZ_ScreeningProstatyMri_ZmenaStavu>();

        protected override IContentTransformer ContentTransformer { get; set; } = new JsonContentTransformer();
        #endregion
        #region Public
        public override DTO_SZZ_ScreeningProstatyMri_ZmenaStavu ZadostData { get; set; } = new DTO_SZZ_ScreeningProstatyMri_ZmenaStavu();
        #endregion

    }
}
