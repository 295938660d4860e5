/*
 * Describes the request for an SZZ search service with a DTO_SZZ_ScreeningProstatyMri_Vyhledat
 * body. It supplies the ServicesEnum entry, contract resolver, SZZ JSON writer and JSON content
 * transformer that the ServiceData base uses. FromXml fills ZadostData from XML and reports
 * success as a bool.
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
    internal class Service_SZZ_ScreeningProstatyMri_Vyhledat
        : ServiceData<DTO_SZZ_ScreeningProstatyMri_Vyhledat>, IServiceExecutor, IServiceContract
    {
        /// <summary>
        /// Returns the path as given, so this service adds nothing to and removes nothing from the
        /// request query.
        /// </summary>
        protected override string ModifyRequestQuery(string pathString)
        {
            return pathString;
        }

        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_SCREENING_PROSTATY_MRI_VYHLEDAT;
        public override IServiceDataContractResolver ContractResolver { get; }
            = new SZZ_ServiceDataContractResolver();
        /// <summary>
        /// Like the other search classes, this one uses SZZ_JsonWriter instead of the
        /// ELP_JsonWriter used by the Zalozit and state-change classes.
        /// </summary>
        protected override IRequestSerializer<DTO_SZZ_ScreeningProstatyMri_Vyhledat> RequestSerializer { get; set; }
            = new SZZ_JsonWriter<DTO_SZZ_ScreeningProstatyMri_Vyhledat>();
        protected override IContentTransformer ContentTransformer { get; set; }
            = new JsonContentTransformer();

        public override DTO_SZZ_ScreeningProstatyMri_Vyhledat ZadostData { get; set; }
            = new DTO_SZZ_ScreeningProstatyMri_Vyhledat();

        public override bool FromXml(string xml)
        {
            try
            {
                // An exception skips this assignment, so ZadostData keeps its old value while
                // LastException records the cause and false is returned.
                ZadostData = this.DeserializeXml<DTO_SZZ_ScreeningProstatyMri_Vyhledat>(xml);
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
