/*
 * Describes the request for an SZZ service carrying a DTO_SZZ_ScreeningProstatyMri_Zalozit body.
 * It binds the service to its ServicesEnum entry and supplies the contract resolver, ELP JSON
 * writer and JSON content transformer to the ServiceData base. FromXml parses XML into ZadostData
 * and reports the outcome as a bool.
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
    internal class Service_SZZ_ScreeningProstatyMri_Zalozit
        : ServiceData<DTO_SZZ_ScreeningProstatyMri_Zalozit>, IServiceExecutor, IServiceContract
    {
        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_SCREENING_PROSTATY_MRI_ZALOZIT;
        public override IServiceDataContractResolver ContractResolver { get; }
            = new SZZ_ServiceDataContractResolver();
        protected override IRequestSerializer<DTO_SZZ_ScreeningProstatyMri_Zalozit> RequestSerializer { get; set; }
            = new ELP_JsonWriter<DTO_SZZ_ScreeningProstatyMri_Zalozit>();
        protected override IContentTransformer ContentTransformer { get; set; }
            = new JsonContentTransformer();

        /// <summary>
        /// Holds an empty DTO from construction, so ZadostData is non-null until a parsed value
        /// replaces it.
        /// </summary>
        public override DTO_SZZ_ScreeningProstatyMri_Zalozit ZadostData { get; set; }
            = new DTO_SZZ_ScreeningProstatyMri_Zalozit();

        public override bool FromXml(string xml)
        {
            try
            {
                ZadostData = this.DeserializeXml<DTO_SZZ_ScreeningProstatyMri_Zalozit>(xml);
            }
            catch (XmlException xex)
            {
                // The exception is kept in LastException instead of being thrown; callers learn of
                // the failure only through the false result.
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
