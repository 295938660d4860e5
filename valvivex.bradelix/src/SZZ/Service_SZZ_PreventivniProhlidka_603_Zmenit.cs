/*
 * Adapts the DTO_SZZ_PreventivniProhlidka_603_Zmenit request to the ServiceData base under
 * SZZ_PREVENCE_PP_GYNEK_ZMENIT. FromXml reads XML into ZadostData and changes it only on success.
 * The overrides provide an ELP_JsonWriter serializer, the SZZ contract resolver and a JSON content
 * transformer.
 */
using System;
using System.Runtime.InteropServices;

using valvivex.bradelix.Common;
using valvivex.bradelix.Modules;
using valvivex.bradelix.Interfaces;
using valvivex.bradelix.ServerClient;

namespace valvivex.bradelix.SZZ
{
    [ComVisible(false)]
    internal class Service_SZZ_PreventivniProhlidka_603_Zmenit : ServiceData<DTO_SZZ_PreventivniProhlidka_603_Zmenit>, IServiceExecutor, IServiceContract, IDisposable
    {
        #region Members

        #endregion Members

        #region Asbtract methods implementation

        /// <summary>
        /// Malformed or failing input is not rethrown. Both catch branches store the exception in
        /// LastException and return false, so the caller must test the result before trusting
        /// ZadostData.
        /// </summary>
        public override bool FromXml(string xml)
        {
            try
            {
                ZadostData = this.DeserializeXml<DTO_SZZ_PreventivniProhlidka_603_Zmenit>(xml);
            }
            catch (System.Xml.XmlException ex)
            {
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

        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_PREVENCE_PP_GYNEK_ZMENIT;
        public override IServiceDataContractResolver ContractResolver { get; } = new SZZ_ServiceDataContractResolver();
        /// <summary>
        /// ELP_JsonWriter is used here rather than the SZZ_JsonWriter of the Vyhledat services.
        /// </summary>
        protected override IRequestSerializer<DTO_SZZ_PreventivniProhlidka_603_Zmenit> RequestSerializer { get; set; } = new ELP_JsonWriter<DTO_SZZ_PreventivniProhlidka_603_Zmenit>();
        protected override IContentTransformer ContentTransformer { get; set; } = new JsonContentTransformer();
        public override DTO_SZZ_PreventivniProhlidka_603_Zmenit ZadostData { get; set; } = new DTO_SZZ_PreventivniProhlidka_603_Zmenit();

        #endregion Asbtract methods implementation
    }
}
