/*
 * Parses an XML request into a DTO_SZZ_ScreeningProstatyMri_Zmenit and sets up the ServiceData
 * base for the SZZ_SCREENING_PROSTATY_MRI_ZMENIT service. FromXml replaces ZadostData when parsing
 * succeeds. The overridden properties bind that same DTO type to an ELP_JsonWriter serializer, a
 * JsonContentTransformer and an SZZ contract resolver.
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
    internal class Service_SZZ_ScreeningProstatyMri_Zmenit : ServiceData<DTO_SZZ_ScreeningProstatyMri_Zmenit>, IServiceExecutor
    {

        #region Service Settings
        public override bool FromXml(string xml)
        {
            try
            {
                // ZadostData is assigned only after DeserializeXml returns, so on failure it keeps
                // its earlier value. At first that value is the empty DTO created by its
                // initializer.
                ZadostData = DeserializeXml<DTO_SZZ_ScreeningProstatyMri_Zmenit>(xml);
            }
            catch (XmlException ex)
            {
                // Parse errors are not thrown to the caller; the exception is kept in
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
            = ServicesEnum.SZZ_SCREENING_PROSTATY_MRI_ZMENIT;

        public override IServiceDataContractResolver ContractResolver { get; }
           = new SZZ_ServiceDataContractResolver(null);

        protected override IRequestSerializer<DTO_SZZ_ScreeningProstatyMri_Zmenit> RequestSerializer { get; set; }
            = new ELP_JsonWriter<DTO_SZZ_ScreeningProstatyMri_Zmenit>();

        protected override IContentTransformer ContentTransformer { get; set; } = new JsonContentTransformer();
        #endregion
        #region Public
        public override DTO_SZZ_ScreeningProstatyMri_Zmenit ZadostData { get; set; } = new DTO_SZZ_ScreeningProstatyMri_Zmenit();
        #endregion
    }
}
