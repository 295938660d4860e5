/*
 * Hooks the DTO_SZZ_PreventivniProhlidka_603_Vyhledat request into ServiceData under
 * SZZ_PREVENCE_PP_GYNEK_VYHLEDAT. FromXml turns XML into ZadostData, and ModifyRequestQuery leaves
 * the request path as it is. The overrides pick the SZZ contract resolver, an SZZ_JsonWriter
 * serializer and a JSON content transformer.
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
    internal class Service_SZZ_PreventivniProhlidka_603_Vyhledat : ServiceData<DTO_SZZ_PreventivniProhlidka_603_Vyhledat>, IServiceExecutor, IServiceContract, IDisposable
    {
        #region Members

        /// <summary>
        /// Passes the path straight back, so this override contributes nothing to the request path.
        /// </summary>
        protected override string ModifyRequestQuery(string pathString)
        {
            return pathString;
        }
        #endregion Members

        #region Asbtract methods implementation

        /// <summary>
        /// Returns true only when deserialization completes. Any exception is kept in LastException
        /// and reported as false rather than thrown, and the previous ZadostData remains.
        /// </summary>
        public override bool FromXml(string xml)
        {
            try
            {
                ZadostData = this.DeserializeXml<DTO_SZZ_PreventivniProhlidka_603_Vyhledat>(xml);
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

        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_PREVENCE_PP_GYNEK_VYHLEDAT;
        public override IServiceDataContractResolver ContractResolver { get; } = new SZZ_ServiceDataContractResolver();
        /// <summary>
        /// Like the other Vyhledat services, this one uses SZZ_JsonWriter instead of the
        /// ELP_JsonWriter of the rest.
        /// </summary>
        protected override IRequestSerializer<DTO_SZZ_PreventivniProhlidka_603_Vyhledat> RequestSerializer { get; set; } = new SZZ_JsonWriter<DTO_SZZ_PreventivniProhlidka_603_Vyhledat>();
        protected override IContentTransformer ContentTransformer { get; set; } = new JsonContentTransformer();
        public override DTO_SZZ_PreventivniProhlidka_603_Vyhledat ZadostData { get; set; } = new DTO_SZZ_PreventivniProhlidka_603_Vyhledat();

        #endregion Asbtract methods implementation
    }
}
