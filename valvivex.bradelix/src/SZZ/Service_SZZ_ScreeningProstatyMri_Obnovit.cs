/*
 * Describes the request for an SZZ service whose body is a
 * DTO_SZZ_ScreeningProstatyMri_ZmenaStavu. It gives the ServiceData base its ServicesEnum entry,
 * contract resolver, ELP JSON writer and JSON content transformer. FromXml replaces ZadostData
 * with parsed XML and returns false, keeping the exception, on failure.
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
    internal class Service_SZZ_ScreeningProstatyMri_Obnovit
        : ServiceData<DTO_SZZ_ScreeningProstatyMri_ZmenaStavu>, IServiceExecutor, IServiceContract
    {
        /// <summary>
        /// The enum value is what binds this class to its service; the DTO type by itself does not.
        /// </summary>
        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_SCREENING_PROSTATY_MRI_OBNOVIT;
        public override IServiceDataContractResolver ContractResolver { get; }
            = new SZZ_ServiceDataContractResolver();
        protected override IRequestSerializer<DTO_SZZ_ScreeningProstatyMri_ZmenaStavu> RequestSerializer { get; set; }
            = new ELP_JsonWriter<DTO_SZZ_ScreeningProstatyMri_ZmenaStavu>();
        protected override IContentTransformer ContentTransformer { get; set; }
            = new JsonContentTransformer();

        /// <summary>
        /// Initialised to an empty DTO so the property holds an instance from construction.
        /// </summary>
        public override DTO_SZZ_ScreeningProstatyMri_ZmenaStavu ZadostData { get; set; }
            = new DTO_SZZ_ScreeningProstatyMri_ZmenaStavu();

        public override bool FromXml(string xml)
        {
            try
            {
                ZadostData = this.DeserializeXml<DTO_SZZ_ScreeningProstatyMri_ZmenaStavu>(xml);
            }
            catch (XmlException xex)
            {
                // Malformed XML is handled like any other exception: kept in LastException, false
                // returned, and ZadostData left unchanged.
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
