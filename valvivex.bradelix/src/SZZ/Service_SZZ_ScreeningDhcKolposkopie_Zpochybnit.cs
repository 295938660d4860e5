/*
 * Describes the request for an SZZ service built on the shared
 * DTO_SZZ_ScreeningDhcKolposkopie_ZmenaStavu body. It gives the ServiceData base its ServicesEnum
 * entry, contract resolver, ELP JSON writer and JSON content transformer. FromXml parses XML into
 * ZadostData, catching every exception and returning a bool.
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
    internal class Service_SZZ_ScreeningDhcKolposkopie_Zpochybnit
        : ServiceData<DTO_SZZ_ScreeningDhcKolposkopie_ZmenaStavu>, IServiceExecutor, IServiceContract
    {
        /// <summary>
        /// This enum value, not the DTO type it shares with Zneplatnit, tells the base which
        /// service this request is for.
        /// </summary>
        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_SCREENING_DHC_KOLPOSKOPIE_ZPOCHYBNIT;
        public override IServiceDataContractResolver ContractResolver { get; }
            = new SZZ_ServiceDataContractResolver();
        protected override IRequestSerializer<DTO_SZZ_ScreeningDhcKolposkopie_ZmenaStavu> RequestSerializer { get; set; }
            = new ELP_JsonWriter<DTO_SZZ_ScreeningDhcKolposkopie_ZmenaStavu>();
        protected override IContentTransformer ContentTransformer { get; set; }
            = new JsonContentTransformer();

        /// <summary>
        /// Set to an empty DTO at construction so the property is not null before parsing.
        /// </summary>
        public override DTO_SZZ_ScreeningDhcKolposkopie_ZmenaStavu ZadostData { get; set; }
            = new DTO_SZZ_ScreeningDhcKolposkopie_ZmenaStavu();

        public override bool FromXml(string xml)
        {
            try
            {
                ZadostData = this.DeserializeXml<DTO_SZZ_ScreeningDhcKolposkopie_ZmenaStavu>(xml);
            }
            catch (XmlException xex)
            {
                // Malformed XML and other failures are treated alike: recorded in LastException,
                // not rethrown, with false returned.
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
