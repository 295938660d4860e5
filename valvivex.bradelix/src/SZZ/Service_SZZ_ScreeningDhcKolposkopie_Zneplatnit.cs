/*
 * Describes the request for an SZZ service whose body is a
 * DTO_SZZ_ScreeningDhcKolposkopie_ZmenaStavu. It supplies the ServicesEnum entry, contract
 * resolver, ELP JSON writer and JSON content transformer that the ServiceData base uses. FromXml
 * replaces ZadostData with the parsed XML and reports failure as false.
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
    internal class Service_SZZ_ScreeningDhcKolposkopie_Zneplatnit
        : ServiceData<DTO_SZZ_ScreeningDhcKolposkopie_ZmenaStavu>, IServiceExecutor, IServiceContract
    {
        /// <summary>
        /// The Zpochybnit class uses the same DTO type, so this enum value is what routes the
        /// request to its service.
        /// </summary>
        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_SCREENING_DHC_KOLPOSKOPIE_ZNEPLATNIT;
        public override IServiceDataContractResolver ContractResolver { get; }
            = new SZZ_ServiceDataContractResolver();
        protected override IRequestSerializer<DTO_SZZ_ScreeningDhcKolposkopie_ZmenaStavu> RequestSerializer { get; set; }
            = new ELP_JsonWriter<DTO_SZZ_ScreeningDhcKolposkopie_ZmenaStavu>();
        protected override IContentTransformer ContentTransformer { get; set; }
            = new JsonContentTransformer();

        /// <summary>
        /// Begins as an empty DTO so code reading ZadostData gets an instance even without a
        /// successful FromXml.
        /// </summary>
        public override DTO_SZZ_ScreeningDhcKolposkopie_ZmenaStavu ZadostData { get; set; }
            = new DTO_SZZ_ScreeningDhcKolposkopie_ZmenaStavu();

        public override bool FromXml(string xml)
        {
            try
            {
                // The assignment runs only when deserialization returns. Otherwise the old
                // ZadostData remains, the exception goes to LastException and false is returned.
                ZadostData = this.DeserializeXml<DTO_SZZ_ScreeningDhcKolposkopie_ZmenaStavu>(xml);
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
