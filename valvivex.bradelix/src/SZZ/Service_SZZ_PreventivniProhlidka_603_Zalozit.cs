/*
 * Binds DTO_SZZ_PreventivniProhlidka_603_Zalozit to the ServiceData base as service
 * SZZ_PREVENCE_PP_GYNEK_ZALOZIT. FromXml is how request data enters, turning an XML string into
 * ZadostData. The property overrides create, per instance, the SZZ contract resolver, an
 * ELP_JsonWriter serializer and a JSON content transformer.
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
    internal class Service_SZZ_PreventivniProhlidka_603_Zalozit : ServiceData<DTO_SZZ_PreventivniProhlidka_603_Zalozit>, IServiceExecutor, IServiceContract, IDisposable
    {
        #region Members

        #endregion Members

        #region Asbtract methods implementation

        public override bool FromXml(string xml)
        {
            try
            {
                // Set only after a successful DeserializeXml. A failure leaves the prior
                // ZadostData, records the exception in LastException and returns false.
                ZadostData = this.DeserializeXml<DTO_SZZ_PreventivniProhlidka_603_Zalozit>(xml);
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

        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_PREVENCE_PP_GYNEK_ZALOZIT;
        public override IServiceDataContractResolver ContractResolver { get; } = new SZZ_ServiceDataContractResolver();
        protected override IRequestSerializer<DTO_SZZ_PreventivniProhlidka_603_Zalozit> RequestSerializer { get; set; } = new ELP_JsonWriter<DTO_SZZ_PreventivniProhlidka_603_Zalozit>();
        protected override IContentTransformer ContentTransformer { get; set; } = new JsonContentTransformer();
        /// <summary>
        /// Initialized to an empty DTO, so ZadostData is not null before FromXml runs unless a
        /// caller sets it to null.
        /// </summary>
        public override DTO_SZZ_PreventivniProhlidka_603_Zalozit ZadostData { get; set; } = new DTO_SZZ_PreventivniProhlidka_603_Zalozit();

        #endregion Asbtract methods implementation
    }
}
