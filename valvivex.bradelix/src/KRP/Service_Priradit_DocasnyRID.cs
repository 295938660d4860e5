using valvivex.bradelix.DTO;
using valvivex.bradelix.Interfaces;
using valvivex.bradelix.Modules;
using Newtonsoft.Json;
using System;
using System.Runtime.InteropServices;
using System.Xml;

namespace valvivex.bradelix.KRP {
    /// <summary>
    /// Vyřeší převod dočasného RID z jiného IS na RID v BRADELIX a následné RID předá daném IS.
    /// </summary>
    [ComVisible (false), Serializable]
    internal class Service_Priradit_DocasnyRID : ServiceData<DTO_KRP_Priradit_Docasny_RID>, IServiceExecutor {
        /// <summary>
        /// Parses the XML request into ZadostData. It returns false on an exception or a null
        /// result, and records the exception in LastException.
        /// </summary>
        public override bool FromXml(string xml) {
            try {
                this.ZadostData = DeserializeXml<DTO_KRP_Priradit_Docasny_RID>(xml);
            }
            catch (XmlException ex) {
                // The assignment was skipped, so ZadostData keeps its earlier value.
                this.LastException = ex;
                return false;
            }
            catch (Exception ex) {
                // Every other exception type also ends as false rather than propagating.
                this.LastException = ex;
                return false;
            }
            // A null result leaves ZadostData null and counts as failure. Note that zadostInfo is
            // left out of the JSON whenever it is null.
            return this.ZadostData != null;
        }
    
    
        /// <summary>
        /// Získá nebo nastaví službu, kterou je rozhraní přiřazeno.
        /// </summary>
        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.KRP_PRIRADIT_DOCASNY_RID;

        /// <summary>
        /// Získá nebo nastaví resolver pro serializaci požadavku služby.
        /// </summary>
        public override IServiceDataContractResolver ContractResolver { get; } = new KRP_ServiceDataContractResolver ();

        /// <summary>
        /// Získá nebo nastaví data požadavku ve specifické struktuře.
        /// </summary>
        public override DTO_KRP_Priradit_Docasny_RID ZadostData { get; set; } = new DTO_KRP_Priradit_Docasny_RID ();

        /// <summary>
        /// Získá nebo nastaví informaci o požadavku.
        /// </summary>
        [JsonProperty (PropertyName = "zadostInfo", NullValueHandling = NullValueHandling.Ignore)]
        public override IRequestContext ZadostInfo { get; protected set; } = new DTO_Common_ZadostInfo ();
    }
}
