/*
 * Describes the request for an SZZ service carrying a DTO_SZZ_ScreeningDhcHpv_ZmenaStavu body. It
 * exposes the ServicesEnum entry, contract resolver, ELP JSON writer and JSON content transformer
 * to the ServiceData base. FromXml loads ZadostData from XML and returns false with LastException
 * set when that fails.
 */
using valvivex.bradelix.Common;
using valvivex.bradelix.Interfaces;
using valvivex.bradelix.Modules;
using valvivex.bradelix.ServerClient;
using System;
using System.Linq.Expressions;
using System.Runtime.Serialization.Json;
using System.Xml;

namespace valvivex.bradelix.SZZ
{
    /// <summary>
	/// Specifics regarding the expected request message 
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
    internal class Service_SZZ_ScreeningDhcHpv_Zpochybnit
        : ServiceData<DTO_SZZ_ScreeningDhcHpv_ZmenaStavu>, IServiceExecutor, IServiceContract
    {
        /// <summary>
        /// This value is what separates the class from Obnovit and Zneplatnit, since all three
        /// share one DTO type.
        /// </summary>
        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_SCREENING_DHC_HPV_ZPOCHYBNIT;
        public override IServiceDataContractResolver ContractResolver { get; }
            = new SZZ_ServiceDataContractResolver();
        protected override IRequestSerializer<DTO_SZZ_ScreeningDhcHpv_ZmenaStavu> RequestSerializer { get; set; }
            = new ELP_JsonWriter<DTO_SZZ_ScreeningDhcHpv_ZmenaStavu>();
        protected override IContentTransformer ContentTransformer { get; set; }
            = new JsonContentTransformer();

        /// <summary>
        /// An empty DTO is in place from construction, before any XML is read.
        /// </summary>
        public override DTO_SZZ_ScreeningDhcHpv_ZmenaStavu ZadostData { get; set; }
            = new DTO_SZZ_ScreeningDhcHpv_ZmenaStavu();

        public override bool FromXml(string xml)
        {
            try
            {
                ZadostData = this.DeserializeXml<DTO_SZZ_ScreeningDhcHpv_ZmenaStavu>(xml);
            }
            catch (XmlException xex)
            {
                // The exception is kept rather than rethrown, so callers must check the bool
                // result and read LastException for the cause.
                LastException = xex;
                return false;
            }
            catch (Exception ex)
            {
                LastException = ex;
                return false;
            }
            return true;
        }
    }
}
