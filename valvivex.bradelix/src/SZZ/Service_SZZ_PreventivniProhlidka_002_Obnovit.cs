/*
 * Maps service SZZ_PREVENCE_PP_PLDD_OBNOVIT onto the ServiceData base, with
 * DTO_SZZ_PreventivniProhlidka_002_ZmenaStavu as its request. The 002 Zneplatnit and Zpochybnit
 * services share that request type. FromXml parses XML into ZadostData. The overrides provide the
 * SZZ contract resolver, an ELP_JsonWriter serializer and a JSON content transformer.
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
    internal class Service_SZZ_PreventivniProhlidka_002_Obnovit : ServiceData<DTO_SZZ_PreventivniProhlidka_002_ZmenaStavu>, IServiceExecutor, IServiceContract, IDisposable
    {
        #region Members

        #endregion Members

        #region Asbtract methods implementation

        public override bool FromXml(string xml)
        {
            try
            {
                // Only a completed DeserializeXml call reaches this assignment. An exception keeps
                // the earlier ZadostData, lands in LastException and makes the method return
                // false.
                ZadostData = this.DeserializeXml<DTO_SZZ_PreventivniProhlidka_002_ZmenaStavu>(xml);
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

        /// <summary>
        /// Of the three 002 services that share this DTO, this value is the only setting that
        /// differs.
        /// </summary>
        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_PREVENCE_PP_PLDD_OBNOVIT;
        public override IServiceDataContractResolver ContractResolver { get; } = new SZZ_ServiceDataContractResolver();
        protected override IRequestSerializer<DTO_SZZ_PreventivniProhlidka_002_ZmenaStavu> RequestSerializer { get; set; } = new ELP_JsonWriter<DTO_SZZ_PreventivniProhlidka_002_ZmenaStavu>();
        protected override IContentTransformer ContentTransformer { get; set; } = new JsonContentTransformer();
        public override DTO_SZZ_PreventivniProhlidka_002_ZmenaStavu ZadostData { get; set; } = new DTO_SZZ_PreventivniProhlidka_002_ZmenaStavu();

        #endregion Asbtract methods implementation
    }
}
