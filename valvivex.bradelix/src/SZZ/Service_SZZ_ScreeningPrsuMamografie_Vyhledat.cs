/*
 * Parses XML into DTO_SZZ_ScreeningPrsuMamografie_Vyhledat for
 * SZZ_SCREENING_PRSU_MAMOGRAFIE_VYHLEDAT. As in the PSA and Biopsie Vyhledat classes,
 * ModifyRequestQuery is overridden and SZZ_JsonWriter is the request serializer instead of
 * ELP_JsonWriter. The transformer is JsonContentTransformer and the resolver is an SZZ contract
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
    internal class Service_SZZ_ScreeningPrsuMamografie_Vyhledat : ServiceData<DTO_SZZ_ScreeningPrsuMamografie_Vyhledat>, IServiceExecutor
    {


        #region Service Settings
        /// <summary>
        /// Gives back pathString as received, with no change.
        /// </summary>
        protected override string ModifyRequestQuery(string pathString)
        {
            return pathString;
        }

        public override bool FromXml(string xml)
        {
            try
            {
                // ZadostData is replaced only on success; when parsing throws, the previous DTO is
                // kept.
                ZadostData = DeserializeXml<DTO_SZZ_ScreeningPrsuMamografie_Vyhledat>(xml);
            }
            catch (XmlException ex)
            {
                // FromXml catches every exception, stores it in LastException and returns false.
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
            = ServicesEnum.SZZ_SCREENING_PRSU_MAMOGRAFIE_VYHLEDAT;

        /// <summary>
        /// The property is getter-only, so the resolver is fixed when the object is built.
        /// </summary>
        public override IServiceDataContractResolver ContractResolver { get; }
           = new SZZ_ServiceDataContractResolver(null);

        protected override IRequestSerializer<DTO_SZZ_ScreeningPrsuMamografie_Vyhledat> RequestSerializer { get; set; }
            = new SZZ_JsonWriter<DTO_SZZ_ScreeningPrsuMamografie_Vyhledat>();

        protected override IContentTransformer ContentTransformer { get; set; } = new JsonContentTransformer();
        #endregion
        #region Public
        public override DTO_SZZ_ScreeningPrsuMamografie_Vyhledat ZadostData { get; set; } = new DTO_SZZ_ScreeningPrsuMamografie_Vyhledat();
        #endregion
    }
}
