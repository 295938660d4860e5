/*
 * Connects service SZZ_PREVENCE_PP_ZNEPLATNIT to the ServiceData base using
 * DTO_SZZ_PreventivniProhlidka_001_ZmenaStavu. Service_SZZ_PreventivniProhlidka_001_Zpochybnit
 * uses the same request type, and only the enum value tells the two classes apart. FromXml fills
 * ZadostData from XML. The overrides supply the SZZ contract resolver, ELP_JsonWriter and a JSON
 * content transformer.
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
    internal class Service_SZZ_PreventivniProhlidka_001_Zneplatnit : ServiceData<DTO_SZZ_PreventivniProhlidka_001_ZmenaStavu>, IServiceExecutor, IServiceContract, IDisposable
    {
        #region Members

        #endregion Members

        #region Asbtract methods implementation

        /// <summary>
        /// Returns true only when DeserializeXml completes. On any exception the old ZadostData
        /// stays, the exception goes to LastException and the result is false.
        /// </summary>
        public override bool FromXml(string xml)
        {
            try
            {
                ZadostData = this.DeserializeXml<DTO_SZZ_PreventivniProhlidka_001_ZmenaStavu>(xml);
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
        /// This value alone separates the class from the Zpochybnit service built on the same DTO.
        /// </summary>
        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_PREVENCE_PP_ZNEPLATNIT;
        public override IServiceDataContractResolver ContractResolver { get; } = new SZZ_ServiceDataContractResolver();
        protected override IRequestSerializer<DTO_SZZ_PreventivniProhlidka_001_ZmenaStavu> RequestSerializer { get; set; } = new ELP_JsonWriter<DTO_SZZ_PreventivniProhlidka_001_ZmenaStavu>();
        protected override IContentTransformer ContentTransformer { get; set; } = new JsonContentTransformer();
        public override DTO_SZZ_PreventivniProhlidka_001_ZmenaStavu ZadostData { get; set; } = new DTO_SZZ_PreventivniProhlidka_001_ZmenaStavu();

        #endregion Asbtract methods implementation
    }
}
