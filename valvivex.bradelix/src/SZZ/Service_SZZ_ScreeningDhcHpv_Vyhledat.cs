/*
 * Describes the request for an SZZ search service. The ServiceData base takes its ServicesEnum
 * entry, contract resolver, serializer and content transformer from here. The request body lives
 * in ZadostData, which FromXml fills from XML, reporting success as a bool.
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
    internal class Service_SZZ_ScreeningDhcHpv_Vyhledat
        : ServiceData<DTO_SZZ_ScreeningDhcHpv_Vyhledat>, IServiceExecutor, IServiceContract
    {
        /// <summary>
        /// Returns the path string exactly as given, so no query text is added to or removed from
        /// the request path for this service.
        /// </summary>
        protected override string ModifyRequestQuery(string pathString)
        {
            return pathString;
        }

        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_SCREENING_DHC_HPV_VYHLEDAT;
        public override IServiceDataContractResolver ContractResolver { get; }
            = new SZZ_ServiceDataContractResolver();
        /// <summary>
        /// Uses SZZ_JsonWriter, while the Zalozit, Zmenit and state-change classes beside it use
        /// ELP_JsonWriter.
        /// </summary>
        protected override IRequestSerializer<DTO_SZZ_ScreeningDhcHpv_Vyhledat> RequestSerializer { get; set; }
            = new SZZ_JsonWriter<DTO_SZZ_ScreeningDhcHpv_Vyhledat>();
        protected override IContentTransformer ContentTransformer { get; set; }
            = new JsonContentTransformer();

        public override DTO_SZZ_ScreeningDhcHpv_Vyhledat ZadostData { get; set; }
            = new DTO_SZZ_ScreeningDhcHpv_Vyhledat();

        public override bool FromXml(string xml)
        {
            try
            {
                // ZadostData is replaced only if DeserializeXml returns; on any exception the old
                // value stays, LastException holds the exception and the method returns false.
                ZadostData = this.DeserializeXml<DTO_SZZ_ScreeningDhcHpv_Vyhledat>(xml);
            }
            catch (XmlException xex)
            {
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
