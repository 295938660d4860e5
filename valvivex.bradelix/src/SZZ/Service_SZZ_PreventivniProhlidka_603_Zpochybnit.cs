/*
 * Represents service SZZ_PREVENCE_PP_GYNEK_ZPOCHYBNIT on the ServiceData base, using the shared
 * DTO_SZZ_PreventivniProhlidka_603_ZmenaStavu request. FromXml parses XML into ZadostData. The
 * overridden properties give the SZZ contract resolver, an ELP_JsonWriter serializer and a JSON
 * content transformer, the same as the 603 Obnovit and Zneplatnit classes.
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
    internal class Service_SZZ_PreventivniProhlidka_603_Zpochybnit : ServiceData<DTO_SZZ_PreventivniProhlidka_603_ZmenaStavu>, IServiceExecutor, IServiceContract, IDisposable
    {
        #region Members

        #endregion Members

        #region Asbtract methods implementation

        public override bool FromXml(string xml)
        {
            try
            {
                // ZadostData changes only when DeserializeXml returns. Any exception leaves it
                // untouched, is saved in LastException and makes FromXml return false.
                ZadostData = this.DeserializeXml<DTO_SZZ_PreventivniProhlidka_603_ZmenaStavu>(xml);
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
        /// Only this enum value distinguishes the class from the other 603 services built on this
        /// DTO.
        /// </summary>
        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_PREVENCE_PP_GYNEK_ZPOCHYBNIT;
        public override IServiceDataContractResolver ContractResolver { get; } = new SZZ_ServiceDataContractResolver();
        protected override IRequestSerializer<DTO_SZZ_PreventivniProhlidka_603_ZmenaStavu> RequestSerializer { get; set; } = new ELP_JsonWriter<DTO_SZZ_PreventivniProhlidka_603_ZmenaStavu>();
        protected override IContentTransformer ContentTransformer { get; set; } = new JsonContentTransformer();
        public override DTO_SZZ_PreventivniProhlidka_603_ZmenaStavu ZadostData { get; set; } = new DTO_SZZ_PreventivniProhlidka_603_ZmenaStavu();

        #endregion Asbtract methods implementation
    }
}
